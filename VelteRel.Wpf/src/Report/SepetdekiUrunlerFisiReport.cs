using DevExpress.XtraReports.UI;

namespace VelteRel.Report
{
    /// <summary>
    /// Sale receipt. Rows: DAL.MyType.SepetdekiUrunlerFisi (UrunAdi, Adet, Tutar); the header and totals
    /// come from the parameters, which the callers fill as ready text.
    /// </summary>
    public class SepetdekiUrunlerFisiReport : FisRaporu
    {
        public SepetdekiUrunlerFisiReport()
            : base("Tarih", "Saat", "FisNo", "SiraNo", "Musteri", "Kasiyer", "SatisDanismani", "AraTutar", "KdvTutar",
                   "ToplamTutar", "OdemeSekli", "MusteriBakiyesi", "Aciklama")
        {
            var detay = Satirlar(new DetailBand(), "[UrunAdi]");
            float y = detay.HeightF;
            Etiket(detay, "[Adet]", 0, y, Genislik * 2 / 3);
            Etiket(detay, "[Tutar]", Genislik * 2 / 3, y, Genislik / 3);
            Bands.Add(Satirlar(new ReportHeaderBand(), "?Tarih + ' ' + ?Saat", "'Fiş No: ' + ?FisNo", "'Sıra No: ' + ?SiraNo",
                               "?Musteri", "'Kasiyer: ' + ?Kasiyer", "?SatisDanismani"));
            Bands.Add(detay);
            Bands.Add(Satirlar(new ReportFooterBand(), "'Ara Tutar: ' + ?AraTutar", "'KDV: ' + ?KdvTutar", "'TOPLAM: ' + ?ToplamTutar",
                               "?OdemeSekli", "?MusteriBakiyesi", "?Aciklama"));
        }
    }
}
