/*
 * Sends a text to each recipient through an HTTP form post and combines the answers into one
 * result. SmsGonder reads the first parameter row by Id once, fills the template for each
 * recipient with SablonDoldur, and posts each message with Gonder. The first answer whose code is
 * not "OK" is returned at once, so the recipients before it have already been sent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using VelteRel.DAL;

namespace VelteRel.BLL
{
    /// <summary>
    /// SMS32 ağ geçidine mesaj gönderir. Kullanıcı adı, şifre ve gönderen adı parametrelerden,
    /// ağ geçidinin adresi uygulama ayarlarındaki "Sms32Adres" değerinden okunur.
    /// </summary>
    public static class Sms32
    {
        /// <summary>
        /// Code is the answer text before the first '|', or "HATA" when anything in Gonder throws;
        /// ID is the text after that '|', or the exception message.
        /// </summary>
        public class SmsResult
        {
            public string Code { get; set; }
            public string ID { get; set; }
        }

        public static SmsResult SmsGonder(List<Vw_Cariler> alicilar, string text)
        {
            var parametre = new BllParametreler().GetAll_AsNoTracking_Top(null, 1, 0, a => a.OrderBy(x => x.Id)).FirstOrDefault();
            var referanslar = new List<string>();
            foreach (var alici in alicilar)
            {
                var sonuc = Gonder(parametre, alici.GsmNumber, SablonDoldur(text, alici));
                if (sonuc.Code != "OK")
                    return sonuc;
                referanslar.Add(sonuc.ID);
            }
            // When every message succeeds, ID joins the references, e.g. "11,12". An empty list
            // gives OK with ID "".
            return new SmsResult { Code = "OK", ID = string.Join(",", referanslar) };
        }

        public static SmsResult MusteriBakiyeSmsGonder(Vw_Cariler cari)
        {
            return SmsGonder(new List<Vw_Cariler> { cari }, "Sayın {CariAdi}, {Tarih} tarihi itibarıyla bakiyeniz {Bakiye} TL'dir.");
        }

        private static string SablonDoldur(string text, Vw_Cariler cari)
        {
            // Bakiye falls back to 0 and prints with two decimals, e.g. 1234.5 as "1.234,50" under
            // tr-TR. Tarih is today's short date.
            return text.Replace("{CariAdi}", cari.Definition_).Replace("{CariKodu}", cari.Code)
                .Replace("{Bakiye}", (cari.Bakiyesi ?? 0).ToString("N2")).Replace("{Tarih}", DateTime.Now.ToShortDateString());
        }

        private static SmsResult Gonder(MX_Parameters parametre, string numara, string mesaj)
        {
            try
            {
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    var cevap = Encoding.UTF8.GetString(client.UploadValues(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings["Sms32Adres"].Value, new NameValueCollection
                    {
                        { "kullanici", parametre.SmsKullaniciAdi },
                        { "sifre", parametre.SmsSifre },
                        { "gonderen", parametre.SmsGorunenAd },
                        { "numara", numara },
                        { "mesaj", mesaj }
                    })).Split('|');
                    // An answer of "OK|123" gives Code "OK" and ID "123"; an answer without '|'
                    // leaves ID empty.
                    return new SmsResult { Code = cevap[0], ID = cevap.Length > 1 ? cevap[1] : "" };
                }
            }
            catch (Exception ex)
            {
                return new SmsResult { Code = "HATA", ID = ex.Message };
            }
        }
    }
}
