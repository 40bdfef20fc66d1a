/*
 * Adds stock cards, barcodes and stock movements through the BLL and reads the results back
 * through the stock views. Each test makes its own card under a distinct code, since every test in
 * the collection shares one database.
 */
using System;
using System.Linq;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using Xunit;

namespace VelteRel.Tests
{
    [Collection("Veritabani")]
    public class StokTests
    {
        static MX_001_ITEMS StokKarti(string kod)
        {
            var kart = new MX_001_ITEMS { Code = kod, Name = " elma " + kod, Price1 = 10, Hit = 5 };
            new BllStokKartlari().Ekle(kart);
            return kart;
        }

        [Fact]
        public void StokKarti_BarkodVeStokDurumu()
        {
            var kart = StokKarti("S1");
            new BllBarcode().Ekle(new MX_001_BARCODE { ItemsRef = kart.LogicalRef, Barcode = "8690001" });
            Assert.Equal(kart.LogicalRef, new BllBarcode().FirstorDefault(a => a.Barcode == "8690001").ItemsRef);

            var hareket = new BllStokHareketleri();
            hareket.Ekle(new MX_001_STLINE { ItemsRef = kart.LogicalRef, IslemTuru = 2, Sign = 1, Miktar = 5, BirimFiyat = 6, Tutar = 30, IslemTarihi = DateTime.Now });
            hareket.Ekle(new MX_001_STLINE { ItemsRef = kart.LogicalRef, IslemTuru = 1, Sign = 0, Miktar = 2, BirimFiyat = 10, Tutar = 20, IslemTarihi = DateTime.Now });

            var stok = new Bll_Vw_Stoklar().FirstorDefault(a => a.LogicalRef == kart.LogicalRef);
            // With Sign 1 counted as incoming and Sign 0 as outgoing: 5 in, 2 out, 3 left. ' elma
            // S1' is stored trimmed and upper-cased.
            Assert.Equal(("ELMA S1", 5m, 2m, 3m), (stok.Name, stok.Giren, stok.Cikan, stok.Kalan.Value));
            // 18 and 30 match the 3 units left priced at the purchase price 6 and at Price1 10.
            Assert.Equal((18m, 30m, 0), (stok.SatinalmaEnvanteri.Value, stok.SatisEnvanteri.Value, stok.SatinAlmaGecenGun.Value));
            var analiz = new Bll_Vw_Stok_Fiyat_Analizi().GetAll_AsNoTracking(a => a.LogicalRef == kart.LogicalRef).Single();
            // 12 matches 3 units times (10 − 6), and 66.67 is 4 over 6 as a percentage, rounded to
            // two places.
            Assert.Equal((66.67m, 12m), (analiz.KAR_ORANI.Value, analiz.KAR_TUTARI.Value));
        }

        [Fact]
        public void StokHareketleri_BulkInsert()
        {
            var kart = StokKarti("S2");
            var satirlar = Enumerable.Range(1, 3).Select(i => new MX_001_STLINE { ItemsRef = kart.LogicalRef, IslemTuru = 7, Sign = 1, Miktar = i, SatirNo = i, IslemTarihi = DateTime.Now }).ToList();
            Assert.False(new BllStokHareketleri().BulkInsert(satirlar).Hata);
            // Three incoming lines of 1, 2 and 3 units give Kalan 6.
            Assert.Equal(6m, new Bll_Vw_Stoklar().FirstorDefault(a => a.LogicalRef == kart.LogicalRef).Kalan);
        }

        [Fact]
        public void StokKartlari_HitSifirlama()
        {
            var bll = new BllStokKartlari();
            var kart = StokKarti("S3");
            // The update touches every card in the shared database, including cards made by other
            // tests, so the count is at least 1.
            Assert.True(bll.SorguCalistir("Update MX_001_ITEMS set Hit = 0") >= 1);
            Assert.Equal(0, bll.FirstorDefault(a => a.LogicalRef == kart.LogicalRef).Hit);
        }
    }
}
