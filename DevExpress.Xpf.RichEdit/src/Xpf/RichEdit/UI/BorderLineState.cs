/*
 * Three-state public enumeration; Known is 0, so default(BorderLineState) is Known.
 */
namespace DevExpress.Xpf.RichEdit.UI {
	public enum BorderLineState {
		Known,
		Unknown,
		No,
	}
}
