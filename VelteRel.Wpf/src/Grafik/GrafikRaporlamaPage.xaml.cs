/*
 * Builds a sales chart page for one of four analysis modes: by hour of a chosen day, by day of a
 * chosen month, by month of a chosen year, or per year. The mode is passed to the constructor and
 * stored in GrafikEkrani. The constructor shows only the matching filter editor and sets up the
 * chart title and series. On Loaded, the month and year combos are filled before GrafikOlustur
 * runs, because it reads their selections. GrafikOlustur loads invoices through FaturalarView,
 * sums NetToplam per time bucket and adds one SeriesPoint per bucket. Each point carries a Tag
 * string that chart_CustomDrawCrosshair shows as the crosshair label.
 */
using DevExpress.Xpf.Charts;
using DevExpress.Xpf.Editors.Helpers;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace VelteRel.Wpf.Grafik
{
    /// <summary>
    /// Interaction logic for GrafikRaporlamaPage.xaml
    /// </summary>
    public partial class GrafikRaporlamaPage : UserControl
    {
        /// <summary>
        /// Chosen once in the constructor; every later branch in the constructor and in
        /// GrafikOlustur switches on it.
        /// </summary>
        DAL.Enums.GrafikEkranlari GrafikEkrani;

        public GrafikRaporlamaPage(DAL.Enums.GrafikEkranlari _grafikekrani)
        {
            InitializeComponent();
            GrafikEkrani = _grafikekrani;
            date_tarih.EditValue = DateTime.Now;
            // All three filter items and all four legends start hidden, so each mode below only
            // turns on what it uses; a mode that matches no branch shows no filter and no legend.
            item_tarih.Visibility = Visibility.Collapsed;
            item_ay.Visibility = Visibility.Collapsed;
            item_yil.Visibility = Visibility.Collapsed;
            seri1.ShowInLegend = false;
            seri2.ShowInLegend = false;
            seri3.ShowInLegend = false;
            seri4.ShowInLegend = false;

            if (GrafikEkrani == DAL.Enums.GrafikEkranlari.SaatlereGoreSatisAnalizi)
            {
                item_tarih.Visibility = Visibility.Visible;
                seri1.ArgumentScaleType=ScaleType.Qualitative;
                seri1.ValueScaleType = ScaleType.Numerical;
                seri1.DisplayName = "Satış";
                chart.Titles.Add(new DevExpress.Xpf.Charts.Title
                {
                    Content = "SAATLERE GÖRE ANALİZ",
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center
                });
                // Formats the bar value with two decimals and a lira sign, for example 1234.5
                // shows as "1234.50 ₺".
                seri1.Label.TextPattern = "{V:0.00 ₺}";
                seri1.ShowInLegend = true;
            }
            else if (GrafikEkrani == DAL.Enums.GrafikEkranlari.GunlereGoreSatisAnalizi)
            {
                item_ay.Visibility = Visibility.Visible;
                seri1.ArgumentScaleType = ScaleType.Qualitative;
                seri1.ValueScaleType = ScaleType.Numerical;
                seri1.DisplayName = "Satış";
                chart.Titles.Add(new DevExpress.Xpf.Charts.Title
                {
                    Content = "GÜNLERE GÖRE ANALİZ",
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center
                });
                seri1.Label.TextPattern = "{V:0.00 ₺}";
                seri1.ShowInLegend = true;
            }
            else if (GrafikEkrani == DAL.Enums.GrafikEkranlari.AylaraGoreSatisAnalizi)
            {
                // Monthly and yearly modes draw two series side by side: seri3 for sales and seri4
                // for purchases. The hourly and daily modes use only seri1.
                item_yil.Visibility = Visibility.Visible;
                seri3.Label.TextPattern = "{V:0.00 ₺}";
                seri4.Label.TextPattern = "{V:0.00 ₺}";
                seri3.DisplayName = "Satiş";
                seri4.DisplayName = "Alış";
                seri3.ShowInLegend = true;
                seri4.ShowInLegend = true;
                chart.Titles.Add(new DevExpress.Xpf.Charts.Title
                {
                    Content = "AYLARA GÖRE ANALİZ",
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center
                });
            }
            else if (GrafikEkrani == DAL.Enums.GrafikEkranlari.YillaraGoreSatisAnalizi)
            {
                seri3.Label.TextPattern = "{V:0.00 ₺}";
                seri4.Label.TextPattern = "{V:0.00 ₺}";
                seri3.DisplayName = "Satiş";
                seri4.DisplayName = "Alış";
                seri3.ShowInLegend = true;
                seri4.ShowInLegend = true;
                chart.Titles.Add(new DevExpress.Xpf.Charts.Title
                {
                    Content = "YILLARA GÖRE ANALİZ",
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center
                });
            }
            btn_kapat.Focus();
            // Hooked here rather than run directly, because the combos are filled and the first
            // chart is drawn in the Loaded handler.
            Loaded += RaporlamaPage_Loaded;
        }

        /// <summary>
        /// Rebuilds the chart for the current mode and filter values. It is called on load and
        /// again by the list button.
        /// </summary>
        private void GrafikOlustur()
        {
            DateTime? tarih_basla=date_tarih.EditValue.ToDateTimeNull()?.ToSadeceTarih();
            Genel.LoadingPanelOpen();
            // Clearing all series first keeps a second Listele click from appending points to the
            // previous ones.
            seri1.Points.Clear(); seri2.Points.Clear(); seri3.Points.Clear(); seri4.Points.Clear();
            if (GrafikEkrani == DAL.Enums.GrafikEkranlari.SaatlereGoreSatisAnalizi)
            {
                // Start and end are the same date, so the query returns invoices of that single
                // day whose BelgeTuru is 1 or 2.
                DateTime tarih_baslangic = date_tarih.EditValue.ToDateTime().ToSadeceTarih();
                DateTime tarih_bitis = date_tarih.EditValue.ToDateTime().ToSadeceTarih();

                List<DAL.View.Fatura> l = new BLL.View.FaturalarView().TumListe(a => System.Data.Entity.DbFunctions.TruncateTime(a.SatisTarihi.Value) >= tarih_baslangic && System.Data.Entity.DbFunctions.TruncateTime(a.SatisTarihi.Value) <= tarih_bitis && (a.BelgeTuru == 1 || a.BelgeTuru == 2));

                // Steps one hour at a time from 00:00 while the start is not past 23:59:59. That
                // gives 24 points, 00:00 through 23:00.
                for (DateTime tarih_start = tarih_baslangic; tarih_start <= new DateTime(tarih_baslangic.Year, tarih_baslangic.Month, tarih_baslangic.Day, 23, 59, 59); tarih_start = tarih_start.AddHours(1))
                {
                    // Each bucket closes at :59:59 of its hour; for example, a start of 13:00
                    // gives the range 13:00:00 to 13:59:59.
                    DateTime tarih_stop = tarih_start.AddMinutes(59).AddSeconds(59);

                    // Matches on TimeOfDay only, which works because the list already holds one
                    // day. Sum over decimal? never yields null and returns 0 for an empty hour, so
                    // the hour still gets a point.
                    decimal? p = (from a in l.Where(e => e.SatisTarihi.Value.TimeOfDay >= tarih_start.TimeOfDay && e.SatisTarihi.Value.TimeOfDay <= tarih_stop.TimeOfDay).ToList()
                                  select a.NetToplam).Sum();

                    seri1.Points.Add(new SeriesPoint
                    {
                        Argument = tarih_start.ToShortTimeString(),
                        Value = Convert.ToDouble(p),
                        Tag = tarih_start.ToShortTimeString() + "-" + tarih_stop.ToShortTimeString() + "=" + p.ToPara()
                    });

                }
            }
            else if (GrafikEkrani == DAL.Enums.GrafikEkranlari.GunlereGoreSatisAnalizi)
            {
                // The month comes from ComboAylar, but the year is always the current one.
                int ay = (ComboAylar.SelectedItem as Aylar).Id;
                DateTime tarih_baslangic = Extensions.AyinIlkGunu(new DateTime(DateTime.Now.Year, ay, 1, 0, 0, 0));
                DateTime tarih_bitis = Extensions.AyinSonGunu(new DateTime(DateTime.Now.Year, ay, 1, 23, 59, 59));
                List<DAL.View.Fatura> l = new BLL.View.FaturalarView().TumListe(a => System.Data.Entity.DbFunctions.TruncateTime(a.SatisTarihi.Value) >= tarih_baslangic && System.Data.Entity.DbFunctions.TruncateTime(a.SatisTarihi.Value) <= tarih_bitis && (a.BelgeTuru == 1 || a.BelgeTuru == 2));
                // Adds one point per day, from the month's first day up to the value AyinSonGunu
                // returns for it.
                for (DateTime tarih_start = tarih_baslangic; tarih_start <= tarih_bitis; tarih_start = tarih_start.AddDays(1))
                {
                    // A day bucket runs from the day's start to 23:59:59 of the same day.
                    DateTime tarih_stop = tarih_start.AddHours(23).AddMinutes(59).AddSeconds(59);
                    decimal? p = (from a in l.Where(e => e.SatisTarihi.Value >= tarih_start && e.SatisTarihi.Value <= tarih_stop).ToList()
                                  select a.NetToplam).Sum();
                    seri1.Points.Add(new SeriesPoint
                    {
                        Argument = tarih_start.ToShortDateString(),
                        Value = Convert.ToDouble(p),
                        Tag = tarih_start.ToShortDateString() + "=" + p.ToPara()
                    });
                }
            }
            else if (GrafikEkrani == DAL.Enums.GrafikEkranlari.AylaraGoreSatisAnalizi)
            {
                // This mode reads the year from ComboYillar, which offers only four years around
                // the current one.
                int yil = (ComboYillar.SelectedItem as Yillar).Id;
                DateTime tarih_baslangic = Extensions.AyinIlkGunu(new DateTime(yil, 1, 1, 0, 0, 0));
                DateTime tarih_bitis = Extensions.AyinSonGunu(new DateTime(yil, 12, 1)).Add(new TimeSpan(23, 59, 59));

                List<DAL.View.Fatura> l = new BLL.View.FaturalarView().TumListe(a => System.Data.Entity.DbFunctions.TruncateTime(a.SatisTarihi.Value) >= tarih_baslangic && System.Data.Entity.DbFunctions.TruncateTime(a.SatisTarihi.Value) <= tarih_bitis && (a.BelgeTuru == 1 || a.BelgeTuru == 2) || a.BelgeTuru == 4);
                // AddMonths(1) from 1 January gives twelve iterations, one per month, each up to
                // its last day at 23:59:59.
                for (DateTime tarih_start = tarih_baslangic; tarih_start <= tarih_bitis; tarih_start = tarih_start.AddMonths(1))
                {
                    DateTime tarih_stop = Extensions.AyinSonGunu(tarih_start).Add(new TimeSpan(23, 59, 59));
                    // Documents of type 1 or 2 are summed as sales, and type 4 as purchases. Both
                    // filters use the same month window on the already loaded list.
                    decimal? p_satis1 = (from a in l.Where(e => e.SatisTarihi.Value >= tarih_start && e.SatisTarihi.Value <= tarih_stop && (e.BelgeTuru == 1 || e.BelgeTuru == 2)).ToList()
                                         select a.NetToplam).Sum();
                    decimal? p_com2 = (from a in l.Where(e => e.SatisTarihi.Value >= tarih_start && e.SatisTarihi.Value <= tarih_stop && e.BelgeTuru == 4).ToList()
                                       select a.NetToplam).Sum();
                    // AylarOlustur maps the month number to its Turkish name, giving an argument
                    // like "Mart" plus the year. Each call also rebinds ComboAylar and reselects
                    // the current month.
                    string tarih = AylarOlustur().FirstOrDefault(a => a.Id == tarih_start.Month)?.Ay + " " + tarih_start.Year.ToString();


                    seri3.Points.Add(new SeriesPoint
                    {
                        Argument = tarih,
                        Value = System.Convert.ToDouble(p_satis1.Value),
                        Tag = "Satış=" + p_satis1.ToPara()
                    });
                    seri4.Points.Add(new SeriesPoint
                    {
                        Argument = tarih,
                        Value = Convert.ToDouble(p_com2),
                        Tag = "Alış=" + p_com2.ToPara()
                    });
                }
            }
            else if (GrafikEkrani == DAL.Enums.GrafikEkranlari.YillaraGoreSatisAnalizi)
            {

                // Reads every sales and purchase invoice with a date, only to find the distinct
                // years. Years appear in the order Distinct meets them, with no sorting, so bars
                // follow that order.
                List<int> yillar = new BLL.View.FaturalarView().TumListe(a => a.BelgeTuru == 1 || a.BelgeTuru == 2 || a.BelgeTuru == 4).Where(a => a.SatisTarihi.HasValue).Select(a => a.SatisTarihi.Value.Year).Distinct().ToList();
                foreach (int yil in yillar)
                {

                    DateTime tarih_baslangic = Extensions.AyinIlkGunu(new DateTime(yil, 1, 1, 0, 0, 0));
                    DateTime tarih_bitis = Extensions.AyinSonGunu(new DateTime(yil, 12, 1)).Add(new TimeSpan(23, 59, 59));

                    // Loads each year's invoices with a separate query, then splits them into
                    // sales and purchases exactly as the monthly mode does, giving one sales bar
                    // and one purchase bar per year.
                    List<DAL.View.Fatura> l = new BLL.View.FaturalarView().TumListe(a => System.Data.Entity.DbFunctions.TruncateTime(a.SatisTarihi.Value) >= tarih_baslangic && System.Data.Entity.DbFunctions.TruncateTime(a.SatisTarihi.Value) <= tarih_bitis && (a.BelgeTuru == 1 || a.BelgeTuru == 2) || a.BelgeTuru == 4);

                    decimal? p_satis1 = (from a in l.Where(e => e.SatisTarihi.Value >= tarih_baslangic && e.SatisTarihi.Value <= tarih_bitis && (e.BelgeTuru == 1 || e.BelgeTuru == 2)).ToList()
                                         select a.NetToplam).Sum();
                    decimal? p_com2 = (from a in l.Where(e => e.SatisTarihi.Value >= tarih_baslangic && e.SatisTarihi.Value <= tarih_bitis && e.BelgeTuru == 4).ToList()
                                       select a.NetToplam).Sum();
                    string tarih = tarih_baslangic.Year.ToString();
                    seri3.Points.Add(new SeriesPoint
                    {
                        Argument = tarih,
                        Value = System.Convert.ToDouble(p_satis1.Value),
                        Tag = "Satış=" + p_satis1.ToPara()
                    });
                    seri4.Points.Add(new SeriesPoint
                    {
                        Argument = tarih,
                        Value = Convert.ToDouble(p_com2),
                        Tag = "Alış=" + p_com2.ToPara()
                    });
                }
            }
            // Closes the panel opened at the top of the method. An exception in between leaves it
            // open, since there is no finally.
            Genel.LoadingPanelClose();
        }

        /// <summary>
        /// Registers ESC and F3 to close the tab, then fills both combos. They must be filled
        /// before GrafikOlustur, whose daily and monthly branches read SelectedItem.Id and would
        /// fail on an empty selection.
        /// </summary>
        private void RaporlamaPage_Loaded(object sender, RoutedEventArgs e)
        {

            HotKeyPress hotkey = new HotKeyPress();
            CommandBindings.AddRange(hotkey.HotKeyPressList());
            hotkey.ESC_Press += btn_kapat_my_Click; hotkey.F3_Press += btn_kapat_my_Click;
            AylarOlustur();
            YillarOlustur();
            GrafikOlustur();
        }

        /// <summary>
        /// Offers the current year minus two through the current year plus one, which is four
        /// entries, and preselects the current year.
        /// </summary>
        private void YillarOlustur()
        {
            List<Yillar> yillar = new List<Yillar>();
            for (int i = DateTime.Now.Year - 2; i < DateTime.Now.Year + 2; i++)
            {
                yillar.Add(new Yillar { Id = i, Yil = i.ToString() });
            }

            ComboYillar.ItemsSource = yillar;
            ComboYillar.SelectedItem = yillar.Find(a => a.Id == DateTime.Now.Year);
        }

        /// <summary>
        /// Rebuilds the twelve month entries and binds them to ComboAylar on every call, resetting
        /// the selection to the current month. It also returns the list for name lookups.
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
            ComboAylar.SelectedItem = aylar.Find(a => a.Id == DateTime.Now.Month);
            return aylar;
        }

        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            GrafikOlustur();
        }

        /// <summary>
        /// Closes the active tab through Genel; the ESC and F3 hotkeys also call this handler.
        /// </summary>
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            Genel.AktifTabKapat();
        }

        

        private void chart_MouseMove(object sender, MouseEventArgs e)
        {
            
        }

        private void chart_MouseLeave(object sender, MouseEventArgs e)
        {
            
        }

        /// <summary>
        /// Replaces each crosshair label with the Tag of its point, such as "13:00-13:59=…" or
        /// "Satış=…". A point without a Tag throws inside the try and is skipped, so that label
        /// keeps its default text.
        /// </summary>
        private void chart_CustomDrawCrosshair(object sender, CustomDrawCrosshairEventArgs e)
        {
            if (e != null)
            {
                foreach (CrosshairElement ce in e.CrosshairElements)
                {
                    try
                    {
                        SeriesPoint point = ce.SeriesPoint;


                        string t = point.Tag.ToString();
                        ce.LabelElement.Text= t;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Combo item for a month: Id is the month number 1–12 and Ay is its displayed name.
        /// </summary>
        private class Aylar
        {
            public int Id { get; set; }
            public string Ay { get; set; }
        }

        /// <summary>
        /// Combo item for a year: Id is the numeric year used in queries and Yil is its displayed
        /// text.
        /// </summary>
        private class Yillar
        {
            public int Id { get; set; }
            public string Yil { get; set; }
        }
    }
}
