// Stand-in for DevExpress WPF Printing and Report Designer (DevExpress.Xpf.Printing, DevExpress.Xpf.Reports.UserDesigner):
// the stand-in builds, previews and prints no document: those calls return without output, and the preview window
// is not shown.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/printing", "DevExpress.Xpf.Printing")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/reports/userdesigner", "DevExpress.Xpf.Reports.UserDesigner")]

namespace DevExpress.Xpf.Printing
{
    public interface IPrintableControl { }

    /// <summary>Holds the document it is given and shows nothing.</summary>
    public class DocumentPreviewControl : Control
    {
        public object DocumentSource { get; set; }
    }

    public class DocumentPreviewWindow : Window
    {
        public DocumentPreviewControl PreviewControl { get; } = new DocumentPreviewControl();
        public object Model { get; set; }
        /// <summary>There is no preview to show: returns at once.</summary>
        public new bool? ShowDialog() { return null; }
    }

    public class XtraReportPreviewModel
    {
        public XtraReportPreviewModel(object report) { }
    }

    public class PrintableControlLink
    {
        public PrintableControlLink(IPrintableControl control) { }
        public DataTemplate PageHeaderTemplate { get; set; }
        public object PageHeaderData { get; set; }
        public bool Landscape { get; set; }
        public void CreateDocument(bool buildForInstantPreview) { }
    }

    public static class PrintHelper
    {
        public static void ShowPrintPreviewDialog(Window owner, object source) { }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner
{
    public class ReportDesigner : Control { }
    public class ReportDesignerDocument { }
}
