using DevExpress.XtraReports.UI;

namespace VelteRel.Report
{
    /// <summary>
    /// Shelf label, one per row of stock (Vw_Stoklar or Vw_Stoklar_Fiyat_Analizi): name, price, unit,
    /// barcode and price-change date under the firm name.
    /// </summary>
    public class RafEtiketiReport : FisRaporu
    {
        public RafEtiketiReport() : base("FirmaAdi")
        {
            Bands.Add(Satirlar(new DetailBand(), "?FirmaAdi", "[Name]", "FormatString('{0:N2} ₺', [Price1]) + ' / ' + [BirimAdi]",
                               "[Barcode1]", "FormatString('{0:d}', [FiyatDegisimTarihi])"));
        }
    }
}
