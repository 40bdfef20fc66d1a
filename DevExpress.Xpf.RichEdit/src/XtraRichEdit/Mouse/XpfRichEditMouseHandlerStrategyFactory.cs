/*
 * Mouse handling asks this factory for its strategies, one per handler state. Each override
 * returns the matching Xpf-prefixed strategy and passes the given state or handler to its
 * constructor.
 */
namespace DevExpress.XtraRichEdit.Mouse {
	public class XpfRichEditMouseHandlerStrategyFactory : RichEditMouseHandlerStrategyFactory {
		/// <summary>
		/// The returned strategy does nothing in Finish, and its caret visualizer targets the WPF
		/// control.
		/// </summary>
		public override DragContentMouseHandlerStateBaseStrategy CreateDragContentMouseHandlerStateBaseStrategy(DragContentMouseHandlerStateBase state) {
			return new XpfDragContentMouseHandlerStateBaseStrategy(state);
		}
		public override DragFloatingObjectManuallyMouseHandlerStateStrategy CreateDragFloatingObjectManuallyMouseHandlerStateStrategy(DragFloatingObjectManuallyMouseHandlerState state) {
			return new XpfDragFloatingObjectManuallyMouseHandlerStateStrategy(state);
		}
		/// <summary>
		/// Unlike the other methods, this one takes the mouse handler itself rather than a handler
		/// state.
		/// </summary>
		public override RichEditMouseHandlerStrategy CreateMouseHandlerStrategy(RichEditMouseHandler mouseHandler) {
			return new XpfRichEditMouseHandlerStrategy(mouseHandler);
		}
		public override ResizeTableRowMouseHandlerStateStrategy CreateResizeTableRowMouseHandlerStateStrategy(ResizeTableRowMouseHandlerState state) {
			return new XpfResizeTableRowMouseHandlerStateStrategy(state);
		}
		public override ResizeTableVirtualColumnMouseHandlerStateStrategy CreateResizeTableVirtualColumnMouseHandlerStateStrategy(ResizeTableVirtualColumnMouseHandlerState state) {
			return new XpfResizeTableVirtualColumnMouseHandlerStateStrategy(state);
		}
		public override RichEditRectangularObjectResizeMouseHandlerStateStrategy CreateRichEditRectangularObjectResizeMouseHandlerStateStrategy(RichEditRectangularObjectResizeMouseHandlerState state) {
			return new XpfRichEditRectangularObjectResizeMouseHandlerStateStrategy(state);
		}
	}
}
