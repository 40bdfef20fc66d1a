/*
 * Runs a window that holds several parallel sale or purchase tabs and, in sales mode, links a
 * fiscal device through a shared connection. On load it reads parameters off the UI thread and
 * closes itself if they are missing. Otherwise it starts a clock, connects the device when IsSatis
 * is set and opens the first tab. Each tab is an Ekran pairing a content control with a tab
 * button: switching finds it by the ID in the button's Tag, and closing finds it through the close
 * button's Tag. Closing the last tab tears down the connection and serial ports before leaving for
 * the main menu or the login screen.
 */
using FP300Service;
using Hugin.Common;
using Hugin.POS.CompactPrinter.FP300;
using MahApps.Metro.Controls;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Popup;
using VelteRel.Wpf.UserControls;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace VelteRel.Wpf
{
    /// <summary>
    /// Interaction logic for SatisAnaEkran.xaml
    /// </summary>
    public partial class SatisAnaEkran : Window, IBridge
    {
        /// <summary>
        /// Open tabs. Ekran does not override Equals, so membership is by reference and Remove
        /// needs the same instance that was added.
        /// </summary>
        HashSet<Ekran> ekranlar = new HashSet<Ekran>();
        VelteRel.DAL.MX_Parameters Parametreler;
        static Hugin.POS.CompactPrinter.FP300.ICompactPrinter printer = null;
        /// <summary>
        /// Static, so every window of this type shares one device connection; the Connection
        /// property reads and writes this same field.
        /// </summary>
        static FP300Service.IConnection conn = null;
        public bool IsSatis { get; set; }
        public SatisAnaEkran(bool _isSatis)
        {
            InitializeComponent();
            IsSatis = _isSatis;
            this.Loaded += SatisAnaEkran_Loaded;
            this.Closing += SatisAnaEkran_Closing;
            this.Closed += SatisAnaEkran_Closed;
        }

        /// <summary>
        /// Closes the connection and clears the static field, so the next window connects again.
        /// </summary>
        private void SatisAnaEkran_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (conn != null)
                conn.Close();
            conn = null;
        }

        /// <summary>
        /// Each lock matches the one taken by the background close threads in the tab close
        /// handler, so the two never close the same port at once.
        /// </summary>
        private void SatisAnaEkran_Closed(object sender, EventArgs e)
        {
            lock (serial1)
            {
                if (serial1.IsOpen)
                {
                    serial1.Close();
                }
            }
            lock (serialEkran)
            {
                if (serialEkran.IsOpen)
                {
                    serialEkran.Close();
                }
            }
        }
        
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Both ports are created here unconfigured and the same two instances are handed to every
        /// tab's content control.
        /// </summary>
        SerialPort serial1 = new SerialPort();
        SerialPort serialEkran = new SerialPort();

        /// <summary>
        /// Genel.Parametreler is read inside a task so the loading panel can show while it is
        /// fetched.
        /// </summary>
        private async void SatisAnaEkran_Loaded(object sender, RoutedEventArgs e)
        {
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                Parametreler = Genel.Parametreler;
            });
            Genel.LoadingPanelClose();
            // The field is only assigned in the task above, so after the parameters page returns
            // it is still null and the else branch closes the window.
            if (Parametreler == null)
            {
                JalmevexMessageBox.Alert("Parametreler Tanımlı değil!!!");
                Genel.ParametrelerSayfasi(this);
            }
            if (Parametreler != null)
            {
                lbl_donem.Text = DateTime.Now.Year.ToString();
                // The label reads Aktif only when SaticiDanismaniTakip is exactly true; false and
                // null both give Pasif.
                lbl_satis_danismani.Text = "Satış Danışmanı:" + ((Parametreler.SaticiDanismaniTakip == true) == true ? "Aktif" : "Pasif");
                HotKeyPress hkp = new HotKeyPress();
                this.CommandBindings.AddRange(hkp.HotKeyPressList());
                hkp.ESC_Press += Btn_arasatis_kapat_my_Click;
                // A DispatcherTimer ticks on the UI thread, so timer_Tick can set the label
                // directly; the 1 ms interval just keeps the clock refreshed as often as the
                // dispatcher allows.
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = TimeSpan.FromMilliseconds(1);
                timer.Tick += timer_Tick;
                timer.Start();
                if (IsSatis)
                {
                    YazarKasaBaglan();
                }

                EkranEkle(IsSatis);
            }
            else
            {
                this.Close();
            }

        }

        /// <summary>
        /// Does nothing unless terminal settings exist and YazarKasaAktifMi is true. When a
        /// connection already exists it only updates the label, so reconnecting needs conn cleared
        /// first, as the connect button's handler does.
        /// </summary>
        void YazarKasaBaglan()
        {
            if (Genel.TerminalAyar != null && Genel.TerminalAyar.YazarKasaAktifMi == true)
            {
                Genel.LoadingPanelOpen();
                // The prefix is switched once Open succeeds, so the alert tells a connection
                // failure apart from a pairing or fiscal ID failure.
                string durum_aciklama = "BAĞLANTI HATASI: ";
                try
                {
                    // If neither TCPMi nor SERIMi is true, Connection stays null and Open throws;
                    // the outer catch then reports it with the connection prefix.
                    if (Connection == null)
                    {
                        if (Genel.TerminalAyar.TCPMi == true)
                        {
                            int port_ = Convert.ToInt32(Genel.TerminalAyar.TCPPORT);
                            Connection = new TCPConnection(Genel.TerminalAyar.TCPIP, port_);

                        }
                        else if (Genel.TerminalAyar.SERIMi == true)
                        {
                            Connection = new SerialConnection(Genel.TerminalAyar.SERIPORT, int.Parse(Genel.TerminalAyar.BOUDRATE));

                        }
                        Connection.Open();
                        durum_aciklama = "EŞLEME HATASI: ";
                        MatchExDevice();
                        SatisAnaEkran.SetFiscalId(Genel.TerminalAyar.FISCALID);
                        lbl_yazarkasadurumu.Text = "YAZAR KASA BAĞLANDI";
                        lbl_yazarkasadurumu.Foreground = Brushes.Red;
                        // A sign-in failure is caught here, so the connected label and the open
                        // connection stay in place.
                        try
                        {
                            CPResponse response = new CPResponse(YazarKasa.StaticPrinter.Printer.SignInCashier(9, "<cashier-password>"));
                        }
                        catch (Exception ex)
                        {
                            JalmevexMessageBox.Alert(ex.Message);

                        }
                    }
                    else
                    {
                        lbl_yazarkasadurumu.Text = "YAZAR KASA BAĞLANDI";
                        lbl_yazarkasadurumu.Foreground = Brushes.Red;
                    }
                }
                catch (Exception ex)
                {
                    JalmevexMessageBox.Alert("Bağlantı Hatası " + "\n" + "İŞLEM BAŞARISIZ: " + durum_aciklama + ex.Message);

                    lbl_yazarkasadurumu.Text = "YAZAR KASA BAĞLANAMADI";
                    lbl_yazarkasadurumu.Foreground = Brushes.Blue;

                }
                // Runs after both success and a caught failure, so the loading panel is always
                // closed once it was opened here.
                Genel.LoadingPanelClose();

            }


        }


        public FP300Service.IConnection Connection
        {
            get
            {
                return conn;
            }
            set
            {
                conn = value;
            }
        }

        public Hugin.POS.CompactPrinter.FP300.ICompactPrinter Printer
        {
            get
            {
                return printer;
            }
        }


        /// <summary>
        /// Skips the first two characters and parses the rest. "XY00001234" gives 1234 and is
        /// accepted, while a remainder of 0 or above 99999999 throws. A string shorter than two
        /// characters or with a non-numeric remainder makes Substring or int.Parse throw.
        /// </summary>
        public static void SetFiscalId(string strId)
        {
            int n = int.Parse(strId.Substring(2));
            if (n == 0 || n > 99999999)
            {
                throw new Exception("Geçersiz mali numara.");
            }
            if (YazarKasa.StaticPrinter.Printer != null)
                YazarKasa.StaticPrinter.Printer.FiscalRegisterNo = strId;
        }

        /// <summary>
        /// Static, so once any window pairs successfully, later connections in the process only
        /// rebind the existing printer object; nothing shown resets it.
        /// </summary>
        static bool isMatchedBefore = false;

        /// <summary>
        /// Builds the DeviceInfo used for pairing. An empty TCP port setting falls back to 4444,
        /// and the terminal number is left-padded with zeros, so "123" becomes "00000123".
        /// </summary>
        void MatchExDevice()
        {

            SatisAnaEkran.SetFiscalId(Genel.TerminalAyar.FISCALID);
            DeviceInfo di = new DeviceInfo();
            di.Brand = "HUGIN";
            di.IP = IPAddress.Parse(YazarKasa.YazarKasa.GetIPAddress());

            di.IPProtocol = IPProtocol.IPV4;
            di.Model = "HUGIN COMPACT";
            di.Port = Convert.ToInt32(Genel.TerminalAyar.TCPPORT == "" ? "4444" : Genel.TerminalAyar.TCPPORT);
            di.TerminalNo = Genel.TerminalAyar.FISCALID.PadLeft(8, '0');

            // The version is the last write date of the running assembly, and the serial is the
            // first eight characters of CreateMD5 applied to GetMBId's result.
            di.Version = (new FileInfo(Assembly.GetExecutingAssembly().Location)).LastWriteTime.ToShortDateString();
            di.SerialNum = YazarKasa.YazarKasa.CreateMD5(YazarKasa.YazarKasa.GetMBId()).Substring(0, 8);

            // When the connection is not open, nothing happens and no error is raised.
            if (conn.IsOpen)
            {
                if (isMatchedBefore)
                {
                    YazarKasa.StaticPrinter.Printer.SetCommObject(conn.ToObject());
                }
                else
                {
                    try
                    {
                        YazarKasa.StaticPrinter.Printer = new CompactPrinter();
                        YazarKasa.StaticPrinter.Printer.FiscalRegisterNo = Genel.TerminalAyar.FISCALID;
                        bool bMatched = YazarKasa.StaticPrinter.Printer.Connect(conn.ToObject(), di);
                        if (!bMatched)
                        {
                            JalmevexMessageBox.Alert("EŞLEME YAPILAMADI");
                            YazarKasa.StaticPrinter.Printer = null;
                            return;
                        }
                        else if (YazarKasa.StaticPrinter.Printer.PrinterBufferSize != conn.BufferSize)
                        {
                            conn.BufferSize = YazarKasa.StaticPrinter.Printer.PrinterBufferSize;
                        }

                        YazarKasa.StaticPrinter.Printer.SetCommObject(conn.ToObject());
                        isMatchedBefore = true;

                    }
                    catch (Exception)
                    {
                        // Clearing the printer before rethrowing means a failed pairing leaves no
                        // half-set printer behind; the caller shows the error.
                        YazarKasa.StaticPrinter.Printer = null;
                        throw;
                    }
                    // Runs after pairing succeeds, but not when it throws or Connect returns false.
                    CPResponse.Bridge = this;

                }

            }
        }


        void timer_Tick(object sender, EventArgs e)
        {
            lbl_tarih_Saat.Text = DateTime.Now.ToString();
        }


        /// <summary>
        /// Builds one tab: the content control, its tab button and the Ekran holding both. It shows
        /// the new content alone in grid_content and marks only the new button active.
        /// </summary>
        public void EkranEkle(bool _isSatis)
        {
            Ekran ekran = new Ekran();
            // The new tab takes the number after the highest open one, so no two open tabs share
            // an ID or a name.
            int ekranNo = ekranlar.Count == 0 ? 1 : ekranlar.Max(a => a.AraSatisEkrani.ID) + 1;
            grid_content.Children.Clear();
            // Every tab gets the same lbl_sonsatis label and the same two serial ports, so tabs
            // share them rather than owning copies.
            AraSatisAlisEkrani ekrani = new AraSatisAlisEkrani(_isSatis, lbl_sonsatis, serial1, serialEkran);
            if (IsSatis)
            {
                // All callers pass IsSatis, so the prefix matches the window mode; with tabs 1 and
                // 2 open, the new one is named "SATIŞ 3".
                ekrani.AraSatisAdi = "SATIŞ " + ekranNo.ToString();
            }
            else
            {
                ekrani.AraSatisAdi = "ALIŞ " + ekranNo.ToString();
            }
            if (Genel.TerminalAyar != null && Genel.TerminalAyar.YazarKasaAktifMi == true)
            {
                ekrani.btn_yazarkasa_baglan.Visibility = Visibility.Visible;
            }
            else
            {
                ekrani.btn_yazarkasa_baglan.Visibility = Visibility.Hidden;

            }
            ekrani.ID = ekranNo;
            ekrani.btn_arasatis.my_Click += Btn_arasatis_my_Click;
            ekrani.btn_arasatis_kapat.my_Click += Btn_arasatis_kapat_my_Click;
            ekrani.btn_yazarkasa_baglan.my_Click += Btn_yazarkasa_baglan_my_Click; ;
            // The close button carries the Ekran so the close handler can find and remove this
            // exact instance; the tab button instead carries the integer ID read back by
            // ekran_gecis_butonu.
            ekrani.btn_arasatis_kapat.Tag = ekran;
            ekran.AraSatisEkrani = ekrani;
            ekrani.Tag = ekran;



            grid_content.Children.Add(ekrani);


            foreach (Ekran x in ekranlar)
            {
                x.EkranButonu.IsAktif = false;
            }
            EkranButton btn_ekran = new EkranButton();
            btn_ekran.Adi = ekrani.AraSatisAdi;
            btn_ekran.IsAktif = true;
            btn_ekran.button.Tag = ekrani.ID;
            btn_ekran.button.Click += ekran_gecis_butonu;
            pencerelistesi.Children.Add(btn_ekran);
            lbl_arasatis_ekran_adi.Text = ekrani.AraSatisAdi;
            ekran.EkranButonu = btn_ekran;



            ekranlar.Add(ekran);
        }


        /// <summary>
        /// Only a dialog result of true triggers a reconnect. Clearing conn first makes
        /// YazarKasaBaglan take the full connect path instead of only updating the label, and
        /// isMatchedBefore keeps the existing printer object.
        /// </summary>
        private void Btn_yazarkasa_baglan_my_Click(object sender, EventArgs e)
        {
            JalmevexPopup window = new JalmevexPopup(new YazarKasaBaglanPopup());
            window.Baslik = "Yazar Kasa Bağlantılar";
            if (window.ShowDialog() == true)
            {
                try
                {
                    if (conn != null)
                        conn.Close();
                    conn = null;
                    YazarKasaBaglan();
                }
                catch (Exception ex)
                {
                    JalmevexMessageBox.Alert(ex.Message);
                }
            }
        }

        private void Btn_arasatis_my_Click(object sender, EventArgs e)
        {
            EkranEkle(IsSatis);
        }

        /// <summary>
        /// The tab button is only collapsed, not removed from pencerelistesi. Its content is nulled
        /// after removal from the set, so every Ekran still in the set keeps non-null content.
        /// </summary>
        public void EkranKapat(Ekran ekran)
        {

            ekranlar.Remove(ekran);
            ekran.AraSatisEkrani = null;
            ekran.EkranButonu.Visibility = Visibility.Collapsed;
            if (ekranlar.Count > 0)
            {
                // HashSet order is unspecified, so the tab shown next is whichever one the set
                // enumerates first.
                EkranGecisYap(ekranlar.First().AraSatisEkrani.ID);

            }
            else
            {
                this.Close();
            }
        }

        private void Btn_arasatis_kapat_my_Click(object sender, EventArgs e)
        {

            myButton btn = (myButton)sender;
            Ekran ekran = (Ekran)btn.Tag;
            // A tab whose total is above zero cannot close; the user must finish or cancel the
            // sale or purchase first.
            if (ekran.AraSatisEkrani.ToplamTutar > 0)
            {
                if (IsSatis)
                {
                    JalmevexMessageBox.Alert("Kapatmadan Önce Satışı İşlemini Tamamlamalı yada İptal Etmelisiniz.");
                }
                else
                {
                    JalmevexMessageBox.Alert("Kapatmadan Önce Alış İşlemini Tamamlamalı yada İptal Etmelisiniz.");
                }
            }
            else
            {
                ekranlar.Remove(ekran);
                ekran.EkranButonu.Visibility = Visibility.Collapsed;
                if (ekranlar.Count > 0)
                {
                    EkranGecisYap(ekranlar.First().AraSatisEkrani.ID);
                }
                else
                {
                    // Only the last tab's close releases the shared device connection; closing
                    // other tabs leaves it open.
                    if (Connection != null)
                    {
                        Connection.Close();
                        Connection = null;
                    }

                    // Admins have the serial ports closed and return to the main menu, which is
                    // opened only if Genel.AnaMenuAcildimi is false; other users get the login
                    // screen shown modally after this window closes.
                    if (Genel.KullaniciAdminMi() == true)
                    {
                        if (serial1.IsOpen == true)
                        {
                            try
                            {
                                // Close and Dispose run in turn on a thread of their own, so the UI
                                // thread does not wait on the port; the lock keeps the Closed
                                // handler from closing the same port meanwhile.
                                System.Threading.Thread t = new System.Threading.Thread(() => { lock (serial1) { serial1.Close(); serial1.Dispose(); } });
                                t.Start();

                            }
                            catch (Exception ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }
                        }

                        if (serialEkran.IsOpen == true)
                        {
                            try
                            {
                                System.Threading.Thread t = new System.Threading.Thread(() => { lock (serialEkran) { serialEkran.Close(); serialEkran.Dispose(); } });
                                t.Start();
                            }
                            catch (Exception ex)
                            {
                                System.Windows.Forms.MessageBox.Show(ex.Message);
                            }
                        }
                        this.Close();
                        if (Genel.AnaMenuAcildimi == false)
                        {
                            AnaMenu am = new AnaMenu();
                            am.Show();
                        }
                    }
                    else
                    {
                        this.Close();
                        LoginScreen ls = new LoginScreen();
                        ls.ShowDialog();
                    }
                }
            }
        }

        /// <summary>
        /// First throws InvalidOperationException when no open tab has this ID. Callers pass IDs
        /// taken from the set or from buttons of tabs still open.
        /// </summary>
        private void EkranGecisYap(int id)
        {
            Ekran ekran = ekranlar.First(a => a.AraSatisEkrani.ID == id);
            grid_content.Children.Clear();
            grid_content.Children.Add(ekran.AraSatisEkrani);
            ekran.AraSatisEkrani.loadwatertext();
            lbl_arasatis_ekran_adi.Text = ekran.AraSatisEkrani.AraSatisAdi;
            // Closes the ekran_layoutlar panel, so picking a tab from it also dismisses it.
            ekran_layoutlar.IsOpen = false;

            foreach (Ekran x in ekranlar)
            {

                x.EkranButonu.IsAktif = false;

            }
            ekran.EkranButonu.IsAktif = true;

        }

        private void ekran_gecis_butonu(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // The Tag is the boxed int set in EkranEkle, so the cast unboxes it directly.
            int id = (int)btn.Tag;
            EkranGecisYap(id);
        }


        private void Aa_Click(object sender, RoutedEventArgs e)
        {

        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {

        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {

        }


        /// <summary>
        /// Links one tab's content control to its button in the tab strip.
        /// </summary>
        public class Ekran
        {
            public AraSatisAlisEkrani AraSatisEkrani { get; set; }
            public EkranButton EkranButonu { get; set; }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Opens the first item of flyoutsControl. If that item is not a Flyout, the as cast
            // yields null and setting IsOpen throws.
            MahApps.Metro.Controls.Flyout flyout = ((flyoutsControl.Items)[0] as MahApps.Metro.Controls.Flyout);
            flyout.IsOpen = true;

        }

        /// <summary>
        /// Opens a new tab in the window's own mode, like the content's own new-tab button.
        /// </summary>
        private void btn_yeni_ara_satis_Click(object sender, RoutedEventArgs e)
        {
            EkranEkle(IsSatis);
        }

        public void Log(string log)
        {
        }

        public void Log()
        {
        }
    }
}
