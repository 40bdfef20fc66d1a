// Stand-in for DevExpress WPF Printing and Report Designer (DevExpress.Xpf.Printing, DevExpress.Xpf.Reports.UserDesigner):
// the stand-in builds, previews and prints no document, so those calls throw NotSupportedException.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/printing", "DevExpress.Xpf.Printing")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/reports/userdesigner", "DevExpress.Xpf.Reports.UserDesigner")]

namespace DevExpress.Xpf.Printing
{
    public interface IPrintableControl { }

    public class DocumentPreviewControl : Control
    {
        public object DocumentSource { get { return null; } set { if (value != null) throw new NotSupportedException("stand-in: no document preview"); } }
    }

    public class DocumentPreviewWindow : Window
    {
        public DocumentPreviewControl PreviewControl { get; } = new DocumentPreviewControl();
        public object Model { get { return null; } set { if (value != null) throw new NotSupportedException("stand-in: no document preview"); } }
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
        public void CreateDocument(bool buildForInstantPreview) { throw new NotSupportedException("stand-in: no printing"); }
    }

    public static class PrintHelper
    {
        public static void ShowPrintPreviewDialog(Window owner, object source) { throw new NotSupportedException("stand-in: no print preview"); }
    }
}

namespace DevExpress.Xpf.Reports.UserDesigner
{
    public class ReportDesigner : Control { }
    public class ReportDesignerDocument { }
}
