/*
 * Draws a sales chart in one of four layouts, fixed by the screen value passed to the constructor:
 * per hour of a picked day, per day of a picked month of the current year, per month of a picked
 * year, or per year across every year that has invoices. The constructor picks the visible filter
 * control, series, legend entries and title. The Loaded handler wires the hotkeys, fills the month
 * and year combos and draws the first chart, and the list button redraws it. GrafikOlustur queries
 * invoices through FaturalarView, sums NetToplam per time bucket in memory and adds one point per
 * bucket, keeping a readable total in each point's Tag. The crosshair handler shows that Tag in
 * place of the default label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Data;
using System.Data.Entity;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using VelteRel.BLL.View;
using DevExpress.Xpf.Editors.Helpers;
using MahApps.Metro.Controls;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Grafik;
using DevExpress.Xpf.Charts;
using System.Windows.Media.Effects;
using System.Windows.Interop;

namespace VelteRel.Wpf.Grafik
{
    /// <summary>
    /// GrafikCekSenetRaporlamaPage.xaml etkileşim mantığı
    /// </summary>
    public partial class GrafikCekSenetRaporlamaPage : UserControl
    {
        #region [ Variables ]

        /// <summary>
        /// Selects the layout for both the constructor setup and every GrafikOlustur run. It is set
        /// only in the constructor, so one page instance always keeps the same layout.
        /// </summary>
        private GrafikEkranlari GrafikEkrani = GrafikEkranlari.SaatlereGoreSatisAnalizi;

        #endregion

        /// <summary>
        /// Every layout starts fully hidden, and the matching branch then shows only what it needs.
        /// An enum value with none of the four branches leaves no filter, legend entry or title,
        /// and GrafikOlustur then adds no points.
        /// </summary>
        public GrafikCekSenetRaporlamaPage(GrafikEkranlari _grafikekrani)
        {
            InitializeComponent();

            GrafikEkrani = _grafikekrani;

            // Starts the hourly screen's day picker on today, so the first draw from the Loaded
            // handler has a date to read.
            date_tarih.EditValue = DateTime.Now;

            // Hides all three filter controls. The branch below shows the one control that its
            // GrafikOlustur branch reads.
            item_tarih.Visibility = Visibility.Collapsed;
            item_ay.Visibility = Visibility.Collapsed;
            item_yil.Visibility = Visibility.Collapsed;

            // Hides every series from the legend. The branches turn on only the series they fill,
            // so unused series stay out of the legend.
            seri1.ShowInLegend = false;
            seri2.ShowInLegend = false;
            seri3.ShowInLegend = false;
            seri4.ShowInLegend = false;

            // The hourly and daily layouts draw one sales series (seri1) with text arguments.
            if (GrafikEkrani == GrafikEkranlari.SaatlereGoreSatisAnalizi)
            {
                item_tarih.Visibility = Visibility.Visible;

                seri1.ArgumentScaleType = DevExpress.Xpf.Charts.ScaleType.Qualitative;
                seri1.ValueScaleType = DevExpress.Xpf.Charts.ScaleType.Numerical;
                seri1.DisplayName = "Satış";
                chart.Titles.Add(
                        new Title()
                        {
                            Content = "SAATLERE GÖRE ANALİZ",
                            HorizontalAlignment = HorizontalAlignment.Center
                        }
                );
                // Shows each bar value with two decimals and a lira sign.
                seri1.Label.TextPattern = "{V:0.00 ₺}";

                seri1.ShowInLegend = true;
            }
            else if (GrafikEkrani == GrafikEkranlari.GunlereGoreSatisAnalizi)
            {
                item_ay.Visibility = Visibility.Visible;

                seri1.ArgumentScaleType = DevExpress.Xpf.Charts.ScaleType.Qualitative;
                seri1.ValueScaleType = DevExpress.Xpf.Charts.ScaleType.Numerical;
                seri1.DisplayName = "Satış";
                chart.Titles.Add(
                        new Title()
                        {
                            Content = "GÜNLERE GÖRE ANALİZ",
                            HorizontalAlignment = HorizontalAlignment.Center
                        }
                );
                seri1.Label.TextPattern = "{V:0.00 ₺}";

                seri1.ShowInLegend = true;
            }
            else if (GrafikEkrani == GrafikEkranlari.AylaraGoreSatisAnalizi)
            {
                // The monthly and yearly layouts draw sales on seri3 and purchases on seri4 side
                // by side, with both series in the legend.
                item_yil.Visibility = Visibility.Visible;

                seri3.Label.TextPattern = "{V:0.00 ₺}";
                seri4.Label.TextPattern = "{V:0.00 ₺}";
                seri3.DisplayName = "Satiş";
                seri4.DisplayName = "Alış";
                seri3.ShowInLegend = true;
                seri4.ShowInLegend = true;

                chart.Titles.Add(
                        new Title()
                        {
                            Content = "AYLARA GÖRE ANALİZ",
                            HorizontalAlignment = HorizontalAlignment.Center
                        }
                );
            }
            else if (GrafikEkrani == GrafikEkranlari.YillaraGoreSatisAnalizi)
            {
                // No filter control is shown here, because the yearly branch of GrafikOlustur
                // finds its years from the data itself.
                seri3.Label.TextPattern = "{V:0.00 ₺}";
                seri4.Label.TextPattern = "{V:0.00 ₺}";
                seri3.DisplayName = "Satiş";
                seri4.DisplayName = "Alış";
                seri3.ShowInLegend = true;
                seri4.ShowInLegend = true;

                chart.Titles.Add(
                        new Title()
                        {
                            Content = "YILLARA GÖRE ANALİZ",
                            HorizontalAlignment = HorizontalAlignment.Center
                        }
                );
            }


            btn_kapat.Focus();
            // Loading work is deferred to Loaded because the combos must be filled before
            // GrafikOlustur reads their selection.
            this.Loaded += RaporlamaPage_Loaded;

        }

        /// <summary>
        /// Rebuilds every bar of the current screen from the invoices. Sales are retail receipts and
        /// sales invoices. Purchases (Alis) appear only on the Bu_Yil and Tum_Zamanlar screens.
        /// </summary>
        private void GrafikOlustur()
        {
            // The loading panel is closed again at the end of the method, once every branch has
            // finished adding points.
            Genel.LoadingPanelOpen();
            // Clears the old points so that pressing the list button again replaces the bars
            // instead of adding a second set.
            seri1.Points.Clear();
            seri2.Points.Clear();
            seri3.Points.Clear();
            seri4.Points.Clear();

            if (GrafikEkrani == GrafikEkranlari.SaatlereGoreSatisAnalizi)
            {
                // Start and end come from the same picker value, so the query covers one calendar
                // day.
                DateTime tarih_baslangic = ObjectToDateTimeConverter.TryConvertToDateTime(date_tarih.EditValue).ToSadeceTarih();
                DateTime tarih_bitis = ObjectToDateTimeConverter.TryConvertToDateTime(date_tarih.EditValue).ToSadeceTarih();
                // Retail receipts and sales invoices are fetched once for the day. The hourly
                // buckets below are then cut from this in-memory list.
                List<Fatura> alinantahsilatlar = new FaturalarView().TumListe(a =>

                    DbFunctions.TruncateTime(a.SatisTarihi.Value) >= tarih_baslangic && DbFunctions.TruncateTime(a.SatisTarihi.Value) <= tarih_bitis && (a.BelgeTuru == (int)FaturaBelgeTurleri.PerakendeSatisFisi || a.BelgeTuru == (int)FaturaBelgeTurleri.SatisFaturasi)
                );
                // Steps one hour from the start of the day while the time is still at or before
                // 23:59:59, which gives 24 points (00:00 through 23:00).
                for (DateTime dt = tarih_baslangic; dt <= new DateTime(tarih_baslangic.Year, tarih_baslangic.Month, tarih_baslangic.Day, 23, 59, 59); dt = dt.AddHours(1))
                {
                    DateTime tarih_start = dt;
                    // Each bucket is inclusive at both ends. The 14:00 bucket, for example, covers
                    // 14:00:00 through 14:59:59.
                    var tarih_stop = dt.AddMinutes(59).AddSeconds(59);

                    // Only time of day is compared here, because the list already holds a single
                    // day. Sum skips null NetToplam values and returns 0 for an hour with no
                    // sales.
                    decimal? toplam_satis = alinantahsilatlar.ToList()
                        .Where(e => e.SatisTarihi.Value.TimeOfDay >= tarih_start.TimeOfDay && e.SatisTarihi.Value.TimeOfDay <= tarih_stop.TimeOfDay).Sum(a => a.NetToplam);
                    // The argument is the bucket's start time. The Tag holds the range and total
                    // that the crosshair handler displays.
                    seri1.Points.Add(new SeriesPoint
                    {
                        Argument = dt.ToShortTimeString(),
                        Value = Convert.ToDouble(toplam_satis),
                        Tag = tarih_start.ToShortTimeString() + "-" + tarih_stop.ToShortTimeString() + "=" + toplam_satis.ToPara()
                    });
                }
            }
            else if (GrafikEkrani == GrafikEkranlari.GunlereGoreSatisAnalizi)
            {
                // The month comes from the combo and the year is always the current one. The combo
                // must have a selection, which AylarOlustur sets in the Loaded handler.
                int secilen_ay = (ComboAylar.SelectedItem as Aylar).Id;
                DateTime tarih_baslangic = new DateTime(DateTime.Now.Year, secilen_ay, 1, 0, 0, 0).AyinIlkGunu();
                DateTime tarih_bitis = new DateTime(DateTime.Now.Year, secilen_ay, 1, 23, 59, 59).AyinSonGunu();
                List<Fatura> alinantahsilatlar = new FaturalarView().TumListe(a =>

                    DbFunctions.TruncateTime(a.SatisTarihi.Value) >= tarih_baslangic && DbFunctions.TruncateTime(a.SatisTarihi.Value) <= tarih_bitis && (a.BelgeTuru == (int)FaturaBelgeTurleri.PerakendeSatisFisi || a.BelgeTuru == (int)FaturaBelgeTurleri.SatisFaturasi)
                );
                // Steps one day at a time from the first day to the last day of the month, giving
                // one point per calendar day (28 to 31 points).
                for (DateTime dt = tarih_baslangic; dt <= tarih_bitis; dt = dt.AddDays(1))
                {
                    DateTime tarih_start = dt;
                    // Each day's bucket runs from midnight to 23:59:59 of that day.
                    var tarih_stop = dt.AddHours(23).AddMinutes(59).AddSeconds(59);

                    // Compares full timestamps against the day's bounds. A day with no sales sums
                    // to 0, so it still gets a zero bar.
                    decimal? toplam_satis = alinantahsilatlar.ToList()
                        .Where(e => e.SatisTarihi.Value >= tarih_start && e.SatisTarihi.Value <= tarih_stop).Sum(a => a.NetToplam);

                    seri1.Points.Add(new SeriesPoint
                    {
                        Argument = dt.ToShortDateString(),
                        Value = Convert.ToDouble(toplam_satis),
                        Tag = tarih_start.ToShortDateString() + "=" + toplam_satis.ToPara()
                    });
                }
            }
            else if (GrafikEkrani == GrafikEkranlari.AylaraGoreSatisAnalizi)
            {
                // The year comes from the year combo, which YillarOlustur fills with four years
                // around the current one.
                int secilen_yil = (ComboYillar.SelectedItem as Yillar).Id;
                DateTime tarih_baslangic = new DateTime(secilen_yil, 1, 1, 0, 0, 0).AyinIlkGunu();
                DateTime tarih_bitis = new DateTime(secilen_yil, 12, 1).AyinSonGunu().Add(new TimeSpan(23, 59, 59));
                List<Fatura> alinantahsilatlar = new FaturalarView().TumListe(a =>

                    DbFunctions.TruncateTime(a.SatisTarihi.Value) >= tarih_baslangic && DbFunctions.TruncateTime(a.SatisTarihi.Value) <= tarih_bitis && (a.BelgeTuru == (int)FaturaBelgeTurleri.PerakendeSatisFisi || a.BelgeTuru == (int)FaturaBelgeTurleri.SatisFaturasi)
                    ||
                    a.BelgeTuru == (int)FaturaBelgeTurleri.MalAlimFaturasi
                );
                // Steps one month at a time from the year's start, giving twelve points per
                // series, one for each month.
                for (DateTime dt = tarih_baslangic; dt <= tarih_bitis; dt = dt.AddMonths(1))
                {
                    DateTime tarih_start = dt;
                    // Each month bucket ends at 23:59:59 on that month's last day, so the bucket
                    // covers the whole month.
                    var tarih_stop = dt.AyinSonGunu().Add(new TimeSpan(23, 59, 59));

                    // Sales and purchases share the fetched list and are told apart only by
                    // BelgeTuru, which makes the two sums separate.
                    decimal? toplam_satis = alinantahsilatlar.ToList()
                        .Where(e => e.SatisTarihi.Value >= tarih_start && e.SatisTarihi.Value <= tarih_stop && (e.BelgeTuru == (int)FaturaBelgeTurleri.PerakendeSatisFisi || e.BelgeTuru == (int)FaturaBelgeTurleri.SatisFaturasi) ).Sum(a => a.NetToplam);

                    decimal? toplam_alis = alinantahsilatlar.ToList()
                        .Where(e => e.SatisTarihi.Value >= tarih_start && e.SatisTarihi.Value <= tarih_stop && e.BelgeTuru == (int)FaturaBelgeTurleri.MalAlimFaturasi).Sum(a => a.NetToplam);

                    // Builds an argument such as "Mart" followed by the year. Calling AylarOlustur
                    // here also resets ComboAylar's items and its selection to the current month
                    // on every loop pass.
                    string datetimestring = AylarOlustur().FirstOrDefault(a => a.Id == tarih_start.Month)?.Ay + " " + tarih_start.Year.ToString();
                    // Both series use the same argument text, so each month's sales and purchase
                    // bars line up on one axis position.
                    seri3.Points.Add(new SeriesPoint
                    {
                        Argument = datetimestring,
                        Value = (double)toplam_satis.Value,
                        Tag = "Satış=" + toplam_satis.ToPara()
                    });
                    seri4.Points.Add(new SeriesPoint
                    {
                        Argument = datetimestring,
                        Value = Convert.ToDouble(toplam_alis),
                        Tag = "Alış=" + toplam_alis.ToPara()
                    });
                }
            }
            else if (GrafikEkrani == GrafikEkranlari.YillaraGoreSatisAnalizi)
            {

                // Collects the distinct years that have dated sales or purchases. Each
                // year then gets its own query and one pair of bars.
                List<int> yillar = new FaturalarView().TumListe(a => (a.BelgeTuru == (int)FaturaBelgeTurleri.PerakendeSatisFisi || a.BelgeTuru == (int)FaturaBelgeTurleri.SatisFaturasi)
                    ||
                    a.BelgeTuru == (int)FaturaBelgeTurleri.MalAlimFaturasi)
                    .Where(a=>a.SatisTarihi.HasValue)
                    .Select(a => a.SatisTarihi.Value.Year).Distinct().ToList();

                // Each year gets its own invoice query. The chart therefore has one sales and one
                // purchase bar per year, in the order Distinct returned the years.
                foreach (var item in yillar)
                {
                    DateTime tarih_baslangic = new DateTime(item, 1, 1, 0, 0, 0).AyinIlkGunu();
                    DateTime tarih_bitis = new DateTime(item, 12, 1).AyinSonGunu().Add(new TimeSpan(23, 59, 59));
                    // The bounds cover the whole year, from January 1 at midnight to December 31
                    // at 23:59:59.
                    List<Fatura> alinantahsilatlar = new FaturalarView().TumListe(a =>

                        DbFunctions.TruncateTime(a.SatisTarihi.Value) >= tarih_baslangic && DbFunctions.TruncateTime(a.SatisTarihi.Value) <= tarih_bitis && (a.BelgeTuru == (int)FaturaBelgeTurleri.PerakendeSatisFisi || a.BelgeTuru == (int)FaturaBelgeTurleri.SatisFaturasi)
                        ||
                        a.BelgeTuru == (int)FaturaBelgeTurleri.MalAlimFaturasi
                    );
                    // As in the monthly layout, sales and purchases are split by BelgeTuru and
                    // summed. A year with no purchases gives a zero purchase bar.
                    decimal? toplam_satis = alinantahsilatlar.ToList()
                        .Where(e => e.SatisTarihi.Value >= tarih_baslangic && e.SatisTarihi.Value <= tarih_bitis && (e.BelgeTuru == (int)FaturaBelgeTurleri.PerakendeSatisFisi || e.BelgeTuru == (int)FaturaBelgeTurleri.SatisFaturasi) ).Sum(a => a.NetToplam);

                    decimal? toplam_alis = alinantahsilatlar.ToList()
                        .Where(e => e.SatisTarihi.Value >= tarih_baslangic && e.SatisTarihi.Value <= tarih_bitis && e.BelgeTuru == (int)FaturaBelgeTurleri.MalAlimFaturasi).Sum(a => a.NetToplam);

                    // The plain year number is the argument that both series share.
                    string yil = tarih_baslangic.Year.ToString();
                    seri3.Points.Add(new SeriesPoint
                    {
                        Argument = yil,
                        Value = (double)toplam_satis.Value,
                        Tag = "Satış=" + toplam_satis.ToPara()
                    });
                    seri4.Points.Add(new SeriesPoint
                    {
                        Argument = yil,
                        Value = Convert.ToDouble(toplam_alis),
                        Tag = "Alış=" + toplam_alis.ToPara()
                    });
                }
            }
            // Hides the loading panel that was opened at the start, once all points are in place.
            Genel.LoadingPanelClose();
        }

        /// <summary>
        /// Runs once the control is loaded. The combos are filled before GrafikOlustur because the
        /// daily and monthly branches read their SelectedItem.
        /// </summary>
        private void RaporlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            var hotkeypress = new Classes.HotKeyPress();
            this.CommandBindings.AddRange(hotkeypress.HotKeyPressList());
            // ESC and F3 both run the close handler, which closes the active tab.
            hotkeypress.ESC_Press += btn_kapat_my_Click;
            hotkeypress.F3_Press += btn_kapat_my_Click;

            AylarOlustur();
            YillarOlustur();
            GrafikOlustur();
        }

        /// <summary>
        /// Fills the year combo with four entries, from two years before the current year up to the
        /// year after it, and preselects the current year.
        /// </summary>
        private void YillarOlustur()
        {
            List<Yillar> yillar = new List<Yillar>();
            // The upper bound is exclusive, so the list ends at the current year plus one.
            for (int i = DateTime.Now.Year - 2; i < DateTime.Now.Year + 2; i++)
            {
                yillar.Add(new Yillar { Id = i, Yil = i.ToString() });
            }
            ComboYillar.ItemsSource = yillar;
            ComboYillar.SelectedItem = yillar.Find(a => a.Id == DateTime.Now.Year);
        }

        /// <summary>
        /// Rebuilds the twelve Turkish month names with Ids 1 to 12, binds them to ComboAylar and
        /// returns the list. GrafikOlustur also calls it to look up month names, and each call
        /// resets the combo.
        /// </summary>
        private List<Aylar> AylarOlustur()
        {
            List<Aylar> aylar = new List<Aylar>();
            aylar.Add(new Aylar { Ay = "Ocak", Id = 1 });
            aylar.Add(new Aylar { Ay = "Şubat", Id = 2 });
            aylar.Add(new Aylar { Ay = "Mart", Id = 3 });
            aylar.Add(new Aylar { Ay = "Nisan", Id = 4 });
            aylar.Add(new Aylar { Ay = "Mayıs", Id = 5 });
            aylar.Add(new Aylar { Ay = "Haziran", Id = 6 });
            aylar.Add(new Aylar { Ay = "Temmuz", Id = 7 });
            aylar.Add(new Aylar { Ay = "Ağustos", Id = 8 });
            aylar.Add(new Aylar { Ay = "Eylül", Id = 9 });
            aylar.Add(new Aylar { Ay = "Ekim", Id = 10 });
            aylar.Add(new Aylar { Ay = "Kasım", Id = 11 });
            aylar.Add(new Aylar { Ay = "Aralık", Id = 12 });
            ComboAylar.ItemsSource = aylar;
            // Preselects the current month. This selection is overwritten whenever the method runs
            // again.
            ComboAylar.SelectedItem = aylar.Find(a => a.Id == DateTime.Now.Month);
            return aylar;
        }

        /// <summary>
        /// Redraws the chart using the current filter values.
        /// </summary>
        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            GrafikOlustur();
        }

        /// <summary>
        /// Closes the tab that holds this page, through the shared Genel helper.
        /// </summary>
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            Genel.AktifTabKapat();
        }

        #region [ Yardımcı Metodlar ]
        /// <summary>
        /// The Id is the month number that GrafikOlustur uses to build dates. Ay is the name shown
        /// in the combo and in the monthly chart arguments.
        /// </summary>
        private class Aylar
        {
            public int Id { get; set; }
            public string Ay { get; set; }
        }
        private class Yillar
        {
            public int Id { get; set; }
            public string Yil { get; set; }
        }
        #endregion

        private void chart_MouseMove(object sender, MouseEventArgs e)
        {
            
        }

        private void chart_MouseLeave(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// Replaces each crosshair label with the Tag text that GrafikOlustur stored on the point,
        /// such as a time range and total.
        /// </summary>
        private void chart_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            if (e != null)
            {
                foreach (CrosshairElement ele in e.CrosshairElements)
                {
                    // If a point or its Tag is null, the exception is swallowed and that element
                    // keeps its default label.
                    try
                    {
                        SeriesPoint point = ele.SeriesPoint;
                        string str = point.Tag.ToString();
                        ele.LabelElement.Text = str;
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }
    }
}
