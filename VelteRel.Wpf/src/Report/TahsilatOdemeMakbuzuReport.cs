/*
 * Builds a receipt whose content comes only from its ten parameters, so the caller sets their
 * values before printing. One detail band stacks nine lines; the last joins IslemYapanLabel and
 * Kasiyer.
 */
using DevExpress.XtraReports.UI;

namespace VelteRel.Report
{
    /// <summary>
    /// Receipt for a collection or payment (Tahsilat_OdemeIslemiPage.FisBas). No data source.
    /// </summary>
    public class TahsilatOdemeMakbuzuReport : FisRaporu
    {
        public TahsilatOdemeMakbuzuReport()
            : base("Baslik", "Tarih", "FisNo", "Musteri", "TahsilEdilen", "KalanBakiye", "SonBakiye", "Aciklama", "IslemYapanLabel", "Kasiyer")
        {
            Bands.Add(Satirlar(new DetailBand(), "?Baslik", "'Tarih: ' + ?Tarih", "'Fiş No: ' + ?FisNo", "?Musteri",
                               "'Tutar: ' + ?TahsilEdilen", "'Önceki Bakiye: ' + ?KalanBakiye", "'Son Bakiye: ' + ?SonBakiye",
                               "?Aciklama", "?IslemYapanLabel + ' ' + ?Kasiyer"));
        }
    }
}
