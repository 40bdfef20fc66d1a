using DevExpress.XtraReports.UI;

namespace VelteRel.Report
{
    /// <summary>
    /// The shelf label marked as a domestic product.
    /// </summary>
    public class RafEtiketiReportYerli : RafEtiketiReport
    {
        public RafEtiketiReportYerli()
        {
            Satirlar((DetailBand)Bands[0], "'YERLİ MALI'");
        }
    }
}
