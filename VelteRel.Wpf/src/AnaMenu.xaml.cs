/*
 * Runs the main ribbon window. When it loads, it trims the ribbon to the package chosen by
 * Genel.UygulamaID, hands its tab control and ribbon to the shared Genel state, starts a clock
 * label and merges the report styles into the application resources. Each ribbon click handler
 * calls one helper, and most helpers take one of two shapes. Tab helpers build a DXTabItem with a
 * header and a page wrapped by ContentOlustur, then pass it to TabEkle, which keys tabs by a name
 * stripped from the header and reselects an existing tab rather than adding a second one. Popup
 * helpers dim this window to 0.9 opacity, show a JalmevexPopup modally and restore full opacity
 * when it returns; window_Closed ends the whole process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Security.Principal;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Microsoft.Win32;
using Newtonsoft.Json;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Pages;
using VelteRel.Wpf.Popup;
using DevExpress.Xpf.Core;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.Wpf.Rapor;
using VelteRel.Wpf.Grafik;
using Odyssey.Controls;
using VelteRel.BLL;
using System.Diagnostics;

namespace VelteRel.Wpf
{
    /// <summary>
    /// AnaMenu.xaml etkileşim mantığı
    /// </summary>
    public partial class AnaMenu : RibbonWindow
    {
        /// <summary>
        /// Main window of the app. It holds the ribbon and the document tab strip, and it hides
        /// ribbon items according to the licensed package. Every tab page is opened through
        /// TabEkle, and every modal tool goes through JalmevexPopup while this window is dimmed.
        /// </summary>
        public AnaMenu()
        {
            // InitializeComponent creates the XAML-named fields such as tabcontrol and the ribbon
            // buttons, so it must run before anything in this class touches them.
            InitializeComponent();
            // All remaining setup waits for Loaded, so the named controls and the shared Genel
            // state are only prepared once the window is actually shown.
            this.Loaded +=new RoutedEventHandler(AnaMenu2_Loaded);
        }

        /// <summary>
        /// Genel.TabControl and Genel.RibbonBar are assigned only here, so code that reads them,
        /// such as tabcontrol_TabHiding and btn_hakkimizda_Click, relies on this handler having run
        /// first. The package trimming comes before the hotkeys, the parameter check and the status
        /// labels, and the report styles are merged last.
        /// </summary>
        private void AnaMenu2_Loaded(object sender, RoutedEventArgs e)
        {
            
            // Only the values 1, 2 and 3 trim the ribbon. Each branch writes its own package label
            // and collapses its own list of items, and the lists differ, so a button hidden in one
            // package can stay visible in another. Any other value leaves the label and every item
            // as the XAML defines them, except btn_Stok_Fiyat_Analizi.
            if (Genel.UygulamaID == 1)
            {
                this.lbl_versiyonbilgi.Content = "miPOS Kullanıyorsunuz. Çok Daha Fazla Özellik İçin Üst Paketleri Tercih Edebilirsiniz.";
                this.btn_dogrudangirisi.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satinalma.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_siparisler.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_barkod_basimi.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_toplufiyatdegistir.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_excel_cari_aktar.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_excel_urun_aktar.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisdanismanitanimla.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisdanismanhareketi.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_kullanicitanimlama.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisperformananalizi.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisdanismani_performans_raporu.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_son_satis_analizi.Visibility = System.Windows.Visibility.Collapsed;
                this.rbn_loglama.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_sms_gonder.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_sms_sablon.Visibility = System.Windows.Visibility.Collapsed;
                this.rbnsiparis.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_cari_puan.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_toplurafetiketibas.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_puanhareket.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_barkod_sablon.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_kdvgrupbazinda_gunsonu.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (Genel.UygulamaID == 2)
            {
                this.lbl_versiyonbilgi.Content = "Temel Paket Kullanıyorsunuz. Çok Daha Fazla Özellik İçin Üst Paketleri Tercih Edebilirsiniz.";
                // Hidden, unlike the Collapsed used everywhere else, keeps the button's layout
                // space in its ribbon group, so the neighbouring buttons do not move into its
                // place.
                this.btn_dogrudangirisi.Visibility = System.Windows.Visibility.Hidden;
                // Package 2 alone collapses rbn_alis and rbn_satis, and it is also the only
                // package that removes btn_kasiyerbazli_gunsonu together with
                // btn_perakentesatisfaturalari, btn_hit_sil and btn_puankullan; it leaves
                // btn_puanhareket visible, which package 1 collapses.
                this.rbn_alis.Visibility = System.Windows.Visibility.Collapsed;
                this.rbn_satis.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satinalma.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_siparisler.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_barkod_basimi.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_toplufiyatdegistir.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_excel_cari_aktar.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_excel_urun_aktar.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisdanismanitanimla.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisdanismanhareketi.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_kdvgrupbazinda_gunsonu.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_kullanicitanimlama.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisperformananalizi.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisdanismani_performans_raporu.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_son_satis_analizi.Visibility = System.Windows.Visibility.Collapsed;
                this.rbn_loglama.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_sms_gonder.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_sms_sablon.Visibility = System.Windows.Visibility.Collapsed;
                this.rbnsiparis.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_cari_puan.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_toplurafetiketibas.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_barkod_sablon.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_kasiyerbazli_gunsonu.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_perakentesatisfaturalari.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_hit_sil.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_puankullan.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (Genel.UygulamaID == 3)
            {
                this.lbl_versiyonbilgi.Content = "Standart Paket Kullanıyorsunuz. Çok Daha Fazla Özellik İçin Üst Paketleri Tercih Edebilirsiniz.";
                // Package 3 collapses only the eleven items below, so the btn_sms_*, btn_excel_*,
                // btn_barkod_* and btn_kullanicitanimlama buttons that packages 1 and 2 remove
                // stay visible here.
                this.btn_toplufiyatdegistir.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisdanismanitanimla.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisdanismanhareketi.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisperformananalizi.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_satisdanismani_performans_raporu.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_son_satis_analizi.Visibility = System.Windows.Visibility.Collapsed;
                this.rbn_loglama.Visibility = System.Windows.Visibility.Collapsed;
                this.rbnsiparis.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_cari_puan.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_toplurafetiketibas.Visibility = System.Windows.Visibility.Collapsed;
                this.btn_kasiyerbazli_gunsonu.Visibility = System.Windows.Visibility.Collapsed;
            }
            else 
            {
                // Only this branch makes the button visible, so for packages 1 to 3 it keeps
                // whatever visibility the XAML gives it.
                this.btn_Stok_Fiyat_Analizi.Visibility = System.Windows.Visibility.Visible;
            }
            // Shared flag in Genel marking that the main window has loaded; it is set before the
            // remaining setup below, not at the end of this handler.
            Genel.AnaMenuAcildimi = true;

            // HotKeyPressList supplies CommandBindings that are added to this window, so the
            // shortcuts act while focus is anywhere inside it; the F2 event of the same
            // HotKeyPress instance is routed to Press_F2_Press.
            HotKeyPress hotKeyPress = new HotKeyPress();
            this.CommandBindings.AddRange(hotKeyPress.HotKeyPressList());
            hotKeyPress.F2_Press += Press_F2_Press;


            // Parameters are set up through Genel only when none are held yet, passing this
            // window; when they already exist this step is skipped.
            if (Genel.Parametreler == null)
            {
                Genel.ParametrelerSayfasi(this);
            }
            // These static fields let code outside this window reach its tab control and ribbon;
            // closing a tab goes through Genel.TabControl, so tabs opened before this line runs
            // could not be removed that way.
            Genel.TabControl = this.tabcontrol;
            Genel.RibbonBar = this.ribbonBar;
            // The null-conditional yields null when there is no active user, and string
            // concatenation turns null into nothing, so the label then reads just "KULLANICI:".
            this.lbl_Kullanici.Content = "KULLANICI:" + Genel.AktifKullanici()?.Name;
            // The year is read once at load, so the period label keeps that year for as long as
            // the window stays open.
            this.lbl_donem.Content = "DÖNEM:" + DateTime.Now.Year.ToString();
            this.lbl_database.Content = "Database:" + BaseClass.MConfigClass.Database;

            // A DispatcherTimer raises Tick on the UI thread, so timer_Tick can write the label
            // directly; the dispatcher keeps the running timer alive even though only this local
            // variable refers to it.
            DispatcherTimer timer = new DispatcherTimer();
            // With a one millisecond interval Tick fires as often as the dispatcher allows, while
            // the label text only shows whole seconds and so changes at most once per second.
            timer.Interval = TimeSpan.FromMilliseconds(1);
            timer.Tick += timer_Tick;
            timer.Start();

            // Merged into Application.Current.Resources rather than this window's resources, so
            // the report styles resolve in every window and page of the application, not only
            // inside this one.
            ResourceDictionary dictionary = new ResourceDictionary();
            dictionary.Source = new Uri("/Style/RaporDictionary.xaml", System.UriKind.Relative);
            Application.Current.Resources.MergedDictionaries.Add(dictionary);
        }

        private void Press_F2_Press(object sender, ExecutedRoutedEventArgs e)
        {

        }
        /// <summary>
        /// The / in a custom DateTime format is replaced by the current culture's date separator,
        /// so some cultures show dots or dashes between day, month and year; HH gives a 24-hour
        /// clock.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            this.lbl_tarih_Saat.Content = System.DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");
        }

        private void CloseDemoClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        private void RibbonGroup_LaunchDialog(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("Launcher");
        }

        /// <summary>
        /// Ends the whole process when this window closes. Shutdown(110) starts an ordinary
        /// application shutdown with exit code 110, but Environment.Exit(10) terminates the process
        /// at once, so the process exits with code 10 and any threads still running, foreground or
        /// background, are stopped with it.
        /// </summary>
        private void window_Closed(object sender, EventArgs e)
        {
            // Tüm threadler kapatılıyor.
            Application.Current.Shutdown(110);
            System.Environment.Exit(10);
            Close();
        }

        /// <summary>
        /// The sales screen opens as a separate modeless window rather than a tab, so TabEkle's
        /// duplicate check does not apply and each click opens another SatisAnaEkran next to this
        /// one.
        /// </summary>
        private void btn_satis_Click(object sender, RoutedEventArgs e)
        {
            SatisAnaEkran satisAnaEkran = new SatisAnaEkran(true);
            satisAnaEkran.Show();
        }

        /// <summary>
        /// Adds item to the tab strip unless a tab with the same derived Name is already there; in
        /// that case the existing tab is selected and item is dropped, together with the page
        /// already built as its content. Tabs are therefore identified by header text, not by page
        /// type: the same page type under two headers, such as the min and max reports, can be open
        /// side by side.
        /// </summary>
        private void TabEkle(DXTabItem item)
        {
            bool EklensinMi = true;
            // Name is the header with spaces, slashes, underscores, dots and parentheses removed;
            // for example "Max. Seviye Üstündeki Ürünler" becomes "MaxSeviyeÜstündekiÜrünler".
            // Headers that differ only in these characters map to one name and so share a single
            // tab.
            item.Name = item.Header.ToString().Replace(" ", "").Replace("/", "").Replace("_", "").Replace(".", "").Replace("(", "").Replace(")", "");
            // On an empty tab control the loop does not run and EklensinMi stays true. Each
            // non-matching tab sets it back to true, and only a match sets it false and breaks, so
            // it ends false exactly when some open tab has the same Name.
            foreach (DXTabItem a in this.tabcontrol.Items)
            {
                if (a.Name == item.Name)
                {
                    EklensinMi = false;
                    a.IsSelected = true;
                    break;
                }
                else
                {
                    EklensinMi = true;
                }
            }

            if (EklensinMi)
            {
                // AllowHide lets the user close the new tab from its header; closing raises
                // TabHiding, which tabcontrol_TabHiding handles.
                item.AllowHide = DevExpress.Utils.DefaultBoolean.True;

                this.tabcontrol.Items.Add(item);
                // Selecting right after Add brings the new tab to the front, the same outcome a
                // duplicate gets in the loop above.
                item.IsSelected = true;
            }
        }

        /// <summary>
        /// Every tab page goes through this wrapper, which puts the page control inside a new
        /// tabContent and returns that as the tab's content.
        /// </summary>
        private Control ContentOlustur(Control control)
        {
            return new tabContent(control);
        }

        private void MarkaTanimlari()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Marka Tanımlama";
            item.Content = ContentOlustur(new MarkaTanimlamaPage(false));

            TabEkle(item);
        }

        private void BirimaTanimlari()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Birim Tanımlama";
            item.Content = ContentOlustur(new BirimTanimlamaPage(false));

            TabEkle(item);
        }

        private void CariGrupTanimlari()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Cari Grup Tanımlama";
            item.Content = ContentOlustur(new CariGrupTanimlamaPage());

            TabEkle(item);
        }
        private void KdvGruplariTanimlari()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "KDV Grup Tanımlama";
            item.Content = ContentOlustur(new KdvGrupTanimlamaPage(false));

            TabEkle(item);
        }
        private void KategoriTanimlari()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Kategori Tanımlama";
            item.Content = ContentOlustur(new KategoriTanimlamaPage(false));

            TabEkle(item);
        }

        /// <summary>
        /// Called by both btn_malzemeler_Click and btn_barkod_basimi_Click with the same "Stok
        /// Kartları" header, so whichever button is clicked second just reselects the tab opened by
        /// the first.
        /// </summary>
        private void StokKartlariSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Stok Kartları";
            item.Content = ContentOlustur(new StokKartlariPage(false));

            TabEkle(item);
        }

        private void KasalarSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Kasalar";
            item.Content = ContentOlustur(new KasalarPage());

            TabEkle(item);
        }

        private void BankalarSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Bankalar";
            item.Content = ContentOlustur(new BankalarPage());

            TabEkle(item);
        }

        private void KasaTanimlamaSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Kasa Tanımla";
            item.Content = ContentOlustur(new KasaTanimlamaPage());

            TabEkle(item);
        }

        private void BankaTanimlamaSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Banka Tanımla";
            item.Content = ContentOlustur(new BankaTanimlamaPage());

            TabEkle(item);
        }

        private void CarilerSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Cari Kartları";
            item.Content = ContentOlustur(new CariKartlariPage(false, false, null));
            TabEkle(item);
        }
        private void CariPuanlariSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Cari Puanlari";
            item.Content = ContentOlustur(new CariPuanlariPage());
            TabEkle(item);
        }
        private void KullaniciTanimlama()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Kullanıcılar";
            item.Content = ContentOlustur(new KullaniciTanimlamaPage());

            TabEkle(item);
        }

        private void KasaHareketSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Kasa Hareketleri";
            item.Content = ContentOlustur(new KasaHareketleriPage(null, false));
            TabEkle(item);
        }
        private void BankaHareketSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Banka Hareketleri";
            item.Content = ContentOlustur(new BankaHareketleriPage(null, false));
            TabEkle(item);
        }
        private void PuanHareketSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Puan Hareketleri";
            item.Content = ContentOlustur(new PuanHareketleriPage(null, false));
            TabEkle(item);
        }
        private void CariHareketSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Cari Hareketleri";
            item.Content = ContentOlustur(new CariHareketleriPage(null, false));
            TabEkle(item);
        }

        /// <summary>
        /// With null the header is plain "Stok Hareketleri"; with a value it gets that value's
        /// string text in front, so each movement type has its own tab name and can be open next to
        /// the unfiltered list. The same nullable value goes to the page, which receives null for
        /// the unfiltered case.
        /// </summary>
        private void StokHareketSayfasi(StokHareketIslemTuru? stokHareketIslemTuru)
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Stok Hareketleri";
            if (stokHareketIslemTuru != null)
            {
                // EnumToList().First(a => a == x) returns the list entry equal to the argument, so
                // the text is that of the argument itself; First throws InvalidOperationException
                // if the list holds no equal value.
                item.Header = MyEnum.StringValue(MyEnum.EnumToList<StokHareketIslemTuru>().First(a => a == stokHareketIslemTuru)) + " Stok Hareketleri";
            }
            item.Content = ContentOlustur(new StokHareketleriPage(null, null, null, stokHareketIslemTuru, null));
            TabEkle(item);
        }
        private void SatisDanismanHareketSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Satış Danışmanı Hareketleri";
            item.Content = ContentOlustur(new SatisDanismaniHareketleriPage(null));
            TabEkle(item);
        }

        private void GunSonuRaporlariSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Gun Sonu Raporlari";
            item.Content = ContentOlustur(new GunSonuRaporlariPage());
            TabEkle(item);
        }
        /// <summary>
        /// IsMax picks both the header and the report mode, so the max and min reports have
        /// different tab names and both can be open at once.
        /// </summary>
        private void MinMaxSeviyeKontrolRaporu(bool IsMax)
        {
            DXTabItem item = new DXTabItem();
            item.Header = IsMax ? "Max. Seviye Üstündeki Ürünler" : "Min. Seviye Altındaki Ürünler";
            item.Content = ContentOlustur(new MinMaxSeviyeRaporu(IsMax));
            TabEkle(item);
        }

        private void SiparisGirisSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Sipariş Girişi";
            item.Content = ContentOlustur(new SiparisGirisi(null, false));
            TabEkle(item);
        }

        private void SatisFaturaGirisSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Satış Fatura Girişi";
            item.Content = ContentOlustur(new FaturaGirisiPage(FaturaBelgeTurleri.SatisFaturasi, null, false));
            TabEkle(item);
        }

        private void MalAlisFaturaGirisSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Mal Alış Fatura Girişi";
            item.Content = ContentOlustur(new FaturaGirisiPage(FaturaBelgeTurleri.MalAlimFaturasi, null, false));
            TabEkle(item);
        }

        private void SatisPerformansAnaliziSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Satış Performans Analizi";
            item.Content = ContentOlustur(new SatisPerformanslariPage());
            TabEkle(item);
        }
        /// <summary>
        /// Only GenelGelir gives the income header; every other KasaHareketiIslemTuru value,
        /// GenelGider included, gets "Gider Hareketleri", while the page always receives the actual
        /// value.
        /// </summary>
        private void GelirGiderHareketleri(KasaHareketiIslemTuru islemturu)
        {
            DXTabItem item = new DXTabItem();
            if (islemturu == KasaHareketiIslemTuru.GenelGelir)
            {
                item.Header = "Gelir Hareketleri";
            }
            else
            {
                item.Header = "Gider Hareketleri";
            }

            item.Content = ContentOlustur(new GelirGiderHareketleriPage(islemturu));
            TabEkle(item);
        }

        /// <summary>
        /// FaturalarPage is built with a list holding only PerakendeSatisFisi. The page also
        /// receives the tab header in its Tag, set before the page is wrapped into the tab.
        /// </summary>
        private void PerakendeSatisFaturalari()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Perakende Satış Faturaları";
            List<FaturaBelgeTurleri> tur = new List<FaturaBelgeTurleri>();
            tur.Add(FaturaBelgeTurleri.PerakendeSatisFisi);
            FaturalarPage pg = new FaturalarPage(tur);
            pg.Tag = item.Header;
            item.Content = ContentOlustur(pg);
            TabEkle(item);
        }
        /// <summary>
        /// Same FaturalarPage as the retail list, but built with two types, SatisFaturasi and
        /// IadeFaturasi, under its own header, so the two invoice lists open as separate tabs.
        /// </summary>
        private void SatisFaturalariSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Satış Faturaları";
            List<FaturaBelgeTurleri> tur = new List<FaturaBelgeTurleri>();
            tur.Add(FaturaBelgeTurleri.SatisFaturasi);
            tur.Add(FaturaBelgeTurleri.IadeFaturasi);
            FaturalarPage pg = new FaturalarPage(tur);
            pg.Tag = item.Header;
            item.Content = ContentOlustur(pg);
            TabEkle(item);
        }

        /// <summary>
        /// Inside this method, SiparislerPage in the declaration and after new names the page type,
        /// not this method, because those positions look up only types.
        /// </summary>
        private void SiparislerPage()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Siparişler";
            SiparislerPage pg = new SiparislerPage(null, false);
            pg.Tag = item.Header;
            item.Content = ContentOlustur(pg);
            TabEkle(item);
        }

        /// <summary>
        /// Built like SatisFaturalariSayfasi, but the list holds AlimIadeFaturasi and
        /// MalAlimFaturasi.
        /// </summary>
        private void AlisFaturalariSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Satın Alış Faturaları";
            List<FaturaBelgeTurleri> tur = new List<FaturaBelgeTurleri>();
            tur.Add(FaturaBelgeTurleri.AlimIadeFaturasi);
            tur.Add(FaturaBelgeTurleri.MalAlimFaturasi);
            FaturalarPage pg = new FaturalarPage(tur);
            pg.Tag = item.Header;
            item.Content = ContentOlustur(pg);
            TabEkle(item);
        }

        /// <summary>
        /// Only 2 switches the title to "Müşteri senetleri"; any other value keeps "Müşteri
        /// çekleri", and the number itself goes to CekSenetler unchanged. The ribbon passes 1 and 2
        /// here.
        /// </summary>
        private void CekSenetPage(int cekSenetTip)
        {
            string title = "Müşteri çekleri";
            if (cekSenetTip == 2)
                title = "Müşteri senetleri";
            DXTabItem item = new DXTabItem();
            item.Header = title;
            item.Content = ContentOlustur(new CekSenetler(cekSenetTip,false));
            TabEkle(item);
        }
        /// <summary>
        /// 2 gives the title "Vadesi geçenler" and any other value "Vadesi yaklaşanlar"; the ribbon
        /// passes 1 and 2, and the value goes on to the page unchanged.
        /// </summary>
        private void CekSenetVadeDurumuPage(int vadeDurumu)
        {
            string title = "Vadesi yaklaşanlar";
            if (vadeDurumu == 2)
                title = "Vadesi geçenler";
            DXTabItem item = new DXTabItem();
            item.Header = title;
            item.Content = ContentOlustur(new CekSenetlerVadeDurumunaGore(vadeDurumu,false));
            TabEkle(item);
        }
        /// <summary>
        /// Only 4 switches the title. The ribbon passes 3 and 4, so for example 4 gives the header
        /// "Verilen senetler" and the tab name "Verilensenetler".
        /// </summary>
        private void VerilenCekSenetPage(int cekSenetTip)
        {
            string title = "Verilen çekler";
            if (cekSenetTip == 4)
                title = "Verilen senetler";
            DXTabItem item = new DXTabItem();
            item.Header = title;
            item.Content = ContentOlustur(new VerilenCekSenetler(cekSenetTip,false));
            TabEkle(item);
        }

        /// <summary>
        /// Window.GetWindow(this) returns this window itself because this is a Window, so mw is
        /// always this AnaMenu. The lowered opacity is visual only; ShowDialog is what blocks input
        /// to this window until the popup closes, and full opacity is restored after that.
        /// </summary>
        private void ParametrelerSayfasi()
        {
            AnaMenu mw = (AnaMenu)Window.GetWindow(this);
            mw.Opacity = 0.9;
            // Unlike the Genel.ParametrelerSayfasi call in the Loaded handler, which runs only
            // when no parameters are held, this ribbon entry opens the parameters popup on every
            // click.
            JalmevexPopup jalmevexPopup = new JalmevexPopup(new ParametrelerPage(true));
            jalmevexPopup.Baslik = "Parametre Ayarları";
            jalmevexPopup.ShowDialog();
            mw.Opacity = 1;
        }

        private void TopluMaliyetHesapla()
        {
            AnaMenu mw = (AnaMenu)Window.GetWindow(this);
            mw.Opacity = 0.9;
            JalmevexPopup jalmevexPopup = new JalmevexPopup(new MaliyetHesaplamaPopup());
            jalmevexPopup.Baslik = "Maliyet Hesapla";
            jalmevexPopup.ShowDialog();
            mw.Opacity = 1;
        }

        private void SonSatisAnalizSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Son Satış Analizi";
            item.Content = ContentOlustur(new SonSatisAnalizPage());
            TabEkle(item);
        }

        private void TopluFiyatDegistir()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Toplu Fiyat Değiştir";
            item.Content = ContentOlustur(new TopluFiyatGuncellePage());
            TabEkle(item);
        }

        private void TopluRafEtiketiBas()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Toplu Raf Etiketi Bas";
            item.Content = ContentOlustur(new TopluRafEtiketiBas());
            TabEkle(item);
        }

        private void SmsSablonTanimlama()
        {
            AnaMenu mw = (AnaMenu)Window.GetWindow(this);
            mw.Opacity = 0.9;
            JalmevexPopup jalmevexPopup = new JalmevexPopup(new SmsSablonTanimlamaPopup());
            jalmevexPopup.Baslik = "Sms Şablon Tanımları";
            jalmevexPopup.ShowDialog();
            mw.Opacity = 1;
        }
        private void BarkodSablonTanimlama()
        {
            AnaMenu mw = (AnaMenu)Window.GetWindow(this);
            mw.Opacity = 0.9;
            JalmevexPopup jalmevexPopup = new JalmevexPopup(new BarkodSablonTanimlamaPopup());
            jalmevexPopup.Baslik = "Barkod Şablon Tanımları";
            jalmevexPopup.ShowDialog();
            mw.Opacity = 1;
        }

        private void LoglamaSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Log Hareketleri";
            item.Content = ContentOlustur(new LogHareketleriPage());
            TabEkle(item);
        }

        private void SmsGondermeSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Sms Gönderme İşlemi";
            item.Content = ContentOlustur(new SmsGonderPage());
            TabEkle(item);
        }

        /// <summary>
        /// Shared by the many ribbon buttons that pass a JalmevexIslemTurleri value; the value goes
        /// to the page and, through its string text, into the popup title. These popups are not
        /// deduplicated like tabs, but ShowDialog keeps the ribbon unusable while one is open.
        /// </summary>
        private void TahsilatOdemeSayfasi(JalmevexIslemTurleri tur)
        {

            AnaMenu mw = (AnaMenu)Window.GetWindow(this);
            mw.Opacity = 0.9;
            JalmevexPopup jalmevexPopup = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(tur, null));
            // Same lookup as in StokHareketSayfasi, so the title is the string text of tur.
            jalmevexPopup.Baslik = MyEnum.StringValue(MyEnum.EnumToList<JalmevexIslemTurleri>().First(a => a == tur));
            jalmevexPopup.ShowDialog();
            mw.Opacity = 1;
        }

        private void PuanKullanSayfasi()
        {
            AnaMenu mw = (AnaMenu)Window.GetWindow(this);
            mw.Opacity = 0.9;
            JalmevexPopup jalmevexPopup = new JalmevexPopup(new PuanHarcamaPopup(null));
            jalmevexPopup.Baslik = "Puan Kullan";
            jalmevexPopup.ShowDialog();
            mw.Opacity = 1;
        }

        private void HizliFiyatDegistirSayfasi()
        {
            AnaMenu mw = (AnaMenu)Window.GetWindow(this);
            mw.Opacity = 0.9;
            JalmevexPopup jalmevexPopup = new JalmevexPopup(new HizliFiyatDegistir());
            jalmevexPopup.Baslik = "Hızlı Fiyat Değiştir";
            jalmevexPopup.ShowDialog();
            mw.Opacity = 1;
        }

        #region (MenuPopup_Action)
        private void Hakkimizda()
        {
            AnaMenu mw = (AnaMenu)Window.GetWindow(this);
            mw.Opacity = 0.9;
            // The type is written as Popup.Hakkimizda so the name resolves to the control in the
            // Popup namespace; this method is also named Hakkimizda.
            JalmevexPopup jalmevexPopup = new JalmevexPopup(new Popup.Hakkimizda());
            jalmevexPopup.Baslik = "Hakkımızda";
            jalmevexPopup.ShowDialog();
            mw.Opacity = 1;
        }

        private void SayimGirisiSayfasi()
        {
            AnaMenu mw = (AnaMenu)Window.GetWindow(this);
            mw.Opacity = 0.9;
            JalmevexPopup jalmevexPopup = new JalmevexPopup(new SayimGirisiPage());
            jalmevexPopup.Baslik = "Sayım Girişi";
            jalmevexPopup.ShowDialog();
            mw.Opacity = 1;
        }
        private void DogrudanGirisiSayfasi()
        {
            AnaMenu mw = (AnaMenu)Window.GetWindow(this);
            mw.Opacity = 0.9;
            JalmevexPopup jalmevexPopup = new JalmevexPopup(new TopluStokGirisiPopup());
            jalmevexPopup.Baslik = "Doğrudan Stok Girişi";
            jalmevexPopup.ShowDialog();
            mw.Opacity = 1;
        }
        #endregion

        #region (Rapor)

        private void CokSatanlar()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Çok Satılanlar";
            item.Content = ContentOlustur(new CokSatanlarPage());
            TabEkle(item);
        }
        /// <summary>
        /// The header is the string text of Tur, so the Gider and Gelir lists get separate tabs as
        /// long as those texts differ after stripping.
        /// </summary>
        private void AciklamalarSayfasi(AciklamaTur Tur)
        {
            DXTabItem item = new DXTabItem();
            item.Header = MyEnum.StringValue(MyEnum.EnumToList<AciklamaTur>().First(a => a == Tur));
            item.Content = ContentOlustur(new AciklamalarPage(Tur));
            TabEkle(item);
        }
        private void SatisDanismaniTanimlamaSayfasi()
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Satış Danışman Tanımlama";
            item.Content = ContentOlustur(new SatisDanismaniTanimlamaPage());
            TabEkle(item);
        }

        /// <summary>
        /// Every report button ends up here with a RaporlamaEkranlari value. The header is that
        /// value's string text, so each report has one tab, and clicking its button again reselects
        /// the open tab instead of building a new page.
        /// </summary>
        private void RaporlamaSayfasi(RaporlamaEkranlari raporenum)
        {
            DXTabItem item = new DXTabItem();
            item.Header = MyEnum.StringValue(raporenum);
            item.Content = ContentOlustur(new RaporlamaPage(raporenum, null));
            TabEkle(item);
        }

        /// <summary>
        /// Same pattern as RaporlamaSayfasi for charts: one tab per GrafikEkranlari value, named
        /// after its string text.
        /// </summary>
        private void GrafikSayfasi(GrafikEkranlari grafikenum)
        {
            DXTabItem item = new DXTabItem();
            item.Header = MyEnum.StringValue(grafikenum);
            item.Content = ContentOlustur(new GrafikRaporlamaPage(grafikenum));
            TabEkle(item);
        }
        #endregion

        #region (Excel)
        /// <summary>
        /// Lets the user pick a workbook, map its columns in a popup, then shows the rows read as
        /// MX_001_CLCARD objects in a review tab. Hazirla&lt;T&gt; is called before the popup is
        /// shown and Aktar&lt;T&gt; with the same type after it closes with DialogResult true;
        /// cancelling the file dialog or the popup ends the method with nothing opened.
        /// </summary>
        void ExcelCariAktar()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Two filter entries: files ending exactly in .xlsx, or any extension that starts with
            // .xls.
            openFileDialog.Filter = "Excel Dosyası (*.xlsx)|*.xlsx|Excel Dosyası (*.xls*)|*.xls*";
            openFileDialog.Title = "Cari Excel Dosyası Seçiniz";
            if (openFileDialog.ShowDialog() == true)
            {
                ExcelSutunAyarlaPopup excelAyarla = new ExcelSutunAyarlaPopup(openFileDialog.FileName);
                excelAyarla.Hazirla<MX_001_CLCARD>();

                Wpf.Classes.JalmevexPopup excelAyarlaPopup = new Wpf.Classes.JalmevexPopup(excelAyarla);
                excelAyarlaPopup.Baslik = "Sütün Ayarla";
                if (excelAyarlaPopup.ShowDialog() == true)
                {
                    List<MX_001_CLCARD> cariListesi = excelAyarla.Aktar<MX_001_CLCARD>();

                    // A null list opens no tab. Because the header is fixed, a second import while
                    // an earlier import tab is still open only reselects that tab, and the newly
                    // read list is not shown.
                    if (cariListesi != null)
                    {
                        DXTabItem item = new DXTabItem();
                        item.Header = "Excel Cari Aktarma Listesi";
                        // ExcelAktarmaListesi takes the customer list first and the item list
                        // second; each import sets only one of them and passes null for the other.
                        item.Content = ContentOlustur(new ExcelAktarmaListesi(cariListesi, null));
                        TabEkle(item);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as ExcelCariAktar with MX_001_ITEMS, passing the list as the second
        /// constructor argument instead of the first.
        /// </summary>
        void ExcelMalzemeAktar()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Excel Dosyası (*.xlsx)|*.xlsx|Excel Dosyası (*.xls*)|*.xls*";
            openFileDialog.Title = "Malzeme Excel Dosyası Seçiniz";
            if (openFileDialog.ShowDialog() == true)
            {
                ExcelSutunAyarlaPopup excelAyarla = new ExcelSutunAyarlaPopup(openFileDialog.FileName);
                excelAyarla.Hazirla<MX_001_ITEMS>();

                Wpf.Classes.JalmevexPopup excelAyarlaPopup = new Wpf.Classes.JalmevexPopup(excelAyarla);
                excelAyarlaPopup.Baslik = "Sütün Ayarla";
                if (excelAyarlaPopup.ShowDialog() == true)
                {
                    List<MX_001_ITEMS> malzemeListesi = excelAyarla.Aktar<MX_001_ITEMS>();

                    if (malzemeListesi != null)
                    {
                        DXTabItem item = new DXTabItem();
                        item.Header = "Excel Malzeme Aktarma Listesi";
                        item.Content = ContentOlustur(new ExcelAktarmaListesi(null, malzemeListesi));
                        TabEkle(item);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Starts a new copy of the program by its bare file name, with no directory given, then
        /// closes this window.
        /// </summary>
        private void btn_kullanici_degistir_Click(object sender, RoutedEventArgs e)
        {

            Process.Start("VelteRel.Wpf.exe");
            this.Close();
            LoginScreen loginScreen = new LoginScreen();
            loginScreen.ShowDialog();
        }

        /// <summary>
        /// UseShellExecute true makes the system open the HTML file with its default handler; the
        /// path is relative, so it is looked up from the current working directory. Any exception,
        /// not only a missing file, is reported with the same not-found message.
        /// </summary>
        private void btn_yardim_video_Click(object sender, RoutedEventArgs e)
        {
            try
            { 
            string a = "videolar.html";
            Process p = new Process();
            p.StartInfo = new ProcessStartInfo(a)
            {
                UseShellExecute = true
            };
            p.Start();
            }
            catch (Exception)
            {
                JalmevexMessageBox.Alert("videolar.html Bulunamadı.");
            }
            
        }

        /// <summary>
        /// Any failure to start the program, whatever its cause, shows the not-found alert.
        /// </summary>
        private void btn_destek_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process.Start("Destek.exe");
            }
            catch (Exception)
            {
                
                JalmevexMessageBox.Alert("Destek Uygulaması Bulunamadı.");
            }
            
        }

        private void btn_malzemeler_Click(object sender, RoutedEventArgs e)
        {
            StokKartlariSayfasi();
        }

        private void btn_markatanimlari_Click(object sender, RoutedEventArgs e)
        {
            MarkaTanimlari();
        }

        private void btn_birimtanimlari_Click(object sender, RoutedEventArgs e)
        {
            BirimaTanimlari();
        }

        private void btn_kdvgruptanimlari_Click(object sender, RoutedEventArgs e)
        {
            KdvGruplariTanimlari();
        }

        private void btn_kategoritanimlari_Click(object sender, RoutedEventArgs e)
        {
            KategoriTanimlari();
        }

        private void btn_kasatanimlari_Click(object sender, RoutedEventArgs e)
        {
            KasaTanimlamaSayfasi();
        }

        private void btn_bankatanimlari_Click(object sender, RoutedEventArgs e)
        {
            BankaTanimlamaSayfasi();
        }

        /// <summary>
        /// Gider and Gelir open the same AciklamalarPage type under different headers, so both
        /// lists can be open at once.
        /// </summary>
        private void btn_gidertanimlari_Click(object sender, RoutedEventArgs e)
        {
            AciklamalarSayfasi(AciklamaTur.Gider);
        }

        private void btn_gelirtanimlari_Click(object sender, RoutedEventArgs e)
        {
            AciklamalarSayfasi(AciklamaTur.Gelir);
        }
        /// <summary>
        /// btn_kullanicitanimlama is collapsed on load when UygulamaID is 1 or 2.
        /// </summary>
        private void btn_kullanicitanimlama_Click(object sender, RoutedEventArgs e)
        {
            KullaniciTanimlama();
        }

        private void btn_parametretanimlari_Click(object sender, RoutedEventArgs e)
        {
            ParametrelerSayfasi();
        }

        /// <summary>
        /// This button and btn_satisdanismanhareketi are collapsed on load for packages 1, 2 and 3.
        /// </summary>
        private void btn_satisdanismanitanimla_Click(object sender, RoutedEventArgs e)
        {
            SatisDanismaniTanimlamaSayfasi();
        }
        private void btn_satisdanismanhareketi_Click(object sender, RoutedEventArgs e)
        {
            SatisDanismanHareketSayfasi();
        }
        /// <summary>
        /// btn_puanhareket is collapsed only for package 1.
        /// </summary>
        private void btn_puanhareket_Click(object sender, RoutedEventArgs e)
        {
            PuanHareketSayfasi();
        }
        /// <summary>
        /// These popup buttons differ only in the JalmevexIslemTurleri value they pass to
        /// TahsilatOdemeSayfasi.
        /// </summary>
        private void btn_bankayayatan_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.BankayaYatan);
        }
        private void btn_bankadancekilen_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.BankadanCekilen);
        }
        private void btn_Carivirman_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.CariVirman);
        }
        private void btn_bankavirman_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.BankaVirman);
        }
        private void btn_genelgelir_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.GenelGelir);
        }

        private void btn_genelgider_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.GenelGider);
        }

        private void btn_sayimgirisi_Click(object sender, RoutedEventArgs e)
        {
            SayimGirisiSayfasi();
        }
        /// <summary>
        /// btn_dogrudangirisi is collapsed for package 1, hidden but still taking space for package
        /// 2, and left visible for package 3.
        /// </summary>
        private void btn_dogrudangirisi_Click(object sender, RoutedEventArgs e)
        {
            DogrudanGirisiSayfasi();
        }


        /// <summary>
        /// btn_puankullan is collapsed only for package 2.
        /// </summary>
        private void btn_puankullan_Click(object sender, RoutedEventArgs e)
        {
            PuanKullanSayfasi();
        }




        private void btn_satisfaturagirisi_Click(object sender, RoutedEventArgs e)
        {
            SatisFaturaGirisSayfasi();
        }

        private void btn_malalisfaturagirisi_Click(object sender, RoutedEventArgs e)
        {
            MalAlisFaturaGirisSayfasi();
        }

        /// <summary>
        /// Collapsed on load for packages 1, 2 and 3.
        /// </summary>
        private void btn_satisperformananalizi_Click(object sender, RoutedEventArgs e)
        {
            SatisPerformansAnaliziSayfasi();
        }



        /// <summary>
        /// Opens the same modeless SatisAnaEkran as the sales button, but constructed with false
        /// instead of true; this button is collapsed for packages 1 and 2.
        /// </summary>
        private void btn_satinalma_Click(object sender, RoutedEventArgs e)
        {
            SatisAnaEkran sa = new SatisAnaEkran(false);
            sa.Show();
        }

        private void btn_bankatanimlama_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btn_banka_Click(object sender, RoutedEventArgs e)
        {
            BankalarSayfasi();
        }

        private void btn_hizlifiyatdegistir_Click(object sender, RoutedEventArgs e)
        {
            HizliFiyatDegistirSayfasi();
        }

        private void btn_kasalar_Click(object sender, RoutedEventArgs e)
        {
            KasalarSayfasi();
        }

        private void btn_cariler_Click(object sender, RoutedEventArgs e)
        {
            CarilerSayfasi();
        }

        private void btn_tahsilat_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.NakitTahsilat);
        }

        private void btn_nakitodeme_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.NakitOdeme);
        }
        private void btn_borcdekontu_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.BorcDekontu);
        }
        private void btn_alacakdekontu_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.AlacakDekontu);
        }
        private void btn_kasalararasivirman_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.KasalarArasiVirman);
        }

        private void btn_kasahareketlei_Click(object sender, RoutedEventArgs e)
        {
            KasaHareketSayfasi();
        }
        private void btn_carihareket_Click(object sender, RoutedEventArgs e)
        {
            CariHareketSayfasi();
        }
        /// <summary>
        /// null gives the unfiltered stock movement tab; the sayım buttons further down pass a type
        /// and get tabs of their own.
        /// </summary>
        private void btn_stokhareket_Click(object sender, RoutedEventArgs e)
        {
            StokHareketSayfasi(null);
        }
        private void btn_Satisfaturalari_Click(object sender, RoutedEventArgs e)
        {
            SatisFaturalariSayfasi();
        }
        private void btn_alisfaturtalari_Click(object sender, RoutedEventArgs e)
        {
            AlisFaturalariSayfasi();
        }

        private void btn_gunsonuraporu_Click(object sender, RoutedEventArgs e)
        {
            GunSonuRaporlariSayfasi();
        }
        /// <summary>
        /// The report buttons below differ only in the RaporlamaEkranlari value they pass.
        /// </summary>
        private void btn_borclucariler_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.BorcluCariler);
        }

        private void btn_alacaklicariler_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.AlacakliCariler);
        }
        private void btn_borclu_alacakli_cariler_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.Borclu_AlacakliCariler);
        }

        private void btn_kasa_durum_raporu_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.KasaDurumRaporu);
        }
        private void btn_banka_durum_raporu_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.BankaDurumRaporu);
        }

        private void btn_stok_durum_raporu_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.StokDurumRaporu);
        }
        private void btn_stok_deger_raporu_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.StokDegerRaporu);
        }

        private void btn_grupbazinda_gunsonu_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.GunSonuGrupBazındaSatisRaporu);
        }
        private void btn_karlilik_gunsonu_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.GunSonuKarlilikRaporu);
        }
        /// <summary>
        /// btn_kasiyerbazli_gunsonu is collapsed for packages 2 and 3 but not for package 1.
        /// </summary>
        private void btn_kasiyerbazli_gunsonu_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.GunSonuKasiyerBazliSatisRaporu);
        }
        private void btn_markabazinda_gunsonu_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.GunSonuMarkaBazindaSatisRaporu);
        }

        /// <summary>
        /// Collapsed on load for packages 1 and 2.
        /// </summary>
        private void btn_kdvgrupbazinda_gunsonu_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.KdvGrubunaGoreSatisRaporu);
        }
        private void btn_odemetutari_gunsonu_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.GunSonuOdemeRaporu);
        }



        /// <summary>
        /// Collapsed on load for packages 1, 2 and 3.
        /// </summary>
        private void btn_satisdanismani_performans_raporu_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.SatisDanismaniPerformansRaporu);
        }

        private void btn_bankahareket_Click(object sender, RoutedEventArgs e)
        {
            BankaHareketSayfasi();
        }

        /// <summary>
        /// Opens the stock cards tab, the same one btn_malzemeler_Click opens; this button is
        /// collapsed for packages 1 and 2.
        /// </summary>
        private void btn_barkod_basimi_Click(object sender, RoutedEventArgs e)
        {
            StokKartlariSayfasi();
        }

        /// <summary>
        /// Runs after the popup has closed, because ShowDialog blocks; it then clears the
        /// contextual tab set of the shared ribbon, which Genel.RibbonBar holds only once Loaded
        /// has run.
        /// </summary>
        private void btn_hakkimizda_Click(object sender, RoutedEventArgs e)
        {
            Hakkimizda();
            Genel.RibbonBar.ContextualTabSet = null;
        }

        private void btn_max_seviye_ustundeki_Click(object sender, RoutedEventArgs e)
        {
            MinMaxSeviyeKontrolRaporu(true);
        }

        private void btn_min_Seviye_altindaki_Click(object sender, RoutedEventArgs e)
        {
            MinMaxSeviyeKontrolRaporu(false);
        }


        /// <summary>
        /// Collapsed on load for packages 1, 2 and 3.
        /// </summary>
        private void btn_cari_puan_Click(object sender, RoutedEventArgs e)
        {
            CariPuanlariSayfasi();
        }

        private void tabcontrol_TabHidden(object sender, TabControlTabHiddenEventArgs e)
        {

        }

        /// <summary>
        /// Removes the tab whose close button was clicked from Genel.TabControl. That is this
        /// window's tabcontrol only because Loaded assigns it. The tab is dropped from Items
        /// entirely, so TabEkle will not find it again and will open a new one next time.
        /// </summary>
        private void tabcontrol_TabHiding(object sender, TabControlTabHidingEventArgs e)
        {
            // Every tab this window adds through TabEkle is a DXTabItem, so the cast holds for
            // those tabs.
            DXTabItem KapatilanItem = (DXTabItem)e.Item;
            Genel.TabControl.Items.Remove(KapatilanItem);
        }





        /// <summary>
        /// The two sayım movement buttons pass different types, so their tabs have different names
        /// and can be open together with the unfiltered stock movements.
        /// </summary>
        private void btn_sayimgirisihareketi_Click(object sender, RoutedEventArgs e)
        {
            StokHareketSayfasi(StokHareketIslemTuru.SayimSonucuGiren);
        }
        private void btn_sayimcikisihareketi_Click(object sender, RoutedEventArgs e)
        {
            StokHareketSayfasi(StokHareketIslemTuru.SayimSonucuCikan);
        }
        private void btn_gidenhavale_eft_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.GidenHavale_EFT);
        }
        private void btn_gelenhavale_eft_Click(object sender, RoutedEventArgs e)
        {
            TahsilatOdemeSayfasi(JalmevexIslemTurleri.GelenHavale_EFT);
        }
        private void btn_sayimsonucu_giren_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.SayimSonucuGirenRaporu);
        }

        private void btn_sayimsonucu_cikan_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.SayimSonucuCikanRaporu);
        }
        private void btn_gider_raporlar_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.GenelGiderRaporu);
        }
        private void btn_gelir_raporları_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.GenelGelirRaporu);
        }

        /// <summary>
        /// The income and expense buttons pass different KasaHareketiIslemTuru values and so get
        /// different headers and separate tabs.
        /// </summary>
        private void btn_genelgelir_hareketi_Click(object sender, RoutedEventArgs e)
        {
            GelirGiderHareketleri(KasaHareketiIslemTuru.GenelGelir);
        }

        private void btn_genelgider_hareketi_Click(object sender, RoutedEventArgs e)
        {
            GelirGiderHareketleri(KasaHareketiIslemTuru.GenelGider);
        }
        /// <summary>
        /// Each chart button passes its own GrafikEkranlari value to GrafikSayfasi.
        /// </summary>
        private void btn_saatlere_gore_Satis_grafigi_Click(object sender, RoutedEventArgs e)
        {
            GrafikSayfasi(GrafikEkranlari.SaatlereGoreSatisAnalizi);
        }

        private void btn_gunlere_gore_Satis_grafigi_Click(object sender, RoutedEventArgs e)
        {
            GrafikSayfasi(GrafikEkranlari.GunlereGoreSatisAnalizi);
        }

        private void btn_aylara_gore_Satis_grafigi_Click(object sender, RoutedEventArgs e)
        {
            GrafikSayfasi(GrafikEkranlari.AylaraGoreSatisAnalizi);
        }

        /// <summary>
        /// Collapsed for packages 1 and 2; it opens a modal popup rather than a tab.
        /// </summary>
        private void btn_sms_sablon_Click(object sender, RoutedEventArgs e)
        {
            SmsSablonTanimlama();
        }

        private void btn_sms_gonder_Click(object sender, RoutedEventArgs e)
        {
            SmsGondermeSayfasi();
        }

        private void btn_carigruptanimlari_Click(object sender, RoutedEventArgs e)
        {
            CariGrupTanimlari();
        }

        /// <summary>
        /// This entry sits under rbn_loglama, which is collapsed for packages 1, 2 and 3.
        /// </summary>
        private void btn_loglama_sistemi_Click(object sender, RoutedEventArgs e)
        {
            LoglamaSayfasi();
        }

        /// <summary>
        /// Collapsed only for package 2.
        /// </summary>
        private void btn_perakentesatisfaturalari_Click(object sender, RoutedEventArgs e)
        {
            PerakendeSatisFaturalari();
        }

        private void btn_son_satis_analizi_Click(object sender, RoutedEventArgs e)
        {
            SonSatisAnalizSayfasi();
        }

        /// <summary>
        /// This button, btn_toplurafetiketibas and btn_son_satis_analizi are collapsed for packages
        /// 1, 2 and 3.
        /// </summary>
        private void btn_toplufiyatdegistir_Click(object sender, RoutedEventArgs e)
        {
            TopluFiyatDegistir();
        }

        private void btn_toplurafetiketibas_Click(object sender, RoutedEventArgs e)
        {
            TopluRafEtiketiBas();
        }

        /// <summary>
        /// btn_hit_sil is collapsed only for package 2.
        /// </summary>
        private void btn_hit_sil_Click(object sender, RoutedEventArgs e)
        {
            PLUHitTemizle();
        }

        /// <summary>
        /// Asks for confirmation in a popup and, only on success, sets Hit to zero for every stock
        /// item. It contains no await, so despite async it runs to the end on the UI thread before
        /// the click handler returns.
        /// </summary>
        private async void PLUHitTemizle()
        {
            Wpf.Classes.JalmevexPopup Popup = new Wpf.Classes.JalmevexPopup(new PLUHitTemizleOnayPopup());
            Popup.Baslik = "Hit Temizleme Kullanıcı Kontrol";
            Popup.ShowDialog();


            // DialogResult is read after ShowDialog returns; only true continues, and false or
            // null leaves everything unchanged without any message.
            bool? result_onay = Popup.DialogResult;
            if (result_onay == true)
            {
                // The loading panel opens before the update and closes after the try/catch, so it
                // is closed both after success and after a caught exception; the result messages
                // appear while it is still open.
                Genel.LoadingPanelOpen();

                try
                {

                    BllStokKartlari bllStokKartlari = new BllStokKartlari();
                    // A single SQL statement without a WHERE clause, so Hit becomes 0 on every row
                    // of MX_001_ITEMS.
                    bllStokKartlari.SorguCalistir("Update MX_001_ITEMS set Hit = 0");


                    JalmevexMessageBox.Information("İşlem Tamamlandı");
                }
                catch (Exception ex)
                {
                    // The exception message is appended on a new line after the failure text.
                    JalmevexMessageBox.Alert("İşlem Tamamlanmadı!!! \n" + ex.Message);
                }

                Genel.LoadingPanelClose();

            }

        }

        private void btn_cok_satanlar_Click(object sender, RoutedEventArgs e)
        {
            CokSatanlar();
        }

        /// <summary>
        /// Collapsed for packages 1 and 2; it opens a modal popup rather than a tab.
        /// </summary>
        private void btn_barkod_sablon_Click(object sender, RoutedEventArgs e)
        {
            BarkodSablonTanimlama();
        }

        /// <summary>
        /// Opens the cost calculation as a modal popup with the same dimming as the other popup
        /// helpers.
        /// </summary>
        private void btn_toplumaliyethesapla_Click(object sender, RoutedEventArgs e)
        {
            TopluMaliyetHesapla();
        }

        private void btn_karlilik_maliyet_uzerinden_Click(object sender, RoutedEventArgs e)
        {
            RaporlamaSayfasi(RaporlamaEkranlari.GunSonuKarlilikMaliyet);
        }

        private void btn_yillara_gore_Satis_grafigi_Click(object sender, RoutedEventArgs e)
        {
            GrafikSayfasi(GrafikEkranlari.YillaraGoreSatisAnalizi);
        }
        #region Excel Aktar
        /// <summary>
        /// Both Excel import buttons are collapsed for packages 1 and 2.
        /// </summary>
        private void btn_excel_cari_aktar_Click(object sender, RoutedEventArgs e)
        {
            ExcelCariAktar();
        }

        private void btn_excel_urun_aktar_Click(object sender, RoutedEventArgs e)
        {
            ExcelMalzemeAktar();
        }
        #endregion

        #region butonlar
        private void btn_siparis_girisi_Click(object sender, RoutedEventArgs e)
        {
            SiparisGirisSayfasi();
        }

        /// <summary>
        /// btn_siparisler is collapsed for packages 1 and 2, and rbnsiparis for packages 1, 2 and
        /// 3.
        /// </summary>
        private void btn_siparisler_Click(object sender, RoutedEventArgs e)
        {
            SiparislerPage();
        }
        #endregion

        #region Çek ve senet butonları
        /// <summary>
        /// The numbers 1 and 2 go to CekSenetPage and 3 and 4 to VerilenCekSenetPage; each pair
        /// shares one page type and is told apart by the number and the title it selects.
        /// </summary>
        private void btn_musteri_cekleri_Click(object sender, RoutedEventArgs e)
        {
            CekSenetPage(1);
        }
        private void btn_musteri_senetleri_Click(object sender, RoutedEventArgs e)
        {
            CekSenetPage(2);
        }
        private void btn_verilen_cekler_Click(object sender, RoutedEventArgs e)
        {
            VerilenCekSenetPage(3);
        }
        private void btn_verilen_senetler_Click(object sender, RoutedEventArgs e)
        {
            VerilenCekSenetPage(4);
        }
        #endregion

        /// <summary>
        /// Gets the entity context from a new BllKasalar and runs the stored procedure mapped as
        /// SP_Jalmevex_Yedekle on it; the call runs on the UI thread, and this handler shows no
        /// message of its own.
        /// </summary>
        private void btn_yedekle_Click(object sender, RoutedEventArgs e)
        {
            VelteRelEntities velteRel = new BllKasalar().GetContext();
            velteRel.SP_Jalmevex_Yedekle("", "");
        }
        /// <summary>
        /// The two due-date buttons pass 1 and 2, which select both the title and the page mode.
        /// </summary>
        private void btn_vadesi_yaklasan_cek_senetler_Click(object sender, RoutedEventArgs e)
        {
            CekSenetVadeDurumuPage(1);
        }

        private void btn_vadesi_gecen_cek_senetler_Click(object sender, RoutedEventArgs e)
        {
            CekSenetVadeDurumuPage(2);
        }

        /// <summary>
        /// Built inline rather than through a helper; the button is made visible in Loaded only
        /// when UygulamaID is not 1, 2 or 3.
        /// </summary>
        private void btn_Stok_Fiyat_Analizi_Click(object sender, RoutedEventArgs e)
        {
            DXTabItem item = new DXTabItem();
            item.Header = "Stok Fiyat Analizi";
            item.Content = ContentOlustur(new StokFiyatAnalizi(false));

            TabEkle(item);
        }

        /// <summary>
        /// Does the same as btn_satis_Click: each click opens another modeless SatisAnaEkran.
        /// </summary>
        private void btnUstHizliSatis_Click(object sender, RoutedEventArgs e)
        {
            SatisAnaEkran satisAnaEkran = new SatisAnaEkran(true);
            satisAnaEkran.Show();
        }

        private void btnUstKlavye_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // osk is the process name of the Windows On-Screen Keyboard; if one is already
                // running, the method returns without starting anything.
                Process[] prs = Process.GetProcessesByName("osk");

                if (prs.Any())
                    return;

                // Started by bare file name, with no directory; any exception, such as the file
                // being absent, shows its own message in an alert.
                string pt = @"KeyboardExecuter.exe";
                Process.Start(pt);
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert(ex.Message);
            }

        }
    }
}
