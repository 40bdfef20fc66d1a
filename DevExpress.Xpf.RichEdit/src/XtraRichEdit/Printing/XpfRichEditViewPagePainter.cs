/*
 * Declares the page-created event handler in the usual sender-plus-arguments shape.
 */
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit.Layout.Export;
namespace DevExpress.XtraRichEdit.Printing {
	public delegate void RichEditViewPageCreatedEventHandler(object sender, RichEditViewPageCreatedEventArgs args);
}
