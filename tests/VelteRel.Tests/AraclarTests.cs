using System;
using System.Linq;
using VelteRel.BLL.JalmevexAraclar;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.MyType;
using Xunit;

namespace VelteRel.Tests
{
    public class AraclarTests
    {
        [Fact]
        public void LisansKontrol_UyariSuresiDolmusVeSessiz()
        {
            var araclar = new Araclar();
            // The extra hour keeps the span at 5 whole days even though LisansKontrol reads the
            // clock a moment later; without it the span would fall just under 5 days.
            Assert.StartsWith("Lisans sürenizin dolmasına 5 gün", araclar.LisansKontrol(DateTime.Now.AddDays(5).AddHours(1)));
            Assert.Equal("Lisans süreniz dolmuştur.", araclar.LisansKontrol(DateTime.Now.AddDays(-10).AddHours(-1)));
            // Dates 8 days ahead or 12 days past give an empty string, so by these cases the
            // messages appear only within a window around the expiry date.
            Assert.Equal("", araclar.LisansKontrol(DateTime.Now.AddDays(8).AddHours(1)));
            Assert.Equal("", araclar.LisansKontrol(DateTime.Now.AddDays(-12)));
        }

        [Fact]
        public void CryptorEngine_SifreleCoz()
        {
            string json = "{\"HDD_SERI\":\"1234\",\"WINDOWS_KULLANICISI\":\"PC\\\\KULLANICI\",\"UygulamaID\":-1}";
            string sifreli = CryptorEngine.Encrypt(json, false);
            Assert.NotEqual(json, sifreli);
            Assert.Equal(json, CryptorEngine.Decrypt(sifreli, false));
            // The same flag goes to Encrypt and Decrypt; the test demands only a round trip under
            // each setting, not that the two settings give the same ciphertext.
            Assert.Equal(json, CryptorEngine.Decrypt(CryptorEngine.Encrypt(json, true), true));
        }

        [Fact]
        public void KeyGetir_RegistrationKey_SiraliBase64()
        {
            string key = KeyGetir.RegistrationKey("HDD", "HESAP", "3");
            // The key is the account, the disk serial and the third argument joined by '|' in that
            // order, then Base64 over UTF-8; the two asserts pin both the order and the encoding.
            Assert.Equal("HESAP|HDD|3", Base64Prosess.Base64Decode(key));
            Assert.Equal(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("HESAP|HDD|3")), key);
        }

        [Fact]
        public void Base64Prosess_MConfigOkur()
        {
            string cfg = Base64Prosess.Base64Encode("{\"SqlServer\":\"SUNUCU\",\"Database\":\"DB\",\"SonIslemTarihi\":\"31.12.2027\"}");
            var config = Base64Prosess.Deserialize<MConfigClass>(Base64Prosess.Base64Decode(cfg));
            Assert.Equal("SUNUCU", config.SqlServer);
            Assert.Equal("31.12.2027", config.SonIslemTarihi);
        }

        [Fact]
        public void MyEnum_EtiketVeListe()
        {
            Assert.Equal("Giriş", Sign.Giris.StringValue());
            Assert.Equal(new[] { Sign.Cikis, Sign.Giris }, MyEnum.EnumToList<Sign>().ToArray());
            // Operasyon.Ekle carries no string label, so GetStringValue gives null; EnumToList
            // rejects a type argument that is not an enum with ArgumentException.
            Assert.Null(MyEnum.GetStringValue(Operasyon.Ekle));
            Assert.Throws<ArgumentException>(() => MyEnum.EnumToList<int>());
        }

        [Fact]
        public void JsonProsess_GidisDonus()
        {
            var lisans = new Lisans { HDD_SERI = "ABC", WINDOWS_KULLANICISI = "PC\\USER", UygulamaID = 2 };
            var geri = JsonProsess.Deserialize<Lisans>(JsonProsess.Serialize(lisans));
            Assert.Equal("ABC", geri.HDD_SERI);
            Assert.Equal("PC\\USER", geri.WINDOWS_KULLANICISI);
            Assert.Equal(2, geri.UygulamaID);
        }

        [Fact]
        public void Prosess_EntityCopyToEntity_AyniAdliAlanlar()
        {
            var kaynak = new MX_001_Kasa { LogicalRef = 7, Name = "MERKEZ" };
            var hedef = new MX_001_Kasa { Name = "ESKI" };
            Prosess.EntityCopyToEntity(kaynak, hedef);
            Assert.Equal(7, hedef.LogicalRef);
            Assert.Equal("MERKEZ", hedef.Name);
            // EntityCopyToEntity2 takes only the source and returns a new T filled from it, rather
            // than copying into an instance passed in.
            Assert.Equal("MERKEZ", Prosess.EntityCopyToEntity2<MX_001_Kasa>(kaynak).Name);
        }
    }
}
