using System;
using System.Collections.Generic;
using System.Linq;
using SmsGateway;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using Xunit;

namespace VelteRel.Tests
{
    [Collection("Veritabani")]
    public class SmsTests
    {
        // The tests' App.config names this address as Sms32Adres.
        const string Adres = "http://127.0.0.1:18032/sms/";

        static List<Vw_Cariler> SmsHazirla()
        {
            var bll = new BllParametreler();
            var parametre = bll.GetAll_AsNoTracking_Top(null, 1, 0, a => a.OrderBy(x => x.Id)).FirstOrDefault();
            if (parametre == null)
                bll.Ekle(parametre = new MX_Parameters { FirmaAdi = "Velte" });
            parametre.SmsKullaniciAdi = "velte";
            parametre.SmsSifre = "gizli";
            parametre.SmsGorunenAd = "VELTEMARKET";
            bll.Guncelle(parametre);

            foreach (var kod in new[] { "S1", "S2" })
                new BllCariKartlar().Ekle(new MX_001_CLCARD { Code = kod, Definition_ = "musteri " + kod, GsmNumber = "0555000000" + kod.Substring(1) });
            // Only S2 gets a movement of 25 with Sign 1, so the view gives S2 a balance of 25 and
            // S1 one of 0, as the expected texts use.
            new BLLCariHareketler().Ekle(new MX_001_CLFLINE { CLCardRef = new BllCariKartlar().FirstorDefault(a => a.Code == "S2").LogicalRef, IslemCode = "F9", IslemTuru = 13, Sign = 1, Tutar = 25, IslemTarihi = DateTime.Now });
            return new Bll_Vw_Cariler().GetAll_AsNoTracking(a => a.Code == "S1" || a.Code == "S2").OrderBy(a => a.Code).ToList();
        }

        [Fact]
        public void SmsGonder_HerMusteriyeKendiDegerleri()
        {
            var alicilar = SmsHazirla();
            using (var gecit = new SmsGatewayStandIn(Adres))
            {
                var sonuc = Sms32.SmsGonder(alicilar, "Sayın {CariAdi} ({CariKodu}), bakiyeniz {Bakiye}");
                Assert.True(sonuc.Code == "OK", sonuc.ID);
                // The result ID is the gateway's references joined by commas, one per recipient in
                // send order.
                Assert.Equal(string.Join(",", gecit.Mesajlar.Select(a => a.Referans)), sonuc.ID);
                // 'musteri S1' comes back as 'MUSTERI S1' because card names are stored
                // upper-cased; the balance is formatted with N2 in the current culture.
                Assert.Equal(new[]
                {
                    "VELTEMARKET 05550000001 Sayın MUSTERI S1 (S1), bakiyeniz " + 0m.ToString("N2"),
                    "VELTEMARKET 05550000002 Sayın MUSTERI S2 (S2), bakiyeniz " + 25m.ToString("N2")
                }, gecit.Mesajlar.Select(a => a.Gonderen + " " + a.Numara + " " + a.Metin));

                Assert.Equal("OK", Sms32.MusteriBakiyeSmsGonder(alicilar[1]).Code);
                Assert.Contains(25m.ToString("N2"), gecit.Mesajlar.Last().Metin);
            }

            var hata = Sms32.SmsGonder(alicilar, "deneme");
            Assert.NotEqual("OK", hata.Code);
            Assert.False(string.IsNullOrEmpty(hata.ID));
        }
    }
}
