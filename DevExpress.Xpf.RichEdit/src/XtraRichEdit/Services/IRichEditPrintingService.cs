/*
 * Declares a print-preview service interface; the using alias pins IRichEditControl to the
 * DevExpress.XtraRichEdit type.
 */
using System.Windows;
using DevExpress.Xpf;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraPrinting;
using IRichEditControl = DevExpress.XtraRichEdit.IRichEditControl;
namespace DevExpress.XtraRichEdit.Services {
	public interface IRichEditPrintingService {
		void ShowPrintPreview(IRichEditControl control);
	}
}
