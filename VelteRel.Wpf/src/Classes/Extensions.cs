using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System;
using System.Collections;
using System.Globalization;

namespace VelteRel.Wpf
{
    public static class Extensions
    {
        /// <summary>
        /// True when the value has content: not null and not empty or blank as text.
        /// </summary>
        public static bool NullorEmtyCheck(this object deger)
        {
            return deger != null && !string.IsNullOrWhiteSpace(deger.ToString());
        }

        /// <summary>
        /// For a date box the check is on its value.
        /// </summary>
        public static bool NullorEmtyCheck(this DateEdit tarih)
        {
            return tarih.EditValue.NullorEmtyCheck();
        }

        /// <summary>
        /// The amount as money text in the current culture with two decimals, e.g. 1.234,50 under tr-TR.
        /// </summary>
        public static string ToPara(this decimal deger)
        {
            return deger.ToString("N2");
        }

        public static string ToPara(this decimal? deger)
        {
            return deger.GetValueOrDefault().ToString("N2");
        }

        /// <summary>
        /// A text that reads as an amount is formatted again; any other text comes back as it was.
        /// </summary>
        public static string ToPara(this string deger)
        {
            decimal sonuc;
            return decimal.TryParse(deger, out sonuc) ? sonuc.ToPara() : deger;
        }

        /// <summary>
        /// Typed money text in the current culture's form: the last '.' or ',' is the decimal
        /// separator, the other separators are dropped ("1.234,5" and "1234.5" both give 1234,5).
        /// </summary>
        public static string ParaBasamak(this string deger)
        {
            if (deger == null) return null;
            int ayirac = Math.Max(deger.LastIndexOf('.'), deger.LastIndexOf(','));
            if (ayirac < 0) return deger;
            string tam = deger.Substring(0, ayirac).Replace(".", "").Replace(",", "");
            return tam + CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator + deger.Substring(ayirac + 1);
        }

        public static DateTime ToSadeceTarih(this DateTime tarih)
        {
            return tarih.Date;
        }

        public static DateTime AyinIlkGunu(this DateTime tarih)
        {
            return new DateTime(tarih.Year, tarih.Month, 1);
        }

        /// <summary>
        /// Midnight of the month's last day.
        /// </summary>
        public static DateTime AyinSonGunu(this DateTime tarih)
        {
            return tarih.AyinIlkGunu().AddMonths(1).AddDays(-1);
        }

        /// <summary>
        /// Null when the value has no content.
        /// </summary>
        public static DateTime? ToDateTimeNull(this object deger)
        {
            return deger.NullorEmtyCheck() ? Convert.ToDateTime(deger) : (DateTime?)null;
        }

        public static DateTime? ToDatetime(this object deger)
        {
            return deger.ToDateTimeNull();
        }

        public static DateTime ToDateTime(this object deger)
        {
            return Convert.ToDateTime(deger);
        }

        public static int ToInt32(this object deger)
        {
            return Convert.ToInt32(deger);
        }

        public static void SetProperty<T>(this T nesne, string ozellik, object deger)
        {
            nesne.GetType().GetProperty(ozellik).SetValue(nesne, deger, null);
        }

        /// <summary>
        /// Removes the selected row from the grid's list and refreshes the grid.
        /// </summary>
        public static void SeciliRowSil(this GridControl grid)
        {
            var liste = grid.ItemsSource as IList;
            if (liste != null && grid.SelectedItem != null)
            {
                liste.Remove(grid.SelectedItem);
                grid.RefreshData();
            }
        }
    }
}
