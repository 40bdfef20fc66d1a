/*
 * Fills a printer template by replacing every occurrence of each BarkodTanimlari property name
 * with that property's value, then sends the resulting text to the printer named by YaziciAdi.
 */
using VelteRel.DAL;
using System;
using System.Windows;

namespace VelteRel.Wpf.Classes
{
    public class BarkodYazdir
    {

        #region Urun Formatlı Barkod yazdır
        public static bool UrunFormatliBarkodYazdir(string YaziciAdi, MX_BarkodSablon Sablon, BarkodTanimlari tanimlar)
        {
            var sablon = Sablon.Sablon;
            foreach (var item in tanimlar.GetType().GetProperties())
            {
                string data = item.GetValue(tanimlar, null) as string;
                // Replace is ordinal and case-sensitive, and a null value removes the token, e.g.
                // an unset Price2 turns "Price2" in the template into nothing.
                sablon = sablon.Replace(item.Name, data);
            }
            RawPrinterHelper.SendStringToPrinter(YaziciAdi, sablon);
            return true;
        }
        #endregion

        /// <summary>
        /// Each property name doubles as the placeholder token searched for in the template.
        /// </summary>
        public class BarkodTanimlari
        {
            public string Name { get; set; }
            public string Code { get; set; }
            public string Price1 { get; set; }
            public string Price2 { get; set; }
            public string Price3 { get; set; }
            public string Price4 { get; set; }
            public string Barcode1 { get; set; }
            public string Barcode2 { get; set; }
            public string Kdv { get; set; }
            public string Amount { get; set; }
            public string FiyatSonDegisimTarihi { get; set; }
            public string Mensei { get; set; }
            public string AltBirim1 { get; set; }
            public string AltBirim2 { get; set; }
            public string AltBirim3 { get; set; }
            public string AnaBirimFiyat { get; set; }

        }
    }
}
