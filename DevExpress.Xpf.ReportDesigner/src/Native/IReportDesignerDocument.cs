/*
 * Lets a designer document receive a preview object, plus cancellable closing and closed
 * notifications.
 */
using System.ComponentModel;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public interface IReportDesignerDocument {
        object Preview { set; }
        void OnClosing(CancelEventArgs e);
        void OnClosed();
    }
}
