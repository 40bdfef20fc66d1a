/*
 * Deletes a fixed range of document content on behalf of the IME. The command is enabled only when
 * content is editable, the length is positive, and the active piece table allows editing that
 * range.
 */
using DevExpress.Xpf.RichEdit.Controls.Internal;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Model;
using DevExpress.Utils.Commands;
using DevExpress.XtraRichEdit.Localization;
namespace DevExpress.Xpf.RichEdit {
	public class ImeDeleteCommand : DeleteCommandBase {
		readonly DocumentLogPosition start;
		readonly int length;
		public ImeDeleteCommand(RichEditControl control, DocumentLogPosition start, int length)
			: base(control) {
			this.start = start;
			this.length = length;
		}
		protected internal override void ModifyModel() {
			DeleteContentCore(start, length, false);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// A zero or negative length disables the command before the piece table is checked.
			state.Enabled = IsContentEditable && length > 0;
			if (state.Enabled)
				state.Enabled = ActivePieceTable.CanEditRange(start, length);
		}
	}
}
