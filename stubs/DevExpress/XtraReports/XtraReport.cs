// Stands in for DevExpress XtraReports (DevExpress.XtraReports.UI; not served): the report object model the
// project builds its reports on. Nothing here renders or prints: CreateDocument lays out no pages, Print and
// ShowPreviewDialog return without output, and LoadLayout throws NotSupportedException.
using System;
using System.Collections.Generic;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.Parameters;

namespace DevExpress.XtraReports.UI
{
    public class XRControl
    {
        public float LeftF { get; set; }
        public float TopF { get; set; }
        public float WidthF { get; set; }
        public float HeightF { get; set; }
        public List<ExpressionBinding> ExpressionBindings { get; } = new List<ExpressionBinding>();
    }

    public class XRLabel : XRControl { }

    /// <summary>The stand-in evaluates no expression, so the binding keeps none of its arguments.</summary>
    public class ExpressionBinding
    {
        public ExpressionBinding(string eventName, string propertyName, string expression) { }
    }

    public class Band : XRControl
    {
        public List<XRControl> Controls { get; } = new List<XRControl>();
    }

    public class ReportHeaderBand : Band { }
    public class DetailBand : Band { }
    public class ReportFooterBand : Band { }

    public class XtraReportBase : Band
    {
        public List<Band> Bands { get; } = new List<Band>();
        public object DataSource { get; set; }
        public string DataMember { get; set; }
    }

    public class DetailReportBand : XtraReportBase { }

    public class XtraReport : XtraReportBase
    {
        public ParameterCollection Parameters { get; } = new ParameterCollection();
        public string PrinterName { get; set; }
        public PrintingSystemBase PrintingSystem { get; } = new PrintingSystemBase();
        public List<Page> Pages => PrintingSystem.Pages;

        /// <summary>The stand-in has no layout engine: no pages are made.</summary>
        public void CreateDocument() { }
        public void LoadLayout(string fileName) { throw new NotSupportedException("stand-in"); }
        public void Print() { }
        public void ShowPreviewDialog() { }
    }

    public class ReportPrintTool
    {
        public ReportPrintTool(XtraReport report) { }
        public void Print() { }
        public void ShowPreviewDialog() { }
    }
}
