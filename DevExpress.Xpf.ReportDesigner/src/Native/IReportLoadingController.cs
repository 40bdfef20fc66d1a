/*
 * Checks whether a stream with a named source can be loaded as an XtraReport, and loads it.
 */
using System.IO;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public interface IReportLoadingController {
        bool CanLoadReport(Stream stream, string reportSource);
        XtraReport LoadReport(Stream stream, string reportSource);
    }
}
