using DevExpress.XtraReports.UI;

namespace VelteRel.Report
{
    /// <summary>
    /// Gift-exchange slip for one basket line: name and barcode, no price. No data source.
    /// </summary>
    public class HediyeDegisimFisiReport : FisRaporu
    {
        public HediyeDegisimFisiReport() : base("Tarih", "Saat", "Kasiyer", "UrunAdi", "Barcode1")
        {
            Bands.Add(Satirlar(new DetailBand(), "'HEDİYE DEĞİŞİM FİŞİ'", "?Tarih + ' ' + ?Saat", "'Kasiyer: ' + ?Kasiyer",
                               "?UrunAdi", "?Barcode1"));
        }
    }
}
