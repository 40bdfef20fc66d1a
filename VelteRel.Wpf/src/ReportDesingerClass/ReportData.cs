// ReSharper disable once CheckNamespace

namespace VelteRel.Wpf.ReportDesingerClass
{
    public class ReportData
    {
        /// <summary>
        /// Creates all three nested members so a fresh instance binds without null parts; the
        /// public setters can still replace them, including with null.
        /// </summary>
        public ReportData()
        {
            FaturaBilgi = new FaturaBilgi();
            FaturaUruns = new FaturaUrunCollection();
            FaturaAltToplamlar = new FaturaAltToplamlar();
        }
        public FaturaBilgi FaturaBilgi { get; set; }
        public FaturaUrunCollection FaturaUruns { get; set; }
        public FaturaAltToplamlar FaturaAltToplamlar { get; set; }

    }
}
