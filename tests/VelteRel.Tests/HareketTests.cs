/*
 * Integration tests for the business classes and their views on the VelteRel side. Each test adds
 * cards and movements through Bll classes, then reads balances, joined names and type labels back
 * from the views. The helpers Cari and Kasa create the shared parent cards with lower-case padded
 * names, which the views are expected to return upper-cased. Totals come from summing signed
 * movements, so each test uses fresh cards and filters by their LogicalRef.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using Xunit;

namespace VelteRel.Tests
{
    /// <summary>
    /// Joining the "Veritabani" collection makes xUnit run this class one at a time with the other
    /// classes in that collection, not in parallel with them.
    /// </summary>
    [Collection("Veritabani")]
    public class HareketTests
    {
        static MX_001_CLCARD Cari(string kod)
        {
            // The card code sets both the name and the point card number: "C6" gives " market C6",
            // expected back as "MARKET C6", and the point card "PC6".
            var cari = new MX_001_CLCARD { Code = kod, Definition_ = " market " + kod, PuanCardNumber = "P" + kod };
            new BllCariKartlar().Ekle(cari);
            return cari;
        }

        static MX_001_Kasa Kasa(string kod)
        {
            var kasa = new MX_001_Kasa { Code = kod, Name = "kasa " + kod };
            new BllKasalar().Ekle(kasa);
            return kasa;
        }

        [Fact]
        public void CariKart_Bakiye()
        {
            var cari = Cari("C1");
            var bll = new BLLCariHareketler();
            // A 100 entry and a 40 exit give Borcu 100, Alacagi 40 and Bakiyesi 100 − 40 = 60.
            bll.Ekle(new MX_001_CLFLINE { CLCardRef = cari.LogicalRef, IslemCode = "F1", IslemTuru = (byte)CariHareketIslemTuru.ToptanSatis, Sign = (byte)Sign.Giris, Tutar = 100, IslemTarihi = DateTime.Now });
            bll.Ekle(new MX_001_CLFLINE { CLCardRef = cari.LogicalRef, IslemCode = "T1", IslemTuru = (byte)CariHareketIslemTuru.NakitTahsilat, Sign = (byte)Sign.Cikis, Tutar = 40, IslemTarihi = DateTime.Now });

            var vw = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == cari.LogicalRef);
            Assert.Equal(("MARKET C1", 100m, 40m, 60m), (vw.Definition_, vw.Borcu.Value, vw.Alacagi.Value, vw.Bakiyesi.Value));
            var satirlar = new CariHareketlerView().TumListe(a => a.CLCardRef == cari.LogicalRef);
            Assert.Equal(new[] { "Toptan Satış/Giriş", "Nakit Tahsilat/Çıkış" }, satirlar.Select(a => a.IslemTuruAdi + "/" + a.SignAdi));
        }

        [Fact]
        public void KasaHareketleri_ListeVeBakiye()
        {
            var kasa = Kasa("K2");
            var cari = Cari("C2");
            var bll = new BllKasaHareketleri();
            bll.Ekle(new MX_001_KSLINES { KasaRef = kasa.LogicalRef, CardRef = cari.LogicalRef, BelgeNo = "KB1", IslemTuru = (int)KasaHareketiIslemTuru.NakitTahsilat, Sign = 1, Tutar = 100, IslemTarihi = DateTime.Now });
            // This expense has no CardRef, so its joined Definition_ is empty and the expected
            // text ends in a space.
            bll.Ekle(new MX_001_KSLINES { KasaRef = kasa.LogicalRef, BelgeNo = "KB2", IslemTuru = (int)KasaHareketiIslemTuru.GenelGider, Sign = 0, Tutar = 30, IslemTarihi = DateTime.Now });

            var liste = new KasaHareketlerView().TumListe(a => a.KasaRef == kasa.LogicalRef, q => q.OrderBy(a => a.LogicalRef));
            Assert.Equal(new[] { "KASA K2 Nakit Tahsilat Giriş MARKET C2", "KASA K2 Genel Gider Çıkış " }, liste.Select(a => $"{a.Name} {a.IslemTuruAdi} {a.SignAdi} {a.Definition_}"));
            // A 100 entry minus a 30 exit gives a balance of 70.
            Assert.Equal(70m, new Bll_Vw_Kasalar().GetAll_AsNoTracking(a => a.LogicalRef == kasa.LogicalRef).Single().Bakiye);

            // Removing every Sign 1 row for this till leaves only the 30 exit, so the balance
            // drops to −30.
            bll.MultiSil(a => a.KasaRef == kasa.LogicalRef && a.Sign == 1);
            Assert.Equal(-30m, new Bll_Vw_Kasalar().GetAll_AsNoTracking(a => a.LogicalRef == kasa.LogicalRef).Single().Bakiye);
        }

        [Fact]
        public void BankaHareketleri_ListeVeBakiye()
        {
            var banka = new MX_001_Bank { Code = "B2", Name = "halk" };
            new BllBankalar().Ekle(banka);
            var bll = new BllBankaHareketleri();
            bll.Ekle(new MX_001_BANKLINE { BankRef = banka.LogicalRef, IslemTuru = (int)BankaHareketIslemTuru.BankaYatan, Sign = 1, Tutar = 500, IslemTarihi = DateTime.Now });
            // 500 in and 120 out give Giris 500, Cikis 120 and a balance of 380.
            bll.Ekle(new MX_001_BANKLINE { BankRef = banka.LogicalRef, IslemTuru = (int)BankaHareketIslemTuru.Giden_Havale_EFT, Sign = 0, Tutar = 120, IslemTarihi = DateTime.Now });

            var liste = new BankaHareketView().TumListe(a => a.BankRef == banka.LogicalRef);
            // The rows are sorted by HareketLogicalRef here, so the check does not depend on the
            // order the view returns them in.
            Assert.Equal(new[] { "HALK Banka Yatan Giriş", "HALK Giden Havale/EFT Çıkış" }, liste.OrderBy(a => a.HareketLogicalRef).Select(a => $"{a.BankaAdi} {a.IslemTuruAdi} {a.SignAdi}"));
            var vw = new Bll_Vw_Bankalar().GetAll_AsNoTracking(a => a.LogicalRef == banka.LogicalRef).Single();
            Assert.Equal((500m, 120m, 380m), (vw.Giris.Value, vw.Cikis.Value, vw.Bakiye.Value));
        }

        [Fact]
        public void Fatura_SatirlariylaListe()
        {
            var cari = Cari("C3");
            var kasa = Kasa("K3");
            var urun = new MX_001_ITEMS { Code = "S4", Name = "armut", Price1 = 12 };
            new BllStokKartlari().Ekle(urun);
            var bll = new BllFaturalar();
            var faturalar = new[] { "FT1", "FT2" }.Select(no => new MX_001_INVOICE { CardRef = cari.LogicalRef, KasaRef = kasa.LogicalRef, BelgeNo = no, BelgeTuru = (int)FaturaBelgeTurleri.SatisFaturasi, NetToplam = 24, SatisTarihi = DateTime.Now }).ToList();
            faturalar.ForEach(bll.Ekle);
            int ilk = faturalar[0].LogicalRef;
            // Only the first invoice gets a line, at 2 × 12 = 24.
            new BllStokHareketleri().Ekle(new MX_001_STLINE { InvoiceRef = ilk, ItemsRef = urun.LogicalRef, CLCardRef = cari.LogicalRef, IslemTuru = 1, Sign = 0, Miktar = 2, Tutar = 24 });

            var fatura = new FaturalarView().TumListe(a => a.LogicalRef == ilk).Single();
            // ParcaliOdemeMi was never set on the invoice, yet the view is expected to return
            // false for it.
            Assert.Equal(("MARKET C3", "KASA K3", "Satış Faturası", false), (fatura.CariAdi, fatura.KasaAdi, fatura.BelgeTuruAdi, fatura.ParcaliOdemeMi.Value));
            // Of the customer's two invoices, one row after skipping one is expected to be FT2.
            var sayfa = new FaturalarView().TumListeTopSkip(1, 1, a => a.CardRef == cari.LogicalRef);
            Assert.Equal("FT2", sayfa.Single().BelgeNo);
            // The view gives the invoice key as FaturaId, and that value is what matches
            // InvoiceRef on the stock lines.
            var satir = new StokHareketView().TumListe(a => a.InvoiceRef == fatura.FaturaId).Single();
            Assert.Equal(("FT1", "ARMUT", "Satış", 24m), (satir.BelgeNo, satir.StokAdi, satir.IslemTuruAdi, satir.Tutar));
        }

        [Fact]
        public void Siparis_SatirlariylaListe()
        {
            var cari = Cari("C4");
            var urun = new MX_001_ITEMS { Code = "S5", Name = "ayva", Price1 = 10 };
            new BllStokKartlari().Ekle(urun);
            var siparis = new MX_001_ORFICHE { CardRef = cari.LogicalRef, BelgeNo = "SP1", BelgeTuru = (int)SiparisBelgeTurleri.Siparis, NetToplam = 40, Status = false, SiparisTarihi = DateTime.Now };
            new BllSiparisler().Ekle(siparis);
            new BllSiparisHareketleri().Ekle(new MX_001_ORFLINE { OrficheRef = siparis.LogicalRef, ItemsRef = urun.LogicalRef, CLCardRef = cari.LogicalRef, IslemTuru = (int)SiparisHareketIslemTuru.Siparis, Miktar = 4, Tutar = 40 });

            var baslik = new SiparislerView().TumListe(a => a.LogicalRef == siparis.LogicalRef).Single();
            Assert.Equal(("SP1", "MARKET C4", "Sipariş"), (baslik.BelgeNo, baslik.CariAdi, baslik.BelgeTuruAdi));
            // The order view gives the order key as SiparisId, which must equal the stored
            // LogicalRef.
            Assert.Equal(siparis.LogicalRef, new SiparislerView().TumListeTopSkip(1, 0, a => a.CardRef == cari.LogicalRef).Single().SiparisId);
            var satir = new SiparisHareketView().TumListe(a => a.OrficheRef == siparis.LogicalRef).Single();
            Assert.Equal(("SP1", "AYVA", 10m), (satir.BelgeNo, satir.StokAdi, satir.Tutar));
        }

        [Fact]
        public void CekSenet_EkleListeSil()
        {
            var cari = Cari("C5");
            var bll = new BllCekSenetler();
            var cek = new MX_001_CEKSENETLER { CekSenetNo = "CK1", CekmiSenetmi = 1, ClientRef = cari.LogicalRef, Tutar = 750, SonDurum = 1, VadeTarihi = DateTime.Today.AddDays(30) };
            bll.Ekle(cek);
            // The view must show the updated 800, not the 750 written at insert time.
            cek.Tutar = 800;
            bll.Guncelle(cek);

            var vw = new BllViewCekSenetler();
            var satir = vw.GetAll_AsNoTracking_Top(a => a.ClientRef == cari.LogicalRef, 1, 0, q => q.OrderBy(a => a.id)).Single();
            Assert.Equal(("CK1", "Alınan Çek", "MARKET C5", 800m), (satir.CekSenetNo, satir.CekSenetTur, satir.Definition_, satir.Tutar.Value));
            // With one matching row, the call without ordering must return the same row as the
            // ordered call.
            Assert.Equal(satir.id, vw.GetAll_AsNoTracking_Top(a => a.ClientRef == cari.LogicalRef, 1, 0).Single().id);
            bll.Sil(cek);
            // The view reads the table, so deleting the cheque leaves no row for this customer.
            Assert.Equal(0, vw.Count(a => a.ClientRef == cari.LogicalRef));
        }

        [Fact]
        public void Puanlar_HareketListesiVeKalanPuan()
        {
            var cari = Cari("C6");
            var bll = new BllPuanlar();
            bll.Ekle(new MX_001_Puan { CardRef = cari.LogicalRef, BelgeNo = "F9", PuanTutar = 15, Sign = 1, IslemTarihi = DateTime.Now });
            // 15 points in and 5 out leave 10. Deleting the F10 row restores the full 15.
            bll.Ekle(new MX_001_Puan { CardRef = cari.LogicalRef, BelgeNo = "F10", PuanTutar = 5, Sign = 0, IslemTarihi = DateTime.Now });

            var liste = new PuanHareketleriView().TumListe(a => a.CardRef == cari.LogicalRef).OrderBy(a => a.HareketId).ToList();
            Assert.Equal(new[] { "PC6 Giriş 15", "PC6 Çıkış 5" }, liste.Select(a => $"{a.PuanKartNo} {a.SignAdi} {a.PuanTutar:0}"));
            Assert.Equal(10m, new Bll_Vw_Cariler().FirstorDefault(a => a.PuanCardNumber == "PC6").KalanPuan);
            bll.Sil(a => a.BelgeNo == "F10");
            Assert.Equal(15m, new Bll_Vw_Cariler().FirstorDefault(a => a.PuanCardNumber == "PC6").KalanPuan);
        }

        [Fact]
        public void SatisDanismani_PrimKazanci()
        {
            var satici = new MX_001_Saticilar { AdiSoyadi = "can", PrimOrani = 5 };
            new BllSaticilar().Ekle(satici);
            new BllStokHareketleri().Ekle(new MX_001_STLINE { SaticiRef = satici.LogicalRef, IslemTuru = 1, Sign = 0, Miktar = 1, Tutar = 200 });
            // A PrimOrani of 5 on a 200 sale earns 10.
            Assert.Equal(10m, new SatisDanismaniView().TumListe().Single(a => a.LogicalRef == satici.LogicalRef).PrimKazanci);
        }

        [Fact]
        public void Log_OlusturEkleListe()
        {
            var bll = new BllLog();
            var kullanici = new MX_001_SLSMAN { Name = "KASACI" };
            var loglar = new List<MX_001_LOG>
            {
                bll.Log_Olustur(LogIslemTuru.FaturaSilme, 12.5m, new { BelgeNo = "FT9" }, "log testi", kullanici),
                bll.Log_Olustur(LogIslemTuru.FaturaSilme, 1m, null, "log testi", new MX_001_SLSMAN { Name = "DEMOUSER" }),
            };
            bll.LogEkle(loglar);

            // Single expects only the KASACI entry to be listed, so the entry made for DEMOUSER is
            // expected to be left out.
            var log = bll.TumListe(a => a.Aciklama == "log testi").Single();
            // The anonymous object is expected to be stored as its JSON text.
            Assert.Equal(("Fatura Silme", "KASACI", 12.5m, "{\"BelgeNo\":\"FT9\"}"), (log.IslemAdi, log.SlsMan, log.Tutar.Value, log.Object));
        }
    }
}
