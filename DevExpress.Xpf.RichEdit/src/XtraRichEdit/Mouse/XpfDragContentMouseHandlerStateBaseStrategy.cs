/*
 * Gives content dragging in the WPF control its own strategy, with a caret visualizer bound to the
 * WPF RichEditControl and an empty Finish.
 */
namespace DevExpress.XtraRichEdit.Mouse {
	public class XpfDragContentMouseHandlerStateBaseStrategy : DragContentMouseHandlerStateBaseStrategy {
		public XpfDragContentMouseHandlerStateBaseStrategy(DragContentMouseHandlerStateBase state)
			: base(state) {
		}
		protected internal override DragCaretVisualizer CreateCaretVisualizer() {
			// The cast through object throws if Control is not the WPF RichEditControl.
			return new XpfDragCaretVisualizer((DevExpress.Xpf.RichEdit.RichEditControl)(object)Control);
		}
		public override void Finish() {
		}
	}
}
