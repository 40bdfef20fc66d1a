/*
 * Hosts a report designer: attach it, show its window over an owner, and open, activate or destroy
 * documents, with opening completed through a callback.
 */
using System;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public interface IReportDesignerView {
        void AttachReportDesigner(ReportDesigner designer);
        void ShowWindow(FrameworkElement owner);
        void OpenDocument(ReportDesignerDocument document, Action<ReportDesignerDocument> onDocumentOpened);
        void DestroyDocument(ReportDesignerDocument document);
        void ActivateDocument(ReportDesignerDocument document);
    }
}
