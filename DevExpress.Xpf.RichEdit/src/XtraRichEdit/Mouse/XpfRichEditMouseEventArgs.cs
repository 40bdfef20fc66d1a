/*
 * Mouse-wheel handler delegate taking only the event arguments, with no sender parameter.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.XtraRichEdit.Layout;
namespace DevExpress.XtraRichEdit.Mouse {
	public delegate void MouseWheelEventHandlerEx(MouseWheelEventArgsEx e);
}
