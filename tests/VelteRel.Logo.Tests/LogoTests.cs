/*
 * Integration tests for the Logo-side business classes, all sharing one SQLite database that the
 * LogoVeritabani fixture builds once for this class. Most tests run a create, update, read and
 * delete round through a Bll class and expect names back trimmed and upper-cased. Others seed Logo
 * tables with raw SQL through db.Calistir, whose result is the new row's id, then write settings
 * rows keyed to that id and read them back through views. One test writes a retail sale across
 * invoice, stock, account and payment tables and checks the views that read it; the last covers
 * the by-table-name query helpers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteRel.Logo.BLL;
using VelteRel.Logo.BLL.LOGO;
using VelteRel.Logo.BLL.View;
using VelteRel.Logo.DAL;
using VelteRel.Logo.DAL.Enums;
using Xunit;

namespace VelteRel.Logo.Tests
{
    /// <summary>
    /// xUnit creates one LogoVeritabani for the whole class and passes it to each test's
    /// constructor. Every test therefore works on the same database file, which that fixture
    /// deletes and rebuilds from the schema script only once.
    /// </summary>
    public class LogoTests : IClassFixture<LogoVeritabani>
    {
        /// <summary>
        /// Needed only by tests that insert Logo rows with raw SQL, because those tables are seeded
        /// outside the Bll classes.
        /// </summary>
        readonly LogoVeritabani db;

        public LogoTests(LogoVeritabani db)
        {
            this.db = db;
        }

        [Fact]
        public void Kasalar_EkleGuncelleTumListeSil()
        {
            var bll = new BllKasalar();
            // The padding and lower case in the name let the assertion below check that stored
            // names are trimmed and upper-cased.
            var kasa = new MX_001_Kasa { Code = "K1", Name = "  merkez kasa " };
            bll.Ekle(kasa);
            kasa.Name = " arka kasa";
            bll.Guncelle(kasa);
            // Passing true is expected to put an extra "Tümü" row first, ahead of the stored till
            // rows.
            var liste = bll.TumListe(true);
            Assert.Equal("Tümü", liste[0].Name);
            // " arka kasa" is expected back as "ARKA KASA": the spaces are gone and the letters
            // are upper case.
            Assert.Equal("ARKA KASA", liste.Single(a => a.LogicalRef == kasa.LogicalRef).Name);
            bll.Sil(a => a.LogicalRef == kasa.LogicalRef);
            // The list without the "Tümü" row is enough to show that the deleted till is no longer
            // stored.
            Assert.DoesNotContain(bll.TumListe(false), a => a.LogicalRef == kasa.LogicalRef);
        }

        [Fact]
        public void Saticilar_EkleGuncelleTumListeSil()
        {
            var bll = new BllSaticilar();
            var satici = new MX_001_Saticilar { AdiSoyadi = " ayla kaya ", PrimOrani = 5 };
            bll.Ekle(satici);
            satici.AdiSoyadi = "ayla kara";
            bll.Guncelle(satici);
            var liste = bll.TumListe(true);
            Assert.Equal("Tümü", liste[0].AdiSoyadi);
            // Trimming and upper-casing happen on update too, since "ayla kara" comes back as
            // "AYLA KARA".
            Assert.Equal("AYLA KARA", liste.Single(a => a.LogicalRef == satici.LogicalRef).AdiSoyadi);
            bll.Sil(a => a.LogicalRef == satici.LogicalRef);
            Assert.DoesNotContain(bll.TumListe(false), a => a.LogicalRef == satici.LogicalRef);
        }

        [Fact]
        public void Kullanicilar_EkleGuncelleSil()
        {
            var bll = new BllKullanicilar();
            var kullanici = new MX_001_SLSMAN { Name = " kasa sorumlusu ", Sifre = "1" };
            bll.Ekle(kullanici);
            kullanici.Name = "depo sorumlusu";
            bll.Guncelle(kullanici);
            Assert.Equal("DEPO SORUMLUSU", bll.FirstorDefault(a => a.LogicalRef == kullanici.LogicalRef).Name);
            // This class deletes by entity, while the till and seller tests delete by predicate.
            bll.Sil(kullanici);
            Assert.Null(bll.FirstorDefault(a => a.LogicalRef == kullanici.LogicalRef));
        }

        [Fact]
        public void SmsSablon_EkleGuncelleSil()
        {
            var bll = new BllSmsSablon();
            var sablon = new MX_SmsSablon { SablonAdi = " borc ", Sablon = "Borcunuz {0} TL" };
            bll.Ekle(sablon);
            sablon.SablonAdi = "hatırlatma";
            bll.Guncelle(sablon);
            // The expected value is built with ToUpper rather than written out, so it uses the
            // same culture rules as the stored "hatırlatma".
            Assert.Equal("hatırlatma".ToUpper(), bll.FirstorDefault(a => a.LogicalRef == sablon.LogicalRef).SablonAdi);
            bll.Sil(a => a.LogicalRef == sablon.LogicalRef);
            Assert.False(bll.Any(a => a.LogicalRef == sablon.LogicalRef));
        }

        [Fact]
        public void Parametreler_EkleGuncelle()
        {
            var bll = new BllParametreler();
            var parametre = new MX_Parameters { FirmaAdi = "VELTEREL", PuanOrani = 1.5m, BarkodlamaNo = 2000000000001 };
            bll.Ekle(parametre);
            parametre.FisAciklama = "Teşekkürler";
            bll.Guncelle(parametre);
            var kayit = bll.FirstorDefault(a => a.Id == parametre.Id);
            // Comparing one tuple checks, in a single assertion, the text set after insert and the
            // decimal and long values set at insert time.
            Assert.Equal(("Teşekkürler", 1.5m, 2000000000001L), (kayit.FisAciklama, kayit.PuanOrani.Value, kayit.BarkodlamaNo.Value));
        }

        [Fact]
        public void Puanlar_EkleSil_EslesmeyenSilSessizGecer()
        {
            var bll = new BllPuanlar();
            var puan = new MX_001_Puan { CardRef = 77, PuanTutar = 12.5m, Sign = 1, BelgeNo = "P1" };
            bll.Ekle(puan);
            // The point row is read back through the movement view rather than the table, so the
            // view must list it by the same LogicalRef.
            Assert.Equal(12.5m, new Bll_MV_PuanHareketleri().FirstorDefault(a => a.LogicalRef == puan.LogicalRef).PuanTutar);
            bll.Sil(a => a.LogicalRef == puan.LogicalRef);
            // After the first call nothing matches, so the repeated delete is expected to do
            // nothing and not throw.
            bll.Sil(a => a.LogicalRef == puan.LogicalRef);
            Assert.False(bll.Any(a => a.CardRef == 77));
        }

        [Fact]
        public void Items_EkleGuncelle_AyniLogoStokKartina()
        {
            // The stock card is written straight into the Logo table, so it starts with no
            // settings row of its own.
            int stok = db.Calistir("INSERT INTO LG_001_ITEMS (CODE, NAME, VAT) VALUES (@p0, @p1, @p2)", "TRZ1", "PEYNIR", 8.0);
            var gorunum = new Bll_MV_URUNLISTESI();
            var urun = gorunum.FirstorDefault(a => a.LOGICALREF == stok);
            // A null ItemsLogicalRef marks a view row that has no settings row yet, so the first
            // EkleGuncelle below must insert one.
            Assert.Null(urun.ItemsLogicalRef);
            urun.IsTerazi = true;
            new BllItems().EkleGuncelle(urun);
            // Re-reading picks up the new ItemsLogicalRef, which sends the second EkleGuncelle
            // down the update path.
            urun = gorunum.FirstorDefault(a => a.LOGICALREF == stok);
            Assert.NotNull(urun.ItemsLogicalRef);
            urun.PLU = true;
            new BllItems().EkleGuncelle(urun);
            // Single shows that insert then update left exactly one settings row, and that it
            // holds both flags.
            var ayar = new BllItems().GetAll_AsNoTracking(a => a.ItemRef == stok).Single();
            Assert.Equal((true, true), (ayar.IsTerazi.Value, ayar.PLU.Value));
            // A view row that claims a settings row which is not there.
            Assert.Throws<NullReferenceException>(() => new BllItems().EkleGuncelle(new MV_001_URUNLISTESI { LOGICALREF = -1, ItemsLogicalRef = 1 }));
        }

        [Fact]
        public void Specode_EkleGuncelle_AyniLogoOzelKoduna()
        {
            // Inserts a Logo special-code row directly, and the category view is expected to list
            // it by its new id.
            int kod = db.Calistir("INSERT INTO LG_001_SPECODES (CODETYPE, SPECODETYPE, SPECODE, DEFINITION_) VALUES (1, 1, @p0, @p1)", "ICK", "ICECEK");
            var kategori = new Bll_MV_Kategoriler().TumListe(true);
            Assert.Equal("Tümü", kategori[0].CategoriName);
            var icecek = kategori.Single(a => a.LOGICALREF == kod);
            icecek.DokunmatikMi = true;
            icecek.Sort = 3;
            new BllSpecode().EkleGuncelle(icecek);
            icecek = new Bll_MV_Kategoriler().FirstorDefault(a => a.LOGICALREF == kod);
            icecek.BackGround = "#FF0000";
            new BllSpecode().EkleGuncelle(icecek);
            icecek = new Bll_MV_Kategoriler().FirstorDefault(a => a.LOGICALREF == kod);
            Assert.Equal((true, 3, "#FF0000"), (icecek.DokunmatikMi, icecek.Sort, icecek.BackGround));
            // Two EkleGuncelle calls for one code must not leave a duplicate settings row.
            Assert.Single(new BllSpecode().GetAll_AsNoTracking(a => a.SpeCodeRef == kod));
        }

        [Fact]
        public void PerakendeSatis_LogoTablolarinaYazilir_GorunumlerdenOkunur()
        {
            int cari = db.Calistir("INSERT INTO LG_001_CLCARD (CODE, DEFINITION_) VALUES (@p0, @p1)", "120.01", "PESIN SATIS");
            int stok = db.Calistir("INSERT INTO LG_001_ITEMS (CODE, NAME, VAT) VALUES (@p0, @p1, @p2)", "SU1", "SU 1 LT", 8.0);
            var satici = new MX_001_Saticilar { AdiSoyadi = "SATICI", PrimOrani = 10 };
            new BllSaticilar().Ekle(satici);
            var kasa = new MX_001_Kasa { Code = "K2", Name = "KASA 2" };
            new BllKasalar().Ekle(kasa);

            // The till is passed by its name, "KASA 2", and the invoice view below is expected to
            // return that till's LogicalRef.
            var fatura = new Bll_INVOICE().EKle(cari, "PRK01", "KASIYER", 8, 100, 8, 100, 108, "KASA 2");
            var fis = new Bll_STFICHE().Ekle(cari, satici.LogicalRef, "PRK01", fatura.LOGICALREF, 100, 8, 100, 108);
            // Two units at 50 give 100, plus 8 VAT gives the 108 total. Every later assertion goes
            // back to these numbers.
            new Bll_STLINE().Ekle(cari, "KASIYER", stok, fis.LOGICALREF, fatura.LOGICALREF, 1, 2, 50, 100, 8, 8, 100, 100);
            new Bll_CLFLINE().Ekle("KASIYER", "PRK01", fatura.LOGICALREF, cari, 108);
            new Bll_PAYTRANS().Ekle(cari, fatura.LOGICALREF, 108, "KASIYER");

            var f = new Bll_MV_FATURALAR().TumListe(a => a.LogicalRef == fatura.LOGICALREF).Single();
            // KasaRef is cast to int so that the tuple's element types match the till's int key.
            Assert.Equal(("PRK01", "PESIN SATIS", "KASIYER", 108m, kasa.LogicalRef), (f.BelgeNo, f.CariAdi, f.SlsMan, f.NetToplam.Value, (int)f.KasaRef));
            var s = new Bll_MV_STOKHAREKETLERI().TumListe(a => a.Fatura_LogicalRef == fatura.LOGICALREF).Single();
            // The seller's PrimOrani of 10 on the 108 line total gives the expected 10.8
            // commission.
            Assert.Equal(("Perakende Satiş Fişi", "SU 1 LT", 2m, 108m, "SATICI", 10.8m), (s.IslemTuruAdi, s.StokAdi, s.Miktar.Value, s.Tutar.Value, s.SaticiAdiSoyadi, s.PrimTutari.Value));
            var c = new Bll_MV_CARIHAREKETLERI().TumListe(a => a.Fatura_LogicalRef == fatura.LOGICALREF).Single();
            Assert.Equal(("Perakende Satış", "Borç", 108m), (c.IslemTuruAdi, c.SignAdi, c.Tutar.Value));
            // The 108 account line is the only movement for this customer, so the balance is 108.
            Assert.Equal(108m, new Bll_MV_CLCARD().FirstorDefault(a => a.LOGICALREF == cari).Bakiyesi);
            // No stock came in before this sale, so selling 2 leaves -2.
            Assert.Equal(-2, new Bll_MV_URUNLISTESI().FirstorDefault(a => a.LOGICALREF == stok).Kalan);
            Assert.Equal(108, new Bll_PAYTRANS().FirstorDefault(a => a.FICHEREF == fatura.LOGICALREF).TOTAL);
        }

        [Fact]
        public void Log_EkleVeIslemAdiylaListele()
        {
            var bll = new BllLog();
            var kasiyer = new MX_001_SLSMAN { Name = "KASIYER" };
            bll.LogEkle(new List<MX_001_LOG>
            {
                bll.Log_Olustur(LogIslemTuru.LoginBasarili, null, kasiyer, "log testi", kasiyer),
                bll.Log_Olustur(LogIslemTuru.SatisIptal, 10m, null, "log testi", null)
            });
            var liste = bll.TumListe(a => a.Aciklama == "log testi");
            // The two entries are expected in reverse of the order they were added.
            Assert.Equal(new[] { "Satış İptal", "Login İşlemi Başarılı" }, liste.Select(a => a.IslemAdi));
            // A null object is stored as the text "null", while a null user leaves SlsMan null.
            Assert.Equal(("null", null, "KASIYER"), (liste[0].Object, liste[0].SlsMan, liste[1].SlsMan));
        }

        [Fact]
        public void TabloAdiylaSorgular_SabitVeYakalananKosullarla()
        {
            var bll = new BllKullanicilar();
            foreach (var ad in new[] { "zeynep", "ayse", "mert" })
                bll.Ekle(new MX_001_SLSMAN { Name = ad });
            // Whatever Deneme returns must already be sorted by name in ordinal order; the
            // assertion compares it with its own sorted copy.
            var liste = bll.Deneme();
            Assert.Equal(liste.Select(a => a.Name).OrderBy(a => a, StringComparer.Ordinal), liste.Select(a => a.Name));
            var tablo = nameof(MX_001_SLSMAN);
            Assert.Equal(1, bll.Count_by_TableName(tablo, a => a.Name == "MERT"));
            // Sorted by name the three rows are AYSE, MERT, ZEYNEP; skipping one and taking one
            // gives MERT.
            Assert.Equal("MERT", bll.GetAll_AsNoTracking_Top_by_TableName(tablo, a => a.Name == "AYSE" || a.Name == "MERT" || a.Name == "ZEYNEP", top: 1, skip: 1, orderBy: m => m.OrderBy(a => a.Name)).Single().Name);
            Assert.Equal("ZEYNEP", bll.FirstorDefault_by_TableName(tablo, a => a.Name == "ZEYNEP").Name);
            // Paging without an ordering takes the rows in key order.
            Assert.Equal("AYSE", bll.GetAll_AsNoTracking_Top_by_TableName(tablo, a => a.Name == "AYSE" || a.Name == "MERT" || a.Name == "ZEYNEP", top: 1, skip: 1).Single().Name);
            // Key order follows insertion: ZEYNEP, AYSE, MERT. Skipping two leaves MERT, just as
            // skipping one gave AYSE above.
            Assert.Equal("MERT", bll.GetAll_AsNoTracking_Top(a => a.Name == "AYSE" || a.Name == "MERT" || a.Name == "ZEYNEP", top: 1, skip: 2).Single().Name);
            // Captured values are written into the SQL, which runs without parameters.
            var arananAd = "MERT";
            // These repeat the constant-condition queries above, but with a captured local, once
            // for each by-table-name helper.
            Assert.Equal(1, bll.Count_by_TableName(tablo, a => a.Name == arananAd));
            Assert.Equal("MERT", bll.GetAll_AsNoTracking_TableName(tablo, a => a.Name == arananAd).Single().Name);
            Assert.Equal("MERT", bll.GetAll_AsNoTracking_Top_by_TableName(tablo, a => a.Name == arananAd, top: 1, skip: 0, orderBy: m => m.OrderBy(a => a.Name)).Single().Name);
            Assert.Equal("MERT", bll.FirstorDefault_by_TableName(tablo, a => a.Name == arananAd).Name);
        }
    }
}
