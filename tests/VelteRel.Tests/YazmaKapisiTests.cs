/*
 * Tests the cutoff-date write gate. With SonIslemTarihi set to today or earlier, Ekle still
 * inserts but Guncelle and Sil fail. The finally block restores the open date so the other tests
 * in the shared collection can write again.
 */
using System;
using System.Linq;
using VelteRel.BLL;
using VelteRel.DAL;
using Xunit;

namespace VelteRel.Tests
{
    [Collection("Veritabani")]
    public class YazmaKapisiTests
    {
        [Fact]
        public void SonIslemTarihindenSonra_GuncelleVeSilReddedilir_EkleEkler()
        {
            var bll = new BllMarkalar();
            var marka = new MX_001_Mark { MarkName = "vestel" };
            try
            {
                // On the cutoff day itself the gate already refuses; its "Yazma İzni Yok" box cannot open without a display.
                BaseClass.MConfigClass.SonIslemTarihi = DateTime.Today.ToString("yyyy-MM-dd");
                bll.Ekle(marka);
                marka.MarkName = "regal";
                Assert.Contains("X-Server", Record.Exception(() => bll.Guncelle(marka)).InnerException?.InnerException?.Message);
                BaseClass.MConfigClass.SonIslemTarihi = "2020-01-31";
                // A cutoff in the past refuses Sil as well.
                Assert.NotNull(Record.Exception(() => bll.Sil(marka)));
            }
            finally
            {
                BaseClass.MConfigClass.SonIslemTarihi = Veritabani.AcikTarih;
            }
            // This read comes after the restore: the row exists under the name given at insert, so
            // Ekle passed the gate and the refused Guncelle changed nothing.
            Assert.Equal("VESTEL", bll.FirstorDefault(a => a.LogicalRef == marka.LogicalRef).MarkName);
        }

        [Fact]
        public void OlmayanSatiriSil()
        {
            // Sil and Remove by predicate skip a missing row.
            new BllStokHareketleri().Sil(a => a.LogicalRef == -1);
            new BllPuanlar().Sil(a => a.LogicalRef == -1);
            new BllKasalar().Sil(a => a.LogicalRef == -1);
            new BllKasalar().Remove(a => a.LogicalRef == -1);
        }
    }
}
