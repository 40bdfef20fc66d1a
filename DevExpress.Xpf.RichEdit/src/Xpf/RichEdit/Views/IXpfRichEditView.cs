/*
 * Public interface exposing a view's adapter and a background-refresh method.
 */
namespace DevExpress.Xpf.RichEdit.Views {
	public interface IXpfRichEditView {
		XpfRichEditViewAdapter Adapter { get; }
		void UpdateBackground();
	}
}
