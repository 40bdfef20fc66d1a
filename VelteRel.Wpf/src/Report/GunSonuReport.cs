/*
 * Builds the end-of-day layout in code. The data source is a one-element list holding the slip, so
 * the header expressions read its totals. Each Liste call adds a nested report bound by DataMember
 * to one of the slip's list properties.
 */
using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using VelteRel.DAL.MyType;

namespace VelteRel.Report
{
    /// <summary>
    /// End-of-day slip (GunSonuRaporlariPage): the totals of one GunSonuFisi, then one detail report per
    /// list it holds.
    /// </summary>
    public class GunSonuReport : FisRaporu
    {
        public GunSonuReport(GunSonuFisi fis)
        {
            DataSource = new List<GunSonuFisi> { fis };
            // These expressions read the single slip's fields. Satirlar stacks them 20 units
            // apart, starting from the band's current height.
            Bands.Add(Satirlar(new ReportHeaderBand(), "'GÜN SONU RAPORU'", "[Tarih1] + ' - ' + [Tarih2]", "'Satış Sayısı: ' + [SatisSayisi]",
                               "'Toplam Satış: ' + [ToplamSatis]", "'Peşin Satış: ' + [ToplamPesinSatisTutari]", "'Veresiye: ' + [ToplamVeresiye]",
                               "'Tahsilat: ' + [CariTahsilatToplam]", "'Ödeme: ' + [CariOdemeToplam]", "'Genel Gelir: ' + [GenelGelirToplam]",
                               "'Genel Gider: ' + [GenelGiderToplam]", "'Kasa Açığı: ' + [ToplamAcik]", "'Kasa Fazlası: ' + [ToplamFazla]",
                               "'NAKİT: ' + [ToplamNakit]"));
            // Nested reports print in the order they are added here, after the totals.
            Liste("KasaListesi", "KASALAR", "[AciklamaAdi]");
            Liste("CariSatisListesi", "CARİ SATIŞLAR", "[CariAdi]");
            Liste("TahsilatListesi", "TAHSİLATLAR", "[CariAdi]");
            Liste("OdemeListesi", "ÖDEMELER", "[CariAdi]");
            Liste("GelirListesi", "GENEL GELİRLER", "[AciklamaAdi]");
            Liste("GiderListesi", "GENEL GİDERLER", "[AciklamaAdi]");
            Liste("StokSatisListesi", "STOK SATIŞLARI", "[StokAdi] + ' ' + [Miktar] + ' ' + [BirimAdi]");
        }

        /// <summary>A titled detail report over one list of the slip: each row's name and its Tutar.</summary>
        void Liste(string liste, string baslik, string ad)
        {
            var detay = new DetailBand();
            // The name takes two thirds of the 280 width (about 186.7) and Tutar the last third
            // from that point. Both sit at y 0, so each row prints as one line.
            Etiket(detay, ad, 0, 0, Genislik * 2 / 3);
            Etiket(detay, "FormatString('{0:N2}', [Tutar])", Genislik * 2 / 3, 0, Genislik / 3);
            var rapor = new DetailReportBand { DataMember = liste };
            rapor.Bands.Add(Satirlar(new ReportHeaderBand(), "'" + baslik + "'"));
            rapor.Bands.Add(detay);
            Bands.Add(rapor);
        }
    }
}
