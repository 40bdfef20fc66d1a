/*
 * Puts each kind of definition card through an add, update and delete cycle and checks that stored
 * names come back trimmed and upper-cased. Dongu receives a BLL, a key selector and a name
 * selector, plus callbacks that insert an entity, change it, and delete it by key. After each step
 * it reads the row back by key and compares the name with the expected text. The delete callbacks
 * exercise both forms of Sil: by predicate, and by an entity first fetched with FirstorDefault. A
 * second test does a shorter round trip for shelf labels and parameter rows.
 */
using System;
using System.Linq;
using VelteRel.BLL;
using VelteRel.BLL.Base;
using VelteRel.DAL;
using Xunit;

namespace VelteRel.Tests
{
    [Collection("Veritabani")]
    public class TanimKartlariTests
    {
        // Ekle, then Guncelle on the row read back, then Sil; the name is stored trimmed and upper-cased.
        static void Dongu<T>(BaseDataObject<T> bll, Func<T, int> no, Func<T, string> ad, Func<T> ekle, Action<T> guncelle, Action<int> sil, string eklenen, string guncellenen)
            where T : class, new()
        {
            // The callback returns the very entity it passed to Ekle, so the insert must fill in
            // its key for the later lookups to find the row.
            int anahtar = no(ekle());
            // Each call reads the rows again without tracking, so it sees the stored values;
            // SingleOrDefault would throw if two rows shared the key.
            Func<T> oku = () => bll.GetAll_AsNoTracking().SingleOrDefault(a => no(a) == anahtar);
            Assert.Equal(eklenen, ad(oku()));
            // Guncelle gets the untracked copy just read, not the instance Ekle saw, so the update
            // has to work on a detached entity.
            guncelle(oku());
            Assert.Equal(guncellenen, ad(oku()));
            sil(anahtar);
            Assert.Null(oku());
        }

        [Fact]
        public void TanimKartlari_EkleGuncelleSil()
        {
            var kasa = new BllKasalar();
            // ' merkez ' must become 'MERKEZ' and 'şube ' must become 'ŞUBE', so trimming and
            // upper-casing apply on Guncelle as well as on Ekle.
            Dongu(kasa, a => a.LogicalRef, a => a.Name, () => { var k = new MX_001_Kasa { Code = "K1", Name = " merkez " }; kasa.Ekle(k); return k; },
                k => { k.Name = "şube "; kasa.Guncelle(k); }, n => kasa.Sil(a => a.LogicalRef == n), "MERKEZ", "ŞUBE");
            var banka = new BllBankalar();
            // 'ziraat' must become 'ZIRAAT' with a dotless I, and later 'yerli' must become
            // 'YERLI', so the upper-casing does not follow Turkish rules for i.
            Dongu(banka, a => a.LogicalRef, a => a.Name, () => { var k = new MX_001_Bank { Code = "B1", Name = "ziraat " }; banka.Ekle(k); return k; },
                k => { k.Name = "vakof"; banka.Guncelle(k); }, n => banka.Sil(a => a.LogicalRef == n), "ZIRAAT", "VAKOF");
            var marka = new BllMarkalar();
            Dongu(marka, a => a.LogicalRef, a => a.MarkName, () => { var k = new MX_001_Mark { MarkName = "arcelok" }; marka.Ekle(k); return k; },
                k => { k.MarkName = "beko"; marka.Guncelle(k); }, n => marka.Sil(marka.FirstorDefault(a => a.LogicalRef == n)), "ARCELOK", "BEKO");
            var kategori = new BllKategoriler();
            Dongu(kategori, a => a.LogicalRef, a => a.CategoriName, () => { var k = new MX_001_Categories { CategoriName = "meyve" }; kategori.Ekle(k); return k; },
                k => { k.CategoriName = "sebze"; kategori.Guncelle(k); }, n => kategori.Sil(a => a.LogicalRef == n), "MEYVE", "SEBZE");
            var kdv = new BllKdvGruplari();
            // The name selector joins two fields: ' b ' becomes 'B', and 'KDV 18/B' after the
            // update shows VatBarcode keeps its stored value when only VatName changes.
            Dongu(kdv, a => a.LogicalRef, a => a.VatName + "/" + a.VatBarcode, () => { var k = new MX_001_VatGroup { VatName = "kdv 8", VatBarcode = " b " }; kdv.Ekle(k); return k; },
                k => { k.VatName = "kdv 18"; kdv.Guncelle(k); }, n => kdv.Sil(kdv.FirstorDefault(a => a.LogicalRef == n)), "KDV 8/B", "KDV 18/B");
            var birim = new BllBirimler();
            Dongu(birim, a => a.LogicalRef, a => a.BirimName, () => { var k = new MX_001_Birim { BirimName = "adet" }; birim.Ekle(k); return k; },
                k => { k.BirimName = "kg"; birim.Guncelle(k); }, n => birim.Sil(birim.FirstorDefault(a => a.LogicalRef == n)), "ADET", "KG");
            var grup = new BllCariGruplari();
            Dongu(grup, a => a.LogicalRef, a => a.Adi, () => { var k = new MX_CLCARDGRUP { Adi = "toptan" }; grup.Ekle(k); return k; },
                k => { k.Adi = "perakende"; grup.Guncelle(k); }, n => grup.Sil(a => a.LogicalRef == n), "TOPTAN", "PERAKENDE");
            var mensei = new BllMenseiler();
            Dongu(mensei, a => a.LogicalRef, a => a.Mensei, () => { var k = new MX_001_Mensei { Mensei = "yerli" }; mensei.Ekle(k); return k; },
                k => { k.Mensei = "ithal"; mensei.Guncelle(k); }, n => mensei.Sil(mensei.FirstorDefault(a => a.LogicalRef == n)), "YERLI", "ITHAL");
            var aciklama = new BllAciklamalar();
            Dongu(aciklama, a => a.LogicalRef, a => a.Name, () => { var k = new MX_001_Aciklamalar { Type = 1, Name = "kira" }; aciklama.Ekle(k); return k; },
                k => { k.Name = "elektrok"; aciklama.Guncelle(k); }, n => aciklama.Sil(a => a.LogicalRef == n), "KIRA", "ELEKTROK");
            var satici = new BllSaticilar();
            // Letters such as ş must survive the upper-casing, so 'ayşe kaya' becomes 'AYŞE KAYA'.
            Dongu(satici, a => a.LogicalRef, a => a.AdiSoyadi, () => { var k = new MX_001_Saticilar { AdiSoyadi = "ayşe kaya", PrimOrani = 2 }; satici.Ekle(k); return k; },
                k => { k.AdiSoyadi = "ayşe yolcu"; satici.Guncelle(k); }, n => satici.Sil(a => a.LogicalRef == n), "AYŞE KAYA", "AYŞE YOLCU");
            var barkod = new BllBarkodSablon();
            Dongu(barkod, a => a.LogicalRef, a => a.SablonAdi, () => { var k = new MX_BarkodSablon { SablonAdi = "raf", Sablon = "^XA" }; barkod.Ekle(k); return k; },
                k => { k.SablonAdi = "kutu"; barkod.Guncelle(k); }, n => barkod.Sil(a => a.LogicalRef == n), "RAF", "KUTU");
            var sms = new BllSmsSablon();
            Dongu(sms, a => a.LogicalRef, a => a.SablonAdi, () => { var k = new MX_SmsSablon { SablonAdi = "bakoye", Sablon = "{Bakiye}" }; sms.Ekle(k); return k; },
                k => { k.SablonAdi = "kampanya"; sms.Guncelle(k); }, n => sms.Sil(a => a.LogicalRef == n), "BAKOYE", "KAMPANYA");
            var kullanici = new BllKullanicilar();
            Dongu(kullanici, a => a.LogicalRef, a => a.Name, () => { var k = new MX_001_SLSMAN { Name = "kasaci", Sifre = "1234", Type = 1 }; kullanici.Ekle(k); return k; },
                k =>
                {
                    // Login looks the user up by name (any case) and password, as the program's screens do.
                    Assert.Equal(k.LogicalRef, kullanici.FirstorDefault(a => a.Name.ToLower() == "kasaci" && a.Sifre == "1234").LogicalRef);
                    // The right name with a wrong password finds no user.
                    Assert.Null(kullanici.FirstorDefault(a => a.Name.ToLower() == "kasaci" && a.Sifre == "0000"));
                    k.Name = "mudur"; kullanici.Guncelle(k);
                }, n => kullanici.Sil(kullanici.FirstorDefault(a => a.LogicalRef == n)), "KASACI", "MUDUR");
        }

        [Fact]
        public void RafEtiketiVeParametreler()
        {
            var raf = new BllRafEtiketListesi();
            var etiket = new MX_RafEtiketiListesi { ItemsRef = 7 };
            raf.Ekle(etiket);
            // Shelf-label rows are looked up by Id, not by LogicalRef as the cards above are.
            Assert.Contains(raf.GetAll_AsNoTracking(), a => a.Id == etiket.Id && a.ItemsRef == 7);
            raf.Sil(a => a.Id == etiket.Id);
            Assert.DoesNotContain(raf.GetAll_AsNoTracking(), a => a.Id == etiket.Id);

            var bll = new BllParametreler();
            var parametre = new MX_Parameters { FirmaAdi = "Velte", BarkodlamaNo = 8690000000001, PuanOrani = 1.5m, GununTarihi = DateTime.Today };
            bll.Ekle(parametre);
            parametre.FirmaAdi = "Velte Market";
            bll.Guncelle(parametre);
            var okunan = bll.GetAll().Single(a => a.Id == parametre.Id);
            // The long barcode number, the decimal rate and today's date must all come back
            // unchanged after an insert followed by an update.
            Assert.Equal(("Velte Market", 8690000000001L, 1.5m, DateTime.Today), (okunan.FirmaAdi, okunan.BarkodlamaNo.Value, okunan.PuanOrani.Value, okunan.GununTarihi.Value));
        }
    }
}
