using VelteRel.DAL;
using System;



namespace VelteRel.BLL.JalmevexAraclar
{
    public class Araclar
    {
        /// <summary>
        /// Günden Fark Bul
        /// </summary>
        /// <returns>dt1-dt2</returns>
        public int GunFarkikBul(DateTime dt1, DateTime dt2)
        {
            TimeSpan sonuc = new TimeSpan();
            // Days truncates toward zero: 1.9 days gives 1, -0.5 gives 0.
            sonuc = dt1 - dt2;
            return sonuc.Days;
        }

        /// <summary>
        /// Lisans Süresini 7 gün kala gösterecek. Lisans Süresini kontrol edecek!
        /// </summary>
        /// <param name="bitisTarihi">Bitiş Tarihi</param>
        public string LisansKontrol(DateTime bitisTarihi)
        {
            var a = GunFarkikBul(bitisTarihi, DateTime.Now);
            // Under one full day left yields 0 and reports expiry; more than 7 days ahead or 10
            // past returns empty.
            if (a <= 7 && a > 0)
            {
                return "Lisans sürenizin dolmasına " + a + " gün kalmıştır. Lütfen firma yetkilileriyle iletişime geçiniz.";
            }
            else if (a <= 0 && a >= -10)
            {
                return "Lisans süreniz dolmuştur.";
            }
            return "";
        }
    }
}
