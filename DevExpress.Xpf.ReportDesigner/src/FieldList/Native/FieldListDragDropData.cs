/*
 * Holds a diagram item and a field list node together as one read-only pair. Both fields are set
 * once in the constructor and cannot be reassigned afterwards.
 */
using DevExpress.Diagram.Core;
namespace DevExpress.Xpf.Reports.UserDesigner.FieldList.Native {
	public sealed class FieldListDragDropData {
		public readonly FieldListNodeBase FieldListNode;
		public readonly IDiagramItem Item;
		public FieldListDragDropData(IDiagramItem item, FieldListNodeBase fieldListNode) {
			FieldListNode = fieldListNode;
			Item = item;
		}
	}
}
