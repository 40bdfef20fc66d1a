/*
 * Runs a point-of-sale screen in two modes: IsSatis true records retail sales, false records
 * purchases. Products reach SepeturunListesi, mirrored newest-first in SepetLayout, from PLU and
 * category buttons, the search popup or the barcode box, and quantity and price changes are
 * followed by TutarHesapla. ReadIn and WriteData turn serial scale lines into TeraziValue and its
 * stability flags, and EkranaGonder drives a second port for a customer display. Checkout runs
 * through KasaButtonIslem and KasaOperasyonu, the credit-sale handler or split payment, each
 * writing invoice, stock and account records, optionally printing via FisBas, then resetting the
 * account and clearing the basket.
 */
using DevExpress.Xpf.LayoutControl;
using MahApps.Metro.Controls;
using VelteRel.BLL;
using VelteRel.BLL.Base;
using VelteRel.BLL.JalmevexAraclar;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.Report;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Pages;
using VelteRel.Wpf.Popup;
using VelteRel.Wpf.YazarKasa;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using VelteRel.DAL.MyType;
using System.Drawing;
using System.Windows.Forms;
using Window = System.Windows.Window;
using Brushes = System.Windows.Media.Brushes;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using MessageBox = System.Windows.MessageBox;
using TextBlock = System.Windows.Controls.TextBlock;

namespace VelteRel.Wpf.UserControls
{
    /// <summary>
    /// Interaction logic for AraSatisAlisEkrani.xaml
    /// </summary>
    public partial class AraSatisAlisEkrani : System.Windows.Controls.UserControl
    {

        /// <summary>
        /// Holds the UI thread's context captured in the constructor; the scale updates in this
        /// file marshal through Dispatcher instead of this field.
        /// </summary>
        SynchronizationContext synchronizationContext;

        /// <summary>
        /// Signature ReadIn uses to hand one received scale line to WriteData on the UI thread
        /// through Dispatcher.Invoke.
        /// </summary>
        private delegate void UpdateUiTextDelegate(string text);

        /// <summary>
        /// Both SerialPort objects come from the caller and may already be open: this control only
        /// configures and opens the scale port when it is closed, and writes to the display port
        /// only while it is open. lbl_sonsatis belongs to the host and is written by the
        /// SonOdenenTutar setter.
        /// </summary>
        public AraSatisAlisEkrani(bool _isSatis,TextBlock lbl_sonsatis, SerialPort seriport, SerialPort seriEkran)
        {
            // InitializeComponent has to run first because the property setters called below,
            // SeciliVeresiye in particular, write to labels and buttons defined in the XAML.
            InitializeComponent();
            SepeturunListesi = new List<SepetItem>();
            serial1 = seriport;
            serialEkran = seriEkran;
            // IsSatis and Parametreler must be set before SeciliVeresiye = null below, since that
            // setter branches on IsSatis and, in sale mode, substitutes the account returned by
            // Genel.PesinVeresiye().
            IsSatis = _isSatis;
            _lbl_sonsatis = lbl_sonsatis;

            Parametreler = Genel.Parametreler;
            TerminalAyar = Genel.TerminalAyar;
            // In sale mode this null turns into Genel.PesinVeresiye() through the setter, so
            // SeciliVeresiye is not left null there; in purchase mode it stays null and the label
            // says no account is chosen.
            SeciliVeresiye = null;

            PuanKartView.Visibility = Visibility.Collapsed;

            stack_sepet_secili_button.Visibility = Visibility.Collapsed;
            synchronizationContext = SynchronizationContext.Current;
            // loadwatertext, KategoriListesiDoldur, PLUUrunDoldur and KasaDoldur are async void:
            // each returns at its first await, so the three data loads run side by side and the
            // constructor finishes before their buttons exist.
            loadwatertext();
            KategoriListesiDoldur();
            PLUUrunDoldur();
            KasaDoldur();
            txtBarcode.Focus();
            // Purchase mode hides the points and return buttons and always starts on tariff F9
            // (Price1); sale mode starts on the tariff configured in DefaultSatisAlani.
            if (!IsSatis)
            {
                btn_puan_kart.Visibility = Visibility.Collapsed;
                btn_iade_al.Visibility = Visibility.Collapsed;
                btn_arasatis_text.Text = "ARA ALIŞ";
                HangiFiyatTarifesi = "F9";
            }
            else
            {
                if (Parametreler?.DefaultSatisAlani != null)
                {
                    // DefaultSatisAlani 1 gives F9, 2 gives F10, 3 gives F11 and any other value
                    // F12; for example 3 makes new lines take Price3. After a completed sale the
                    // tariff is reset to F10, not to this starting value.
                    HangiFiyatTarifesi = Parametreler.DefaultSatisAlani == 1 ? "F9" :
                        Parametreler.DefaultSatisAlani == 2 ? "F10" :
                            Parametreler.DefaultSatisAlani == 3 ? "F11" : "F12";
                }
                else
                {
                    JalmevexMessageBox.Alert("Lütfen Tanımlar Ekranından Ön Tanımlı Fiyat Seçiniz");
                    HangiFiyatTarifesi = "F10";
                }
            }

            // Any mouse movement pulls focus back to txtBarcode so that scanner input lands in the
            // barcode box; see AraSatis_MouseMove.
            this.MouseMove += AraSatis_MouseMove;
          
            // Hotkeys, the scale port and the LisansKontrol check are deferred to the Loaded event
            // rather than done in the constructor.
            this.Loaded += AraSatis_Loaded;
        }

        /// <summary>
        /// Runs when the control is loaded: checks LisansKontrol, binds the F-key handlers, hides
        /// buttons according to Genel.UygulamaID, and opens the scale port described by
        /// TerminalAyar.
        /// </summary>
        private void AraSatis_Loaded(object sender, RoutedEventArgs e)
        {
            // LisansKontrol receives the last transaction date parsed from the config string; any
            // non-empty result is shown as a message and loading continues regardless.
            var lsn = new Araclar().LisansKontrol(DateTime.Parse(BaseClass.MConfigClass.SonIslemTarihi));
            if (lsn != "")
                MessageBox.Show(lsn);

            // HotKeyPress supplies the command bindings; its F-key events are wired to this
            // screen's handlers below.
            var key = new HotKeyPress();
            this.CommandBindings.AddRange(key.HotKeyPressList());

            // UygulamaID 1 hides the widest set of buttons and 3 a smaller set; any other value
            // keeps every button visible.
            if (Genel.UygulamaID == 1)
            {
                btn_arasatis.Visibility = Visibility.Collapsed;
                btn_parcali_odeme.Visibility = Visibility.Collapsed;
                btn_yazarkasa_baglan.Visibility = Visibility.Collapsed;
                btn_hediye_fisi.Visibility = Visibility.Collapsed;
                btn_stok_girisi.Visibility = Visibility.Collapsed;
                btn_son_fis_yazdir.Visibility = Visibility.Collapsed;
                btn_sepetliste_indirim.Visibility = Visibility.Collapsed;
                btn_sepet_urun_indirim.Visibility = Visibility.Collapsed;
                btn_puan_kart.Visibility = Visibility.Collapsed;
            }

            else if (Genel.UygulamaID == 3)
            {
                btn_yazarkasa_baglan.Visibility = Visibility.Collapsed;
                btn_hediye_fisi.Visibility = Visibility.Collapsed;
                btn_sepetliste_indirim.Visibility = Visibility.Collapsed;
                btn_sepet_urun_indirim.Visibility = Visibility.Collapsed;
                btn_puan_kart.Visibility = Visibility.Collapsed;
            }

            // F9 (switch every line to Price1) is bound only for admin users, while F1, F2, F3 and
            // F10 to F12 are bound for everyone.
            if (Genel.KullaniciAdminMi())
            {
                key.F9_Press += Press_F9_Press;
            }
            key.F1_Press += Press_F1_Press;
            key.F2_Press += Press_F2_Press;
            // F3 opens the same account picker as the account button.
            key.F3_Press += btn_veresiye_my_Click;

            // F4 points-card selection exists only in sale mode. DefaultCari is taken here from
            // SeciliVeresiye, which the constructor has already set to the PesinVeresiye account,
            // and FisBas prints a balance only for accounts other than DefaultCari.
            if (IsSatis)
            {
                key.F4_Press += btn_puan_kart_Click;
                DefaultCari = SeciliVeresiye;
            }

            key.F10_Press += Key_F10_Press;
            key.F11_Press += Key_F11_Press;
            key.F12_Press += Key_F12_Press;

            // Stability starts false, so products marked IsTerazi go through the quantity popup
            // until a stable reading has been parsed.
            Terazi1Sabitmi = false;


            // Reads a fresh parameter row instead of the Parametreler snapshot for TeraziGoster;
            // only an explicit false hides the weight box, while null keeps it visible.
            MX_Parameters parametreler = new BllParametreler().GetAll().FirstOrDefault();
            if (parametreler.TeraziGoster != null && parametreler.TeraziGoster == false)
            {
                txt_terazi.Visibility = Visibility.Hidden;
            }

            // Nothing about the scale is set up when TeraziPort is null, so terazi1flag keeps its
            // default false and weighed products use the popup.
            if (TerminalAyar.TeraziPort != null)
            {
                // Port settings are applied only while the port is closed; an already open shared
                // port is used as it is. The line is 9600 baud, 8 data bits, no parity and one
                // stop bit, with no handshake for TEM_EGE_TB and RTS handshake for every other
                // scale type.
                if (!serial1.IsOpen)
                {
                    serial1.PortName = TerminalAyar.TeraziPort;
                    serial1.BaudRate = 9600;
                    if (TerminalAyar.TeraziTuru == "TEM_EGE_TB")
                        serial1.Handshake = Handshake.None;
                    else
                        serial1.Handshake = Handshake.RequestToSend;
                    serial1.Parity = Parity.None;
                    serial1.DataBits = 8;
                    serial1.StopBits = StopBits.One;
                }

               
                try
                {
                    // ReadIn is attached only when the port is actually open; a failed Open shows
                    // the port name and clears terazi1flag so weighed products fall back to manual
                    // entry.
                    if (!serial1.IsOpen)
                    {
                        serial1.Open();
                    }
                    if (serial1.IsOpen)
                    {
                        serial1.DataReceived += ReadIn;
                    }
                }
                catch (Exception)
                {
                    JalmevexMessageBox.Alert(TerminalAyar.TeraziPort + " Port AÇILAMADI");
                    terazi1flag = false;
                }
            }

        }

        /// <summary>
        /// Runs on the SerialPort's event thread, not the UI thread. ReadLine blocks until a
        /// newline arrives, then the line is passed synchronously to WriteData at Send priority
        /// because WriteData touches txt_terazi and the scale fields. Exceptions raised here are
        /// discarded, so a bad frame leaves the last reading in place.
        /// </summary>
        private void ReadIn(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                string message = serial1.ReadLine();
                Dispatcher.Invoke(DispatcherPriority.Send,
                    new UpdateUiTextDelegate(WriteData), message);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Parses one scale line according to TerminalAyar.TeraziTuru and updates txt_terazi,
        /// TeraziValue, terazi1flag and Terazi1Sabitmi. Only a parsed stable reading sets both
        /// flags true, which SepeteUrunEkle and the line scale button require before they use
        /// TeraziValue. Lines whose start matches no branch change nothing.
        /// </summary>
        private void WriteData(string message)
        {
            // For CAS or an unset type, a leading S marks a stable weight and a leading U an
            // unstable one.
            if (TerminalAyar.TeraziTuru?.ToUpper() == "CAS" || TerminalAyar.TeraziTuru == null ) //STABIL
            {
                if (message.Substring(0, 1) == "S")
                {

                    txt_terazi.Background = System.Windows.Media.Brushes.LightGreen;
                    txt_terazi.Foreground = System.Windows.Media.Brushes.Black;
                    string r = message.Trim('S').Trim('U').Trim().ToLower().Replace("kg", "").Replace(".", ",").Replace(" ", "");
                    try
                    {
                        TeraziValue = Convert.ToDouble(r);
                        txt_terazi.Text = TeraziValue.ToString() + "Kg";
                        terazi1flag = true;
                        Terazi1Sabitmi = true;
                    }
                    catch (Exception ex)
                    {
                        // A stable but unreadable line zeroes TeraziValue and clears both flags,
                        // so a weighed product added now goes through the quantity popup.
                        TeraziValue = 0;
                        txt_terazi.Text = "HATA";
                        terazi1flag = false;
                        Terazi1Sabitmi = false;
                    }
                }

                // Unstable readings are shown in red but never stored in TeraziValue, and they
                // clear terazi1flag, so products wait for the next stable line or fall back to the
                // popup.
                if (message.Substring(0, 1) == "U")
                {

                    txt_terazi.Background = System.Windows.Media.Brushes.Red;
                    txt_terazi.Foreground = System.Windows.Media.Brushes.White;
                    string r = message.Trim('S').Trim('U').Trim().ToLower().Replace("kg", "").Replace(".", ",").Replace(" ", "");
                    try
                    {
                        var gelen = Convert.ToDouble(r);
                        txt_terazi.Text = gelen.ToString() + "Kg";
                        terazi1flag = false;
                        Terazi1Sabitmi = false;
                    }
                    catch (Exception ex)
                    {
                        terazi1flag = false;
                        txt_terazi.Text = "HATA";
                        Terazi1Sabitmi = false;
                    }
                }
            }
            else if (TerminalAyar.TeraziTuru == "TEM")  //TARTI PAKETLİ GELİYOR
            {
                // TEM lines that start with ST carry a stable weight in the seven characters from
                // index 8, with the dot turned into a comma. Lines with any other start are
                // ignored, so the flags keep their last values.
                if (message.Substring(0, 2) == "ST")
                {

                    txt_terazi.Background = System.Windows.Media.Brushes.LightGreen;
                    txt_terazi.Foreground = System.Windows.Media.Brushes.White;
                    string r = message.Substring(8, 7).Replace(".", ",");
                    try
                    {
                        TeraziValue = Convert.ToDouble(r);
                        txt_terazi.Text = TeraziValue.ToString() + "Kg";
                        terazi1flag = true;
                        Terazi1Sabitmi = true;
                    }
                    catch (Exception ex)
                    {
                        terazi1flag = false;
                        txt_terazi.Text = "HATA";
                        Terazi1Sabitmi = false;
                    }
                }
            }
            else if(TerminalAyar.TeraziTuru == "TEM_EGE_TB")  //TARTI PAKETLİ GELİYOR
            {
                // TEM_EGE_TB lines start with + for a reading; the first nine characters are
                // stripped of spaces and the sign. Example: "+ 0.750  " becomes "0,750", read as
                // 0.75 under a comma-decimal culture.
                if (message.Substring(0, 1) == "+")
                {

                    txt_terazi.Background = System.Windows.Media.Brushes.LightGreen;
                    txt_terazi.Foreground = System.Windows.Media.Brushes.White;
                    
                    try
                    {
                        var indeks = message.Substring(0, 9).Replace(".", ",").Replace(" ", "").Replace("+", "");
                        TeraziValue = Convert.ToDouble(indeks);
                        txt_terazi.Text = TeraziValue.ToString() + "Kg";
                        terazi1flag = true;
                        Terazi1Sabitmi = true;
                    }
                    catch (Exception ex)
                    {
                        terazi1flag = false;
                        txt_terazi.Text = "HATA";
                        Terazi1Sabitmi = false;
                    }
                }
            }
        }


        #region TeraziIşlemleri
        /// <summary>
        /// Loop that reads the scale port directly while terazi1flag stays true, applying the same
        /// S/U parsing as the CAS branch of WriteData through BeginInvoke. It never sets
        /// terazi1flag itself, so the loop ends only when another path clears the flag.
        /// </summary>
        private void Handle()
        {
            while (terazi1flag)
            {
                if (serial1.IsOpen)
                {
                    try
                    {
                        // ReadLine blocks this thread; the UI update is queued with BeginInvoke so
                        // the loop can go straight back to reading the next line.
                        string message = (string)serial1.ReadLine();
                        Dispatcher.BeginInvoke(new Action(() =>
                        {

                            if (message.Substring(0, 1) == "S")
                            {

                                txt_terazi.Background = System.Windows.Media.Brushes.LightGreen;
                                txt_terazi.Foreground = System.Windows.Media.Brushes.Black;
                                string r = message.Trim('S').Trim('U').Trim().ToLower().Replace("kg", "").Replace(".", ",").Replace(" ", "");
                                try
                                {
                                    TeraziValue = Convert.ToDouble(r);
                                    txt_terazi.Text = TeraziValue.ToString() + "Kg";
                                    Terazi1Sabitmi = true;
                                }
                                catch (Exception ex)
                                {
                                    TeraziValue = 0;
                                    txt_terazi.Text = "HATA";
                                    Terazi1Sabitmi = false;
                                }
                            }

                            if (message.Substring(0, 1) == "U")
                            {

                                txt_terazi.Background = System.Windows.Media.Brushes.Red;
                                txt_terazi.Foreground = System.Windows.Media.Brushes.White;
                                string r = message.Trim('S').Trim('U').Trim().ToLower().Replace("kg", "").Replace(".", ",").Replace(" ", "");
                                try
                                {
                                    var gelen = Convert.ToDouble(r);
                                    txt_terazi.Text = gelen.ToString() + "Kg";
                                    Terazi1Sabitmi = false;
                                }
                                catch (Exception ex)
                                {
                                    txt_terazi.Text = "HATA";
                                    Terazi1Sabitmi = false;
                                }
                            }
                        }));

                    }
                    catch (Exception ex)
                    {
                        // A read failure is shown in full and the loop carries on with the next
                        // line.
                        MessageBox.Show(ex.ToString());
                    }

                }
            }
        }

        #endregion

        #region HotKeyPress

        /// <summary>
        /// F2 pays with the second register in kasalistesi order, and only while the PesinVeresiye
        /// account is selected; with any other account it does nothing. Fewer than two registers
        /// gives an alert.
        /// </summary>
        private void Press_F2_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (kasalistesi.Count >= 2)
            {
                if (SeciliVeresiye.LogicalRef == Genel.PesinVeresiye().LogicalRef)
                {
                    odemeSekli = kasalistesi[1].Name;
                    KasaButtonIslem(kasalistesi[1]);
                }
            }
            else
            {
                JalmevexMessageBox.Alert("2. Kasa Bulunamadı");
            }
        }

        /// <summary>
        /// Same as F2 with the first register; an empty register list gives no message.
        /// </summary>
        private void Press_F1_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (kasalistesi.Count >= 1)
            {
                if (SeciliVeresiye.LogicalRef == Genel.PesinVeresiye().LogicalRef)
                {
                    odemeSekli = kasalistesi[0].Name;
                    KasaButtonIslem(kasalistesi[0]);
                }
            }
        }

        /// <summary>
        /// Switching tariff re-prices every line from Price1 (null counts as 0) and drops per-line
        /// discounts before totals are recomputed; lines added later also take Price1 through
        /// HangiFiyatTarifesi.
        /// </summary>
        private void Press_F9_Press(object sender, ExecutedRoutedEventArgs e)
        {
            HangiFiyatTarifesi = "F9";
            foreach (var item in SepeturunListesi)
            {
                MX_001_ITEMS urun = (MX_001_ITEMS)item.Tag;
                item.IskontoOrani = 0;
                item.IskontoTutar = 0;
                item.BirimFiyatAyarla(urun.Price1.GetValueOrDefault());
            }
            TutarHesapla();
        }

        /// <summary>
        /// Closes the product search popup when it is open; otherwise asks the hosting
        /// SatisAnaEkran to close this screen, identified by the Ekran value stored in Tag.
        /// </summary>
        private void Press_ESC_Press(object sender, ExecutedRoutedEventArgs e)
        {
            if (urunarama_layout.IsOpen)
            {
                urunarama_layout.IsOpen = false;
            }
            else
            {
                var parent = (SatisAnaEkran)Window.GetWindow(this);
                parent.EkranKapat((SatisAnaEkran.Ekran)this.Tag);
            }
        }

        /// <summary>
        /// Same re-pricing as F9, using Price2.
        /// </summary>
        private void Key_F10_Press(object sender, ExecutedRoutedEventArgs e)
        {
            HangiFiyatTarifesi = "F10";
            foreach (var item in SepeturunListesi)
            {
                MX_001_ITEMS urun = (MX_001_ITEMS)item.Tag;
                item.IskontoOrani = 0;
                item.IskontoTutar = 0;
                item.BirimFiyatAyarla(urun.Price2.GetValueOrDefault());
            }
            TutarHesapla();
        }

        /// <summary>
        /// Same re-pricing as F9, using Price3.
        /// </summary>
        private void Key_F11_Press(object sender, ExecutedRoutedEventArgs e)
        {
            HangiFiyatTarifesi = "F11";
            foreach (var item in SepeturunListesi)
            {
                MX_001_ITEMS urun = (MX_001_ITEMS)item.Tag;
                item.IskontoOrani = 0;
                item.IskontoTutar = 0;
                item.BirimFiyatAyarla(urun.Price3.GetValueOrDefault());
            }
            TutarHesapla();
        }

        /// <summary>
        /// Same re-pricing as F9, using Price4.
        /// </summary>
        private void Key_F12_Press(object sender, RoutedEventArgs e)
        {
            HangiFiyatTarifesi = "F12";
            foreach (var item in SepeturunListesi)
            {
                MX_001_ITEMS urun = (MX_001_ITEMS)item.Tag;
                item.IskontoOrani = 0;
                item.IskontoTutar = 0;
                item.BirimFiyatAyarla(urun.Price4.GetValueOrDefault());
            }

            TutarHesapla();
        }


        #endregion
        /// <summary>
        /// Keeps keyboard focus in txtBarcode whenever the mouse moves, except while the search
        /// popup is open and needs focus for typing.
        /// </summary>
        private void AraSatis_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (!urunarama_layout.IsOpen)
            {
                txtBarcode.Focus();

            }
        }

        /// <summary>
        /// Loads the registers with OdemeTipi true on a worker thread, then, back on the UI thread,
        /// adds one KasaButton per register in list order, which is also the order F1 and F2 use.
        /// Until the load finishes kasalistesi is the empty initial list, so F1 and F2 find no
        /// register.
        /// </summary>
        private async void KasaDoldur()
        {
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                kasalistesi = new BllKasalar().GetAll_AsNoTracking(a => a.OdemeTipi == true).ToList();
            });
            Genel.LoadingPanelClose();

            foreach (var item in kasalistesi)
            {
                KasaButton btn_kasa = new KasaButton();
                btn_kasa.Margin = new Thickness(3);
                btn_kasa.Kasa = item;
                // The register is stored in the inner button's Tag because Btn_nakit_my_Click
                // receives that inner button as its sender.
                btn_kasa.btn_nakit.Tag = item;
                btn_kasa.btn_nakit.my_Click += Btn_nakit_my_Click;
                stack_kasa_butonlar.Children.Add(btn_kasa);
            }

        }
        /// <summary>
        /// Set by the salesperson popup during checkout and passed to stock movements and slips;
        /// nothing in this file clears it after a sale, so the next sale keeps it unless the popup
        /// runs again.
        /// </summary>
        public MX_001_Saticilar SeciliSatisiDanismani { get; set; }
        /// <summary>
        /// A register button starts checkout only when the basket has lines; the customer display
        /// is cleared in both cases.
        /// </summary>
        private void Btn_nakit_my_Click(object sender, EventArgs e)
        {
            if (SepeturunListesi.Count != 0)
            {
                myButton btn = (myButton)sender;
                MX_001_Kasa kasa = (MX_001_Kasa)btn.Tag;
                odemeSekli = kasa.Name;
                KasaButtonIslem(kasa);
            }

            EkranaGonder("", "CLR");
        }

        /// <summary>
        /// Checkout through one register. When the selected account's LogicalRef equals
        /// Parametreler.PesinSatisHesabi, the lines and payment may be sent to the printer behind
        /// StaticPrinter.Printer before KasaOperasyonu writes the records; any other account goes
        /// to KasaOperasyonu directly. fisbasildimi is raised once item lines are on the printer
        /// and is lowered again on every path through this method.
        /// </summary>
        public void KasaButtonIslem(MX_001_Kasa kasa)
        {
            if (Parametreler.PesinSatisHesabi == SeciliVeresiye.LogicalRef)
            {
                // Totals of 900 or more skip the printer entirely after a warning message, and the
                // sale is still recorded by KasaOperasyonu.
                if (toplamtutar < 900)
                {
                    bool yazarkasayaGonder = true;
                    // Without TerminalAyar, or with YazarKasaSurekliGondersin set, the receipt is
                    // sent without asking; otherwise the cashier chooses with a Yes/No box.
                    if (TerminalAyar != null)
                    {
                        if (!TerminalAyar.YazarKasaSurekliGondersin)
                        {
                            if (MessageBox.Show("Yazarkasa'ya Fiş Gönderilsinmi?", "Uyarı", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                            {
                                yazarkasayaGonder = true;
                            }
                            else
                            {
                                yazarkasayaGonder = false;
                            }
                        }
                    }

                    if (yazarkasayaGonder)
                    {
                        // The document header is printed only when a printer object exists; the
                        // item lines below go through Printer?. and are skipped without error when
                        // it is null.
                        if (TerminalAyar != null && TerminalAyar.YazarKasaAktifMi && StaticPrinter.Printer != null)
                        {
                            FP300Service.CPResponse baslikResponse = new FP300Service.CPResponse(StaticPrinter.Printer.PrintDocumentHeader());
                        }

                        if (TerminalAyar != null && TerminalAyar.YazarKasaAktifMi && !fisbasildimi)
                        {
                            // A new receipt starts its return adjustment from zero.
                            ToplamIade = 0;
                            foreach (var sepetItem in SepeturunListesi)
                            {
                                decimal miktar = 0;
                                if (sepetItem.Miktar > 0)
                                {
                                    // Quantities are cut, not rounded, to two decimals before
                                    // printing: 2.345 is sent as 2.34. Lines with zero quantity
                                    // take the else branch and add nothing.
                                    miktar = Math.Truncate(sepetItem.Miktar * 100) / 100;
                                    var data = StaticPrinter.Printer?.PrintItem(0, miktar, sepetItem.BirimFiyati, YazarKasa.YazarKasa.FixTurkishUpperCase(sepetItem.UrunAdi), Genel.RandomString(5), Convert.ToInt32(sepetItem.KdvGrup), 1);
                                }
                                else
                                {
                                    // Negative (return) lines are not printed as items; their
                                    // value is summed into ToplamIade. Example: Miktar -1.5 at
                                    // unit price 20 gives -1 * -150 / 100 = 1.5 and adds 30.
                                    miktar = -1 * Math.Truncate(sepetItem.Miktar * 100) / 100;
                                    decimal iadeTutari = miktar * sepetItem.BirimFiyati;
                                    ToplamIade += iadeTutari;
                                }
                            }
                            fisbasildimi = true;
                        }

                        // A register named "pos" in any letter case takes the card path unless
                        // TerminalAyar.TCPMi is set; on TCP terminals it is handled like every
                        // other register below.
                        if (kasa.Name.ToLower() == "pos" && TerminalAyar != null && !TerminalAyar.TCPMi)
                        {
                            if (TerminalAyar != null && TerminalAyar.YazarKasaAktifMi)
                            {
                                // KrediKartiOdeme voids the open receipt itself when the card
                                // popup is cancelled, so on false only fisbasildimi is reset,
                                // nothing is recorded and the basket stays for another attempt.
                                if (KrediKartiOdeme(toplamtutar))
                                {
                                    var kapat = StaticPrinter.Printer?.CloseReceipt(false);
                                    KasaOperasyonu(kasa);
                                    fisbasildimi = false;
                                }
                                else
                                {
                                    fisbasildimi = false;
                                }
                            }
                            else
                            {
                                KasaOperasyonu(kasa);
                                fisbasildimi = false;
                            }
                        }
                        else
                        {
                            if (TerminalAyar != null && TerminalAyar.YazarKasaAktifMi)
                            {
                                // Non-card payment sends a subtotal, the return adjustment, the
                                // payment for the full total and the close. YazarKasaIndex holds
                                // "type|index", so "1|0" gives paymentType 1 and paymentIndex 0;
                                // without it the defaults 0 and -1 are sent.
                                var araToplam = StaticPrinter.Printer?.PrintSubtotal(false);
                                decimal odenecekTutar = toplamtutar;
                                int paymentType = 0;
                                int paymentIndex = -1;
                                if (kasa.YazarKasaIndex != null)
                                {
                                    paymentType = Convert.ToInt32(kasa.YazarKasaIndex.Split('|')[0]);
                                    paymentIndex = Convert.ToInt32(kasa.YazarKasaIndex.Split('|')[1]);
                                }

                                // A total of zero or less sends no adjustment, payment or close to
                                // the printer.
                                if (odenecekTutar > 0)
                                {
                                    FP300Service.CPResponse indirimResponse = new FP300Service.CPResponse(StaticPrinter.Printer?.PrintAdjustment(2, ToplamIade, 0));
                                    var odeme = StaticPrinter.Printer?.PrintPayment(paymentType, paymentIndex, odenecekTutar);
                                    var kapat = StaticPrinter.Printer?.CloseReceipt(false);
                                }
                            }
                            // KasaOperasyonu runs here for every non-card register, with the
                            // printer enabled or not.
                            KasaOperasyonu(kasa);
                            fisbasildimi = false;
                        }
                    }
                    else
                    {
                        KasaOperasyonu(kasa);
                        fisbasildimi = false;
                    }
                }
                else
                {
                    MessageBox.Show("Perakende Satış Fişi Yasal Tutarını Aşmanız Sebebi İle Satış Gerçekleşecek, Fakat Yazarkasaya Fiş Gönderilmeyecektir. Faturalama işlemini Yapmayı Unutmayınız!");
                    KasaOperasyonu(kasa);
                    fisbasildimi = false;
                }
            }
            else
            {
                // Accounts other than PesinSatisHesabi skip the printer. The null case can only
                // occur in purchase mode, because in sale mode the SeciliVeresiye setter replaces
                // null with the PesinVeresiye account.
                if (seciliveresiye != null)
                {
                    KasaOperasyonu(kasa);
                    fisbasildimi = false;
                }
                else
                {
                    MessageBox.Show("Cari seçiniz!");
                }
                fisbasildimi = false;
            }
        }

        /// <summary>
        /// Writes the records for a paid sale or purchase and resets the screen. satisDevamEdiyor
        /// is raised before the first await and lowered at the end, so a second click while records
        /// are being written returns at once instead of saving the basket twice. On success the
        /// paid total goes to SonOdenenTutar, the account resets and the basket is cleared; on
        /// cancel or an empty basket the basket is kept.
        /// </summary>
        private async void KasaOperasyonu(MX_001_Kasa kasa)
        {
            if (satisDevamEdiyor)
            {
                return;
            }

            satisDevamEdiyor = true;
            var operasyon = false;
            MX_001_INVOICE fatura = new MX_001_INVOICE();
            Genel.LoadingPanelOpen();
            if (SepeturunListesi.Count != 0)
            {
                // sepetlistesi refers to the same list object as SepeturunListesi, so the basket
                // must not change until the records below are written.
                var sepetlistesi = SepeturunListesi;
                if (IsSatis)
                {
                    bool saveoperasyonu = true;

                    // With salesperson tracking on, cancelling the popup leaves saveoperasyonu
                    // false, so nothing is saved and the basket stays as it is.
                    if (Parametreler.SaticiDanismaniTakip == true)
                    {
                        saveoperasyonu = false;
                        Opacity = 0.9;
                        var popup = new JalmevexPopup(new SatisDanismaniSecPopup());
                        popup.Baslik = "Satış Danışmanı Seçiniz";
                        popup.ShowDialog();

                        if (popup.DialogResult == true)
                        {
                            SeciliSatisiDanismani = popup.SeciliSatisDanismani;
                            saveoperasyonu = true;
                        }
                        Opacity = 1;
                    }

                    if (saveoperasyonu)
                    {
                        // The points amount and rate are read on the UI thread before the worker
                        // starts, because PuanKartView is a UI element.
                        decimal puantutari = PuanKartView.PuanTutar;
                        decimal puanorani = Parametreler.PuanOrani.GetValueOrDefault();

                        await Task.Factory.StartNew(() =>
                        {
                            // Sale records in order: the retail receipt invoice, stock-out
                            // movements, an account debit and an equal cash-collection credit, a
                            // register receipt for the same total, and points when SeciliPuanKarti
                            // is set. The later calls take the invoice returned by FaturaOlustur,
                            // so it has to come first.
                            fatura = Genel.FaturaOlustur(FaturaBelgeTurleri.PerakendeSatisFisi, SeciliVeresiye, sepetlistesi, kasa, false);
                            Genel.StokHareketleriOlustur(Sign.Cikis, StokHareketIslemTuru.Satis, fatura, SeciliVeresiye, sepetlistesi, SeciliSatisiDanismani);
                            var borc = Genel.CariHareketOlustur(CariHareketIslemTuru.PerakendeSatis, Sign.Giris, fatura, SeciliVeresiye, sepetlistesi.Sum(a => a.Tutar));
                            var odeme = Genel.CariHareketOlustur(CariHareketIslemTuru.NakitTahsilat, Sign.Cikis, fatura, SeciliVeresiye, sepetlistesi.Sum(a => a.Tutar));
                            var kasahareketi = Genel.KasaHareketiOlustur(Sign.Giris, KasaHareketiIslemTuru.NakitTahsilat, fatura, kasa.LogicalRef, SeciliVeresiye, sepetlistesi.Sum(a => a.Tutar));
                            if (SeciliPuanKarti != null)
                            {
                                var puanekle = Genel.PuanOlustur(SeciliPuanKarti, fatura.BelgeNo, puantutari, puanorani, "", DAL.Enums.Sign.Giris);
                            }
                        });
                        operasyon = true;
                    }
                }
                else
                {
                    // Purchases need a supplier account. These records are written on the UI
                    // thread and mirror the sale records with opposite Sign values: invoice,
                    // stock-in movements, MalAlis and NakitOdeme account movements and a register
                    // outflow.
                    if (SeciliVeresiye == null)
                    {
                        JalmevexMessageBox.Alert("Lütfen Cari Hesap Seçiniz!");
                    }
                    else
                    {
                        fatura = Genel.FaturaOlustur(FaturaBelgeTurleri.MalAlimFaturasi, SeciliVeresiye, sepetlistesi, kasa, false);
                        Genel.StokHareketleriOlustur(Sign.Giris, StokHareketIslemTuru.Alis, fatura, SeciliVeresiye, sepetlistesi, SeciliSatisiDanismani);
                        var carihareket1 = Genel.CariHareketOlustur(CariHareketIslemTuru.MalAlis, Sign.Cikis, fatura, SeciliVeresiye, sepetlistesi.Sum(a => a.Tutar));
                        var carihareket2 = Genel.CariHareketOlustur(CariHareketIslemTuru.NakitOdeme, Sign.Giris, fatura, SeciliVeresiye, sepetlistesi.Sum(a => a.Tutar));
                        var kasahareketi = Genel.KasaHareketiOlustur(Sign.Cikis, KasaHareketiIslemTuru.NakitOdeme, fatura, kasa.LogicalRef, SeciliVeresiye, sepetlistesi.Sum(a => a.Tutar));

                        // Sets Price1 from the purchase: line total divided by quantity, so 4
                        // units for 50 sets Price1 to 12.5. When a product appears on several
                        // lines only its first line is used.
                        if (Parametreler.AlisFiyatiniSonSatinalmadanAl == true)
                        {
                            // The products are fetched in one query by the ids on the lines; each
                            // updated product is then saved on its own worker task, one after
                            // another.
                            var urunids = sepetlistesi.Select(a => a.UrunId).ToList();
                            var urunlistesi = new BllStokKartlari().GetAll_AsNoTracking(a => urunids.Contains(a.LogicalRef));
                            foreach (var urun in urunlistesi)
                            {
                                var tutar = sepetlistesi.FirstOrDefault(a => a.UrunId == urun.LogicalRef)?.Tutar;
                                var miktar = sepetlistesi.FirstOrDefault(a => a.UrunId == urun.LogicalRef)?.Miktar;
                                urun.Price1 = (tutar / miktar).GetValueOrDefault();
                                urun.FiyatDegisimTarihi = DateTime.Now;
                                await Task.Factory.StartNew(() =>
                                {
                                    new BllStokKartlari().Guncelle(urun);
                                });
                            }
                        }

                        operasyon = true;
                    }
                }
            }
            else
            {
                JalmevexMessageBox.Alert("Lütfen Ürün Ekleyiniz");
            }
            // The loading panel is closed before the follow-up popups so the cashier can use them.
            Genel.LoadingPanelClose();

            if (operasyon)
            {
                if (IsSatis)
                {
                    // With SatisSonrasiCariEkleme on, an empty account form opens after each sale;
                    // its result is not used here.
                    if (Parametreler.SatisSonrasiCariEkleme == true)
                    {
                        Opacity = 0.9;
                        var popup = new JalmevexPopup(new CariKartiTanimlamaPopup(null, false));
                        popup.Baslik = "Cari Ekleme Formu";
                        popup.ShowDialog();

                        Opacity = 1;
                    }

                    // FisBas copies the basket lines and totals before its first await, so it must
                    // be called before SepetTemize clears them below.
                    if (TerminalAyar.DevamliFisBasilsinMi)
                    {
                        FisBas(fatura.BelgeNo, SeciliVeresiye, "");
                    }
                    // After a sale the tariff returns to F10 and after a purchase to F9, not to
                    // the starting tariff chosen in the constructor.
                    HangiFiyatTarifesi = "F10";
                }
                else
                {
                    HangiFiyatTarifesi = "F9";
                }
                // The paid total must be read before SepetTemize(false) empties SepeturunListesi;
                // with log false SepetTemize clears the list without awaiting anything.
                SonOdenenTutar = SepeturunListesi.Sum(p => p.Tutar);
                // Resetting to null puts the PesinVeresiye account back in sale mode.
                SeciliVeresiye = null;
                SepetTemize(false);
            }
            satisDevamEdiyor = false;
        }

        /// <summary>
        /// The last receipt report FisBas built; it is set inside FisBas once the document has been
        /// created.
        /// </summary>
        public VelteRel.Report.SepetdekiUrunlerFisiReport SonYazdirilanFis { get; set; }

        /// <summary>
        /// The basket line picked for per-line actions. Assigning a line sets its IsSecilimi,
        /// clears the flag on the previous line, shows the line button bar (with the scale button
        /// only for IsTerazi products) and hides the normal bar; assigning null reverses this. The
        /// null branch reads secilisepet, so a line must already be selected when null is assigned.
        /// </summary>
        public SepetItem SeciliSepetItem
        {
            get { return secilisepet; }
            set
            {
                if (value == null)
                {
                    secilisepet.IsSecilimi = false;
                    stack_sepet_secili_button.Visibility = Visibility.Collapsed;
                    stack_normal_butonlar.Visibility = Visibility.Visible;
                    secilisepet = value;
                }
                else
                {
                    if (secilisepet != null)
                    {
                        secilisepet.IsSecilimi = false;
                    }

                    secilisepet = value;
                    secilisepet.IsSecilimi = true;
                    // Tag holds the product entity the line was built from.
                    MX_001_ITEMS item = (MX_001_ITEMS)secilisepet.Tag;
                    if (item.IsTerazi != null && item.IsTerazi == true)
                    {
                        btn_sepet_urun_terazi.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        btn_sepet_urun_terazi.Visibility = Visibility.Collapsed;
                    }

                    stack_sepet_secili_button.Visibility = Visibility.Visible;
                    stack_normal_butonlar.Visibility = Visibility.Collapsed;
                }
            }

        }

        /// <summary>
        /// Account for which FisBas prints no balance; set on load in sale mode and by the
        /// split-payment handler when it is still null.
        /// </summary>
        public Vw_Cariler DefaultCari { get; set; }
        /// <summary>
        /// Selected customer or supplier account. Assigning null in sale mode re-enters the setter
        /// with Genel.PesinVeresiye(), so that account is the fallback; in purchase mode null means
        /// no account. A named account is shown in red, swaps the register buttons for the credit
        /// button in sale mode, and becomes SeciliPuanKarti when it has a card number.
        /// </summary>
        public Vw_Cariler SeciliVeresiye
        {
            get { return seciliveresiye; }
            set
            {
                seciliveresiye = value;
                if (seciliveresiye == null)
                {
                    if (IsSatis)
                    {
                        // Re-enters this setter with a non-null value, so the else branch runs
                        // first for the PesinVeresiye account; this branch then finishes by
                        // setting the label colour to black and hiding the cancel button.
                        SeciliVeresiye = Genel.PesinVeresiye();
                        lbl_veresiye.Label = seciliveresiye.Definition_;

                    }
                    else
                    {
                        btn_veresiye_satis_yap.Visibility = Visibility.Collapsed;
                        lbl_veresiye.Label = "Veresiye Seçilmemiş";
                    }
                    lbl_veresiye.Foreground = Brushes.Black;

                    btn_veresiye_iptal.Visibility = Visibility.Hidden;

                }
                else
                {
                    if (IsSatis)
                    {
                        // The PesinVeresiye account pays through the register buttons; every other
                        // account hides them and pays through btn_veresiye_satis_yap instead.
                        if (seciliveresiye.LogicalRef == Genel.PesinVeresiye().LogicalRef)
                        {
                            lbl_veresiye.Label = seciliveresiye.Definition_;
                            btn_veresiye_satis_yap.Visibility = Visibility.Collapsed;

                            stack_kasa_butonlar.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            // The risk text is shown unless RiskAsimiKontrol is null or 3; for a
                            // limit of 1000 and a balance of 800 it shows the limit and the 200
                            // still available, both formatted by ToPara.
                            lbl_veresiye.Label = seciliveresiye.Definition_ + (Parametreler.RiskAsimiKontrol == null || Parametreler.RiskAsimiKontrol == 3? "": "  --> RİSK LİMİTİ=" + seciliveresiye.RiskLimiti.ToPara() + " / " + (seciliveresiye.RiskLimiti - seciliveresiye.Bakiyesi).ToPara());

                            btn_veresiye_satis_yap.Visibility = Visibility.Visible;

                            stack_kasa_butonlar.Visibility = Visibility.Collapsed;
                            lbl_veresiye.Foreground = Brushes.Red;

                            btn_veresiye_iptal.Visibility = Visibility.Visible;

                        }
                        // An account whose PuanCardNumber passes NullorEmtyCheck also becomes
                        // SeciliPuanKarti; otherwise any earlier card is dropped.
                        if (seciliveresiye.PuanCardNumber.NullorEmtyCheck())
                        {
                            SeciliPuanKarti = seciliveresiye;
                        }
                        else
                        {
                            SeciliPuanKarti = null;
                        }
                    }
                    else
                    {
                        // The PesinVeresiye account cannot be the supplier of a purchase; choosing
                        // it only shows an alert.
                        if (seciliveresiye.LogicalRef == Genel.PesinVeresiye().LogicalRef)
                        {
                            JalmevexMessageBox.Alert("Satış Hesabından Satın Alma Yapılamaz..");
                        }
                        else
                        {
                            lbl_veresiye.Label = seciliveresiye.Definition_;
                            lbl_veresiye.Foreground = Brushes.Red;

                            btn_veresiye_iptal.Visibility = Visibility.Visible;
                            btn_veresiye_satis_yap.Visibility = Visibility.Visible;
                            btn_veresiyesatisyap_text.Text = "VERESİYE ALIŞ";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Account whose card earns points on this sale. Assigning an account shows PuanKartView
        /// and recomputes the points from the current total, attaching the cancel handler on every
        /// such assignment; assigning null hides the view.
        /// </summary>
        public Vw_Cariler SeciliPuanKarti
        {
            get { return secilipuankarti; }
            set
            {
                secilipuankarti = value;
                if (secilipuankarti == null)
                {
                    PuanKartView.Visibility = Visibility.Collapsed;
                }
                else
                {
                    PuanKartView.SeciliPuanKartCari = secilipuankarti;
                    PuanTutarHesapla();
                    PuanKartView.Visibility = Visibility.Visible;
                    PuanKartView.btn_puan_kart_iptal.my_Click += Btn_puan_kart_iptal_my_Click;
                }
            }
        }

        /// <summary>
        /// Dropping the card only hides the view; the selected account stays.
        /// </summary>
        private void Btn_puan_kart_iptal_my_Click(object sender, EventArgs e)
        {
            SeciliPuanKarti = null;
        }

        /// <summary>
        /// True only after a parsed stable reading; unstable lines, unreadable lines and a failed
        /// port set it false.
        /// </summary>
        public bool Terazi1Sabitmi { get; set; }
        /// <summary>
        /// Last stable weight parsed from the scale; read by SepeteUrunEkle and the line scale
        /// button.
        /// </summary>
        public double TeraziValue
        {
            get { return terazi; }
            set
            {
                terazi = value;
            }
        }

        /// <summary>
        /// Fixed by the constructor argument; true records sales and false records purchases
        /// throughout the screen.
        /// </summary>
        public bool IsSatis { get; set; }

        private TextBlock _lbl_sonsatis { get; }
        /// <summary>
        /// Setting it also writes the label handed in by the host, so the host shows the last paid
        /// total.
        /// </summary>
        public decimal SonOdenenTutar
        {
            get { return sonodenentutar; }
            set
            {
                sonodenentutar = value;
                _lbl_sonsatis.Text = "SON ÖDENEN TUTAR:" + sonodenentutar.ToPara();
            }
        }
        #region Değişkenler

        #region Sabit Değerler
        /// <summary>
        /// Backing field of SeciliSepetItem; assign through the property so the selection flags and
        /// button bars stay in step.
        /// </summary>
        SepetItem secilisepet;
        /// <summary>
        /// Settings snapshot taken from Genel.Parametreler in the constructor.
        /// </summary>
        MX_Parameters Parametreler;
        TerminalAyar TerminalAyar;
        Vw_Cariler seciliveresiye;
        Vw_Cariler secilipuankarti;

        Thread comm1Thread;
        /// <summary>
        /// Name of the register last used to pay; FisBas prints it as the payment method.
        /// </summary>
        string odemeSekli = "";
        /// <summary>
        /// True while the scale delivers readable stable weights; SepeteUrunEkle uses it to choose
        /// between the scale value and the quantity popup.
        /// </summary>
        bool terazi1flag;
        /// <summary>
        /// Re-entrance guard of KasaOperasyonu.
        /// </summary>
        bool satisDevamEdiyor = false;
        SerialPort serial1 = null;
        SerialPort serialEkran = null;
        double terazi;
        decimal sonodenentutar = 0.0m;
        /// <summary>
        /// Basket lines with the newest at index 0, matching SepetLayout; the keypad shortcuts act
        /// on index 0 when no line is selected.
        /// </summary>
        List<SepetItem> SepeturunListesi = new List<SepetItem>();
        /// <summary>
        /// One of F9, F10, F11 or F12, naming which of Price1 to Price4 new or re-priced lines use;
        /// any other value falls back to Price2.
        /// </summary>
        string HangiFiyatTarifesi = "";
        List<MX_001_Kasa> kasalistesi = new List<MX_001_Kasa>();
        /// <summary>
        /// Raised once item lines are on the printer and lowered when the receipt is closed or
        /// voided; shared by KasaButtonIslem and the split-payment handler.
        /// </summary>
        bool fisbasildimi = false;
        /// <summary>
        /// PLU products from the last PLUUrunDoldur; category buttons filter this list instead of
        /// querying again.
        /// </summary>
        List<MX_001_ITEMS> PLUUrunListesi = new List<MX_001_ITEMS>();
        #endregion
        /// <summary>
        /// Time of the last watermark update in UpdateUI, used to throttle it.
        /// </summary>
        DateTime previousTime = DateTime.Now;
        string arasatisadi = "";

        /// <summary>
        /// Backing fields of ToplamTutar, ToplamKdvTutar and ToplamAraTutar; KasaButtonIslem reads
        /// toplamtutar directly.
        /// </summary>
        decimal toplamtutar;
        decimal toplamkdvtutar;
        decimal toplamaratutar;

        #endregion
        /// <summary>
        /// Payment history and change text from the split-payment popup, printed as the slip note.
        /// </summary>
        string lblParaUstu = "";
        /// <summary>
        /// Prints a slip of the current basket without an invoice number; nothing is recorded.
        /// </summary>
        private void btn_fis_yazdir_my_Click(object sender, EventArgs e)
        {
            FisBas("",SeciliVeresiye,"");
        }

        /// <summary>
        /// Checks basket total plus current balance against the account's risk limit. Example:
        /// basket 300, balance 800, limit 1000 gives 1100, which is over: RiskAsimiKontrol 1 blocks
        /// with an alert, 2 warns and allows, any other value allows silently. A null limit counts
        /// as 0, so any positive sum is over it.
        /// </summary>
        public bool risk_asimi_kontrol()
        {
            var sepetlistesi = SepeturunListesi;
            var faturatutari = sepetlistesi.Sum(a => a.Tutar) + SeciliVeresiye.Bakiyesi.GetValueOrDefault();
            var risklimiti = SeciliVeresiye.RiskLimiti.GetValueOrDefault();
            if (faturatutari > risklimiti)
            {
                if (Parametreler.RiskAsimiKontrol == 1)
                {
                    JalmevexMessageBox.Alert(RiskAsimiKontrolMesaj.SatisaIzinVerme.StringValue());
                    return false;
                }
                else
                {
                    if (Parametreler.RiskAsimiKontrol == 2)
                    {
                        JalmevexMessageBox.Alert(RiskAsimiKontrolMesaj.SatisOncesiUyariver.StringValue());
                        return true;
                    }
                }
                return true;
            }

            return true;
        }
        /// <summary>
        /// Credit sale or purchase on the selected account: only the invoice, stock movements and
        /// one account movement are written, with no register movement, so the amount stays on the
        /// account balance. It runs only for users of Type 2 or when KasiyerVeresiyeSatsinMi is
        /// set; otherwise the click does nothing.
        /// </summary>
        private async void btn_veresiye_satis_yap_my_Click(object sender, EventArgs e)
        {
            if (Genel.AktifKullanici().Type == 2 || Parametreler.KasiyerVeresiyeSatsinMi == true)
            {
                var operasyon = false;
                myButton btnkasa = (myButton)sender;
                MX_001_Kasa kasa = (MX_001_Kasa)btnkasa.Tag;

                MX_001_INVOICE fatura = new MX_001_INVOICE();
                Genel.LoadingPanelOpen();
                if (SepeturunListesi.Count != 0)
                {
                    var sepetlistesi = SepeturunListesi;
                    if (IsSatis)
                    {
                        bool saveoperasyonu = true;


                        // The risk check applies to credit sales only; a refusal closes the
                        // loading panel before returning so the screen is not left blocked.
                        if (!risk_asimi_kontrol())
                        {
                            Genel.LoadingPanelClose();
                            return;
                        }

                        if (Parametreler.SaticiDanismaniTakip == true)
                        {
                            saveoperasyonu = false;
                            Opacity = 0.9;
                            var popup = new JalmevexPopup(new SatisDanismaniSecPopup());
                            popup.Baslik = "Satış Danışmanı Seçiniz";
                            popup.ShowDialog();

                            if (popup.DialogResult == true)
                            {
                                SeciliSatisiDanismani = popup.SeciliSatisDanismani;
                                saveoperasyonu = true;
                            }
                            Opacity = 1;
                        }

                        if (saveoperasyonu)
                        {
                            decimal puantutari = PuanKartView.PuanTutar;
                            decimal puanorani = Parametreler.PuanOrani.GetValueOrDefault();

                            await Task.Factory.StartNew(() =>
                            {
                                // Unlike KasaOperasyonu, there is no cash-collection or register
                                // movement here, only the PerakendeSatis debit.
                                fatura = Genel.FaturaOlustur(FaturaBelgeTurleri.PerakendeSatisFisi, SeciliVeresiye, sepetlistesi, null, false);
                                Genel.StokHareketleriOlustur(Sign.Cikis, StokHareketIslemTuru.Satis, fatura, SeciliVeresiye, sepetlistesi, SeciliSatisiDanismani);
                                var ch = Genel.CariHareketOlustur(CariHareketIslemTuru.PerakendeSatis, Sign.Giris, fatura, SeciliVeresiye, sepetlistesi.Sum(a => a.Tutar));
                                if (SeciliPuanKarti != null)
                                {
                                    var puanekle = Genel.PuanOlustur(SeciliPuanKarti, fatura.BelgeNo, puantutari, puanorani, "", DAL.Enums.Sign.Giris);
                                }
                            });
                            operasyon = true;
                        }
                    }
                    else
                    {
                        if (SeciliVeresiye == null)
                        {
                            JalmevexMessageBox.Alert("Lütfen Cari Hesap Seçiniz!");
                        }
                        else
                        {
                            // A purchase on credit writes only the MalAlis account movement next
                            // to the invoice and stock-in movements.
                            await Task.Factory.StartNew(() =>
                            {
                                fatura = Genel.FaturaOlustur(FaturaBelgeTurleri.MalAlimFaturasi, SeciliVeresiye, sepetlistesi, null, false);
                                Genel.StokHareketleriOlustur(Sign.Giris, StokHareketIslemTuru.Alis, fatura, SeciliVeresiye, sepetlistesi, SeciliSatisiDanismani);
                                var carihareket = Genel.CariHareketOlustur(CariHareketIslemTuru.MalAlis, Sign.Cikis, fatura, SeciliVeresiye, sepetlistesi.Sum(a => a.Tutar));
                            });

                            operasyon = true;
                        }
                    }
                }
                else
                {
                    JalmevexMessageBox.Alert("Lütfen Ürün Ekleyiniz");
                }
                Genel.LoadingPanelClose();

                if (operasyon)
                {
                    if (IsSatis)
                    {
                        if (TerminalAyar.DevamliFisBasilsinMi)
                        {

                            FisBas(fatura.BelgeNo,SeciliVeresiye,"");
                        }
                        HangiFiyatTarifesi = "F10";
                    }
                    else
                    {
                        HangiFiyatTarifesi = "F9";
                    }
                    // Same reset sequence as in KasaOperasyonu; the total is read before the
                    // basket is cleared.
                    SonOdenenTutar = SepeturunListesi.Sum(p => p.Tutar);
                    SeciliVeresiye = null;
                    SepetTemize(false);
                }
            }
        }

        /// <summary>
        /// Rebuilds the PLU product buttons. HitKontrol true orders by Hit descending, false shows
        /// only products with EkranSiraNo set in that order, and null orders by name; every case
        /// lists only products with PLU true, Status false and no ParentId.
        /// </summary>
        private async void PLUUrunDoldur()
        {
            // Clearing before the await removes the old buttons at once; the new ones appear when
            // the query returns.
            UrunlerLayout.Children.Clear();
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                if (Parametreler.HitKontrol == true)
                {
                    PLUUrunListesi = new BllStokKartlari().GetAll_AsNoTracking(a => a.PLU == true && a.Status == false && a.ParentId == null, z => z.OrderByDescending(b => b.Hit), a => a.MX_001_Birim, a => a.MX_001_Mark, a => a.MX_001_VatGroup).ToList();
                }
                else if (Parametreler.HitKontrol == false)
                {
                    PLUUrunListesi = new BllStokKartlari().GetAll_AsNoTracking(a => a.PLU == true && a.EkranSiraNo !=null && a.Status == false && a.ParentId == null, z => z.OrderBy(b => b.EkranSiraNo), a => a.MX_001_Birim, a => a.MX_001_Mark, a => a.MX_001_VatGroup).ToList();
                }
                else
                {
                    PLUUrunListesi = new BllStokKartlari().GetAll_AsNoTracking(a => a.PLU == true && a.Status == false && a.ParentId == null, z => z.OrderBy(b => b.Name), a => a.MX_001_Birim, a => a.MX_001_Mark, a => a.MX_001_VatGroup).ToList();

                }
              
            });
            Genel.LoadingPanelClose();
            foreach (var item in PLUUrunListesi)
            {
                UrunlerLayoutEkle(item);
            }
        }
        /// <summary>
        /// PLUFiyatGoster decides whether the button shows a price; clicks go to
        /// Btn_JalmevexUrunClick.
        /// </summary>
        private void UrunlerLayoutEkle(MX_001_ITEMS item)
        {
            var btn = new UrunButton(Parametreler.PLUFiyatGoster.GetValueOrDefault());
            btn.Urun = item;
            btn.Margin = new Thickness(0, 0, 0, 1);
            btn.JalmevexUrunClick += Btn_JalmevexUrunClick;
            UrunlerLayout.Children.Add(btn);
        }

        /// <summary>
        /// Toggles selection: clicking the selected line deselects it, clicking another line
        /// selects that one.
        /// </summary>
        private void SepetSecimKontrol(object sender)
        {
            SepetItem senderitem = (SepetItem)sender;
            if (senderitem.IsSecilimi)
            {
                SeciliSepetItem = null;
            }
            else
            {
                SeciliSepetItem = senderitem;
            }
        }

        private void İtem_JalmevexSepetItemClick(object sender, EventArgs e)
        {
            SepetSecimKontrol(sender);
        }

        /// <summary>
        /// Shows one category's PLU buttons by filtering PLUUrunListesi on a worker thread;
        /// products not loaded by PLUUrunDoldur never appear here.
        /// </summary>
        private async void UrunListesiDoldur(int KategoriId)
        {
            UrunlerLayout.Children.Clear();
            List<MX_001_ITEMS> liste = new List<MX_001_ITEMS>();
            await Task.Factory.StartNew(() =>
            {
                 liste = PLUUrunListesi.Where(a => a.CategoriId == KategoriId && a.PLU == true).ToList();
            });
            foreach (var item in liste)
            {
                UrunlerLayoutEkle(item);
            }
        }

        /// <summary>
        /// Adds a product to the basket or merges it into an existing line. miktar is a quantity
        /// decoded from a weighed, counted or multiplied barcode; null means one unit, or a scale
        /// or popup quantity for IsTerazi products. Sellable products end with the unit price sent
        /// to the customer display and TutarHesapla.
        /// </summary>
        private void SepeteUrunEkle(MX_001_ITEMS Urun, decimal? miktar)
        {
            // Variants get their parent's name in front, as "Parent - Child"; this changes Name on
            // the entity passed in, not only on the basket line.
            if (Urun.ParentId != null)
            {
                var parentvaryant = new BllStokKartlari().GetAll(a => a.LogicalRef == Urun.ParentId).FirstOrDefault();
                if (parentvaryant != null)
                {
                    Urun.Name = parentvaryant.Name + " - " + Urun.Name;
                }
            }

            bool urunvarmi = false;
            // Status false or null means sellable; any other value is refused with a beep and a
            // message.
            if (Urun.Status == false || Urun.Status == null)
            {
                // With SatisUrunGrupla on, a product already in the basket increases that line
                // instead of adding a new one; the loop stops at the first matching line.
                if (Parametreler.SatisUrunGrupla == true)
                {
                    foreach (var item in SepeturunListesi)
                    {
                        if (item.UrunId == Urun.LogicalRef)
                        {
                            if (Urun.IsTerazi == true)
                            {
                                // Scale products add the stable reading, rounded to four decimals,
                                // to the line; with a zero reading the popup amount is added
                                // instead, and the sum must stay above 0. With terazi1flag true
                                // but no stable reading, neither branch runs and the line is
                                // unchanged.
                                if (terazi1flag == true && Terazi1Sabitmi == true)
                                {
                                    if (TeraziValue > 0)
                                    {
                                        double teraziDeger = Math.Round(TeraziValue, 4);
                                        item.Miktar += Convert.ToDecimal(teraziDeger);
                                    }
                                    else
                                    {
                                        Opacity = 0.9;
                                        var mp = new MiktarGirisiPopup(item);
                                        var popup = new JalmevexPopup(mp);
                                        popup.Baslik = "Miktar Girişi";
                                        popup.ShowDialog();

                                        if (popup.DialogResult == true)
                                        {
                                            var result = item.Miktar + Math.Round(mp.GirilenMiktar, 4);
                                            if (result > 0)
                                            {
                                                item.Miktar += mp.GirilenMiktar;
                                                TutarHesapla();
                                            }
                                            else
                                            {
                                                JalmevexMessageBox.Alert("Miktar 0 dan Küçük Olamaz");
                                            }
                                        }
                                        Opacity = 1;
                                    }
                                }
                                if (terazi1flag == false)
                                {
                                    Opacity = 0.9;
                                    var mp = new MiktarGirisiPopup(item);
                                    var popup = new JalmevexPopup(mp);
                                    popup.Baslik = "Miktar Girişi";
                                    popup.ShowDialog();

                                    if (popup.DialogResult == true)
                                    {
                                        var result = item.Miktar + Math.Round(mp.GirilenMiktar, 4);
                                        if (result > 0)
                                        {
                                            item.Miktar += mp.GirilenMiktar;
                                            TutarHesapla();
                                        }
                                        else
                                        {
                                            JalmevexMessageBox.Alert("Miktar 0 dan Küçük Olamaz");
                                        }
                                    }
                                    Opacity = 1;
                                }
                            }
                            else
                            {
                                // Other products add the given quantity rounded to four decimals,
                                // so 1.23456 adds 1.2346, or one unit when miktar is null.
                                if (miktar != null)
                                {
                                    decimal convert = Math.Round(miktar.Value, 4);
                                    item.Miktar += convert;
                                }
                                else
                                {
                                    item.Miktar++;
                                }
                            }

                            urunvarmi = true;
                            break;
                        }
                        else
                        {
                            urunvarmi = false;
                        }
                    }
                }

                // A new line is needed when grouping is off or no line matched.
                if (!urunvarmi)
                {
                    if (Urun.IsTerazi == true)
                    {
                        // New scale line: a stable positive reading becomes the quantity directly,
                        // otherwise the popup asks. Lines go to index 0 of both SepeturunListesi
                        // and SepetLayout, so the newest line is on top and numbered 1.
                        if (terazi1flag == true && Terazi1Sabitmi == true)
                        {
                            var sepetItem = new SepetItem();

                            sepetItem.Barcode1 = Urun.Barcode1;
                            sepetItem.UrunAdi = Urun.Name;
                            sepetItem.KalanStokMiktari = Parametreler.SatisSirasindaStokMiktari == true ? Genel.KalanStokMiktariGetir(Urun.LogicalRef) : null;
                            sepetItem.UrunId = Urun.LogicalRef;
                            sepetItem.Tag = Urun;
                            // Unit price follows HangiFiyatTarifesi: F9 Price1, F10 Price2, F11
                            // Price3, F12 Price4, anything else Price2. Value throws when the
                            // chosen price is null.
                            sepetItem.BirimFiyati = HangiFiyatTarifesi == "F9" ? (Urun.Price1).Value :
                                            HangiFiyatTarifesi == "F10" ? (Urun.Price2).Value :
                                            HangiFiyatTarifesi == "F11" ? (Urun.Price3).Value :
                                            HangiFiyatTarifesi == "F12" ? (Urun.Price4).Value : (Urun.Price2).Value;
                            sepetItem.BirimTuru = Urun.MX_001_Birim.BirimName;
                            sepetItem.KDV = Urun.Vat.GetValueOrDefault();
                            // A product without a VAT group falls back to the KdvGrup string "8"
                            // on this path.
                            sepetItem.KdvGrup = Urun.MX_001_VatGroup?.VatBarcode ?? "8";

                            if (TeraziValue > 0)
                            {
                                double teraziDeger = Math.Round(TeraziValue, 4);
                                sepetItem.Miktar = Convert.ToDecimal(teraziDeger);
                                sepetItem.JalmevexSepetItemClick += İtem_JalmevexSepetItemClick;

                                SepetLayoutEkle(sepetItem);
                                SepeturunListesi.Insert(0, sepetItem);
                                sepetItem.TutarHesapla();
                            }
                            else
                            {
                                Opacity = 0.9;
                                var mp = new MiktarGirisiPopup(sepetItem);
                                var popup = new JalmevexPopup(mp);
                                popup.Baslik = "Miktar Girişi";
                                popup.ShowDialog();

                                if (popup.DialogResult == true)
                                {
                                    decimal convert = Math.Round(mp.GirilenMiktar, 4);
                                    sepetItem.Miktar = Convert.ToDecimal(convert);
                                    sepetItem.JalmevexSepetItemClick += İtem_JalmevexSepetItemClick;

                                    SepetLayoutEkle(sepetItem);
                                    SepeturunListesi.Insert(0, sepetItem);
                                    sepetItem.TutarHesapla();
                                }
                                Opacity = 1;
                            }
                        }

                        // Without a scale connection the popup always asks, and zero or negative
                        // amounts are rejected with a message.
                        if (terazi1flag == false)
                        {
                            Opacity = 0.9;
                            var sepetItem = new SepetItem();

                            sepetItem.Barcode1 = Urun.Barcode1;
                            sepetItem.UrunAdi = Urun.Name;
                            sepetItem.KalanStokMiktari = Parametreler.SatisSirasindaStokMiktari == true ? Genel.KalanStokMiktariGetir(Urun.LogicalRef) : null;
                            sepetItem.UrunId = Urun.LogicalRef;
                            sepetItem.Tag = Urun;
                            sepetItem.BirimFiyati = HangiFiyatTarifesi == "F9" ? (Urun.Price1).Value :
                                          HangiFiyatTarifesi == "F10" ? (Urun.Price2).Value :
                                          HangiFiyatTarifesi == "F11" ? (Urun.Price3).Value :
                                          HangiFiyatTarifesi == "F12" ? (Urun.Price4).Value : (Urun.Price2).Value;
                            sepetItem.BirimTuru = Urun.MX_001_Birim.BirimName;
                            sepetItem.KDV = Urun.Vat.GetValueOrDefault();
                            sepetItem.KdvGrup = Urun.MX_001_VatGroup.VatBarcode;

                            var mp = new MiktarGirisiPopup(sepetItem);
                            var popup = new JalmevexPopup(mp);
                            popup.Baslik = "Miktar Girişi";
                            popup.ShowDialog();

                            if (popup.DialogResult == true)
                            {
                                if (mp.GirilenMiktar > 0)
                                {
                                    decimal convert = Math.Round(mp.GirilenMiktar, 4);
                                    sepetItem.Miktar = convert;
                                    sepetItem.JalmevexSepetItemClick += İtem_JalmevexSepetItemClick;

                                    SepetLayoutEkle(sepetItem);
                                    SepeturunListesi.Insert(0, sepetItem);

                                    sepetItem.TutarHesapla();
                                    TutarHesapla();
                                }
                                else
                                {
                                    JalmevexMessageBox.Alert("0 dan Büyük Miktar Girmelisiniz");
                                }
                            }
                            Opacity = 1;
                        }
                    }
                    else
                    {
                        // Other products start at the given quantity, or at 1 when none is given.
                        var sepetItem = new SepetItem();

                        sepetItem.Barcode1 = Urun.Barcode1;
                        sepetItem.UrunAdi = Urun.Name;
                        sepetItem.KalanStokMiktari = Parametreler.SatisSirasindaStokMiktari == true ? Genel.KalanStokMiktariGetir(Urun.LogicalRef) : null;
                        sepetItem.UrunId = Urun.LogicalRef;
                        if (miktar != null)
                        {
                            sepetItem.Miktar = miktar.Value;
                        }
                        else
                        {
                            sepetItem.Miktar = 1;
                        }
                        sepetItem.Tag = Urun;
                        sepetItem.BirimFiyati = HangiFiyatTarifesi == "F9" ? (Urun.Price1).Value :
                                          HangiFiyatTarifesi == "F10" ? (Urun.Price2).Value :
                                          HangiFiyatTarifesi == "F11" ? (Urun.Price3).Value :
                                          HangiFiyatTarifesi == "F12" ? (Urun.Price4).Value : (Urun.Price2).Value;
                        sepetItem.BirimTuru = Urun.MX_001_Birim.BirimName;
                        sepetItem.KDV = Urun.Vat.GetValueOrDefault();
                        sepetItem.KdvGrup = Urun.MX_001_VatGroup.VatBarcode;
                        sepetItem.JalmevexSepetItemClick += İtem_JalmevexSepetItemClick;
                        SepetLayoutEkle(sepetItem);
                        SepeturunListesi.Insert(0, sepetItem);

                        sepetItem.TutarHesapla();
                    }
                }

                // The display price is recomputed with the same tariff rule and sent with a dot as
                // decimal separator, so 12,50 under a comma-decimal culture is sent as 12.50.
                var fiyat = HangiFiyatTarifesi == "F9" ? (Urun.Price1).Value :
                                            HangiFiyatTarifesi == "F10" ? (Urun.Price2).Value :
                                            HangiFiyatTarifesi == "F11" ? (Urun.Price3).Value :
                                            HangiFiyatTarifesi == "F12" ? (Urun.Price4).Value : (Urun.Price2).Value;
                EkranaGonder(fiyat.ToString().Replace(",", "."), "BF");

                TutarHesapla();

            }
            else
            {
                Genel.BeepPlay();
                MessageBox.Show("Kullanım dışı ürünün satışı yapılamaz.");
            }
        }
        /// <summary>
        /// New lines go on top; SepetLayotSirala then renumbers every line.
        /// </summary>
        private void SepetLayoutEkle(SepetItem item)
        {
            item.Margin = new Thickness(0, 0, 0, 0);
            SepetLayout.Children.Insert(0, item);
            SepetLayotSirala();
        }
        private void SepetLayoutCikar(SepetItem item)
        {
            SepetLayout.Children.Remove(item);
            SepetLayotSirala();
        }

        private void SepetLayotSirala()
        {
            int i = 1;
            foreach (var item in SepetLayout.Children.OfType<SepetItem>())
            {
                item.Sira = i;
                i++;
            }
        }

        /// <summary>
        /// Adds the clicked product, then, when HitKontrol is on, increments its Hit counter on a
        /// worker thread (null becomes 1) so PLUUrunDoldur can order by it. The counter is saved on
        /// the entity held by the button.
        /// </summary>
        private async void Btn_JalmevexUrunClick(object sender, EventArgs e)
        {
            UrunButton btn = (UrunButton)sender;
            SepeteUrunEkle(btn.Urun, null);

            if (Parametreler.HitKontrol == true)
            {
                await Task.Factory.StartNew(() =>
                {

                    btn.Urun.Hit = btn.Urun.Hit == null ? 1 : btn.Urun.Hit + 1;
                    new BllStokKartlari().Guncelle(btn.Urun);
                });
            }


        }

        /// <summary>
        /// Builds one button per category with DokunmatikMi true, sorted by Sort. Colour strings
        /// are applied through BrushConverter only when present, such as "#FF0000" or "Red"; a
        /// string BrushConverter cannot read throws from ConvertFrom.
        /// </summary>
        private async void KategoriListesiDoldur()
        {

            List<MX_001_Categories> kategorilistesi = new List<MX_001_Categories>();
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                kategorilistesi = new BllKategoriler().GetAll_AsNoTracking(a => a.DokunmatikMi == true).OrderBy(a => a.Sort).ToList();
            });
            Genel.LoadingPanelClose();

            foreach (var item in kategorilistesi)
            {
                myButton btn = new myButton();
                btn.Content = item.CategoriName;
                btn.Tag = item;
                btn.Style = (Style)FindResource("BlackButton");
                System.Windows.Media.BrushConverter bc = new System.Windows.Media.BrushConverter();
                if (item.BackGround.NullorEmtyCheck())
                {
                    btn.Background = (System.Windows.Media.Brush)bc.ConvertFrom(item.BackGround);
                }
                if (item.ForeGround.NullorEmtyCheck())
                {
                    btn.Foreground = (System.Windows.Media.Brush)bc.ConvertFrom(item.ForeGround);
                }
                btn.Margin = new Thickness(1, 2, 1, 2);
                btn.Height = 50;
                btn.my_Click += Btn_my_Click;
                kategori_listesi.Children.Add(btn);
            }
        }

        /// <summary>
        /// Category click: shows that category's PLU products.
        /// </summary>
        private void Btn_my_Click(object sender, EventArgs e)
        {
            myButton btn = (myButton)sender;
            MX_001_Categories kategori = (MX_001_Categories)btn.Tag;
            UrunListesiDoldur(kategori.LogicalRef);
        }

        private void Btn_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Fades the page-name watermark: opacity starts at 0.6 and drops 0.1 every 80 ms over 11
        /// steps, from 0.5 down to -0.5, about 0.9 s in all, then the text is hidden.
        /// </summary>
        public async void loadwatertext()
        {
            watersayfaadi.Visibility = Visibility.Visible;
            double deger = 0.6;
            for (int i = 10; i >= 0; i--)
            {
                deger -= 0.1;
                watersayfaadi.Opacity = deger;
                await Task.Delay(80);
            }
            watersayfaadi.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Sets the watermark opacity at most once per 50 ms; calls within that window are ignored.
        /// The integer is used as the opacity directly, so 1 shows the text fully and 0 hides it.
        /// </summary>
        public void UpdateUI(int value)
        {
            DateTime curTime = DateTime.Now;

            if ((DateTime.Now - previousTime).TotalMilliseconds > 50)
            {

                watersayfaadi.Opacity = value;
                // curTime became previous time
                previousTime = curTime;
            }
        }

        /// <summary>
        /// Name of this screen, shown in the fading watermark.
        /// </summary>
        public string AraSatisAdi
        {
            get { return arasatisadi; }
            set
            {
                arasatisadi = value;
                watersayfaadi.Text = arasatisadi;
            }
        }

        public int ID { get; set; }

        private void btn_arasatis_Click(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// Empties the basket and the display and recomputes totals, which become zero. With log
        /// true a SatisIptal log with the line snapshot and total is written first, and the basket
        /// is cleared only after that write finishes; with log false nothing is awaited, so the
        /// caller sees an empty basket as soon as this returns.
        /// </summary>
        public async void SepetTemize(bool log)
        {
            // Snapshot of the lines taken before anything is cleared; it is used only for the log.
            var urunler = SepeturunListesi.Select(a => new { Isim = a.UrunAdi, Miktar = a.Miktar, BirimFiyat = a.BirimFiyati, Tutar = a.Tutar, KDV = a.KDV, KdvTutar = a.KDVTutar }).ToList();
            if (log)
            {
                // Log_Olustur gets the cancel type, the current total and the snapshot; the write
                // itself runs on a worker thread behind the loading panel.
                var logs = new BllLog().Log_Olustur(LogIslemTuru.SatisIptal, ToplamTutar, urunler, "SATIŞ İPTAL", Genel.AktifKullanici());
                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {
                    new BllLog().LogEkle(new List<MX_001_LOG> { logs });
                });
                Genel.LoadingPanelClose();
            }
            SepetLayout.Children.Clear();
            SepeturunListesi.Clear();
            TutarHesapla();

            EkranaGonder("", "CLR");
        }

        /// <summary>
        /// Cancels the whole sale: voids any open printer receipt, ignoring errors, then clears the
        /// basket with a cancel log.
        /// </summary>
        private void btn_tumu_iptal_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (TerminalAyar !=null && TerminalAyar.YazarKasaAktifMi == true)
                {
                    FP300Service.CPResponse response = new FP300Service.CPResponse(StaticPrinter.Printer.VoidReceipt());
                }
            }
            catch (Exception)
            {
            }
            SepetTemize(true);
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void txtBarcode_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Plus button of the line button bar, which is shown only while a line is selected, so
        /// SeciliSepetItem is set here.
        /// </summary>
        private void btn_sepet_urun_arttir_my_Click(object sender, EventArgs e)
        {
            SeciliSepetItem.Miktar++;
            TutarHesapla();
        }

        /// <summary>
        /// The quantity never goes below 1 this way; removing a line takes the remove button or
        /// Delete.
        /// </summary>
        private void btn_sepet_urun_eksilt_my_Click(object sender, EventArgs e)
        {
            if (SeciliSepetItem.Miktar > 1)
            {
                SeciliSepetItem.Miktar--;
                TutarHesapla();
            }
        }

        /// <summary>
        /// Closes the line button bar by deselecting; the line itself stays in the basket.
        /// </summary>
        private void btn_sepet_urun_iptal_my_Click(object sender, EventArgs e)
        {
            SeciliSepetItem = null;
        }

        /// <summary>
        /// Keyboard handler of the barcode box. Numpad plus, minus and Delete change the selected
        /// line, or the newest line at index 0 when none is selected; Return reads the typed or
        /// scanned code as a 13-digit scale barcode with a known prefix, as "quantity*barcode", or
        /// as a plain barcode.
        /// </summary>
        private void txtBarcode_KeyUp_1(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Add)
            {
                txtBarcode.Text = "";
                if (SeciliSepetItem != null)
                {
                    SeciliSepetItem.Miktar++;
                    TutarHesapla();
                }
                else
                {
                    var item = SepeturunListesi.FirstOrDefault();
                    if (item != null)
                    {
                        item.Miktar++;
                        TutarHesapla();
                    }
                }

            }
            else if (e.Key == Key.Subtract)
            {
                txtBarcode.Text = "";
                if (SeciliSepetItem != null)
                {
                    if (SeciliSepetItem.Miktar > 1)
                    {
                        SeciliSepetItem.Miktar--;
                        TutarHesapla();
                    }
                }
                else
                {
                    var item = SepeturunListesi.FirstOrDefault();
                    if (item != null)
                    {
                        if (item.Miktar > 1)
                        {
                            item.Miktar--;
                            TutarHesapla();
                        }
                    }
                }

            }
            else if (e.Key == Key.Delete)
            {
                txtBarcode.Text = "";
                if (SeciliSepetItem != null)
                {
                    UrunCikart(SeciliSepetItem);
                }
                else
                {
                    var item = SepeturunListesi.FirstOrDefault();
                    // An empty basket gives null here, which UrunCikart ignores.
                    UrunCikart(item);
                }

            }

            if (e.Key == Key.Return)
            {
                // Only non-empty text is processed, and the box is cleared afterwards.
                if (txtBarcode.Text.NullorEmtyCheck())
                {
                    int barkodtipi = 0;
                    // Example: "2712345012508" has 13 characters, so "27" is looked up as
                    // TeraziBasKodu; AgirlikTuru 1 makes it a weight barcode and 2 a count
                    // barcode. int.Parse throws when the first two characters are not digits.
                    if (txtBarcode.Text.Length == 13)
                    {
                        int barkodBasi = int.Parse(txtBarcode.Text.Substring(0, 2));

                        var b = new BllBarkodTerazi().GetAll(a => a.TeraziBasKodu == barkodBasi).FirstOrDefault();

                        if (b != null)
                        {
                            //Terazi Barkodu Gelmiş,
                            if (b.AgirlikTuru == 1)
                            {
                                barkodtipi = 1;
                            }
                            else if (b.AgirlikTuru == 2)
                            {
                                barkodtipi = 2;
                            }
                        }
                    }

                    if (txtBarcode.Text.Length == 13 && barkodtipi == 1) //AĞIRLIK KODLU TERAZİ BARKOD
                    {
                        // For the same example, "2712345" is the product code and "01250" the
                        // amount: 1250 / 1000 = 1.25. The last character is not read, and an
                        // amount of zero is refused as a wrong barcode.
                        var barkod = txtBarcode.Text.Substring(0, 7);
                        decimal esas_barkod_agirlik = Convert.ToDecimal(txtBarcode.Text.Substring(7, 5));

                        if (esas_barkod_agirlik != 0)
                        {
                            decimal agirlik = (Convert.ToDecimal(txtBarcode.Text.Substring(7, 5))) / 1000;
                            int? urun_id = new BllBarcode().FirstorDefault(a => a.Barcode == txtBarcode.Text)?.ItemsRef;
                            // The product is found by Barcode1 or Barcode2 equal to the
                            // seven-character code, or by an extra barcode record matching the
                            // whole scanned text.
                            MX_001_ITEMS urun = new BllStokKartlari().FirstorDefault(a => a.Barcode1 == barkod || a.Barcode2 == barkod || a.LogicalRef == urun_id, null, a => a.MX_001_Birim, a => a.MX_001_Mark, a => a.MX_001_VatGroup);
                            if (urun != null)
                            {
                                // IsTerazi is cleared on this instance so SepeteUrunEkle uses the
                                // barcode amount instead of the scale or the popup.
                                urun.IsTerazi = false;
                                SepeteUrunEkle(urun, agirlik);
                            }
                            else
                            {
                                Genel.BeepPlay();
                                JalmevexMessageBox.Alert(barkod + " Barkodlu Ürün Bulunamadı");
                            }
                        }
                        else
                        {
                            Genel.BeepPlay();
                            JalmevexMessageBox.Alert("Hatalı Barkod");
                        }
                    }
                    else if (txtBarcode.Text.Length == 13 && barkodtipi == 2) //Adet KodluTerazi
                    {
                        var barkod = txtBarcode.Text.Substring(0, 7);

                        decimal esas_barkod_agirlik = Convert.ToDecimal(txtBarcode.Text.Substring(7, 5));

                        if (esas_barkod_agirlik != 0)
                        {
                            // Count barcodes take the five digits as a whole number after dropping
                            // leading zeros, so "00012" gives 12 units.
                            decimal adet = Convert.ToDecimal(txtBarcode.Text.Substring(7, 5).TrimStart('0'));
                            int? urun_id = new BllBarcode().FirstorDefault(a => a.Barcode == txtBarcode.Text)?.ItemsRef;
                            MX_001_ITEMS urun = new BllStokKartlari().FirstorDefault(a => a.Barcode1 == barkod || a.Barcode2 == barkod || a.LogicalRef == urun_id, null, a => a.MX_001_Birim, a => a.MX_001_Mark, a => a.MX_001_VatGroup);
                            if (urun != null)
                            {
                                urun.IsTerazi = false;
                                SepeteUrunEkle(urun, adet);
                            }
                            else
                            {
                                Genel.BeepPlay();
                                JalmevexMessageBox.Alert(barkod + " Barkodlu Ürün Bulunamadı");
                            }
                        }
                        else
                        {
                            Genel.BeepPlay();
                            JalmevexMessageBox.Alert("Hatalı Barkod");
                        }
                    }
                    else if (txtBarcode.Text.Contains("*"))
                    {
                        // "quantity*barcode" input: "3*8690000000000" adds three units. The
                        // quantity uses the current culture, so "1,5*…" gives 1.5 under a
                        // comma-decimal culture. More than one '*', or a zero or unreadable quantity,
                        // is refused.
                        string[] ilk = txtBarcode.Text.Split('*');
                        // A failed parse leaves miktar at 0, which the check below refuses.
                        decimal.TryParse(ilk[0], out decimal miktar);
                        string barkod = ilk[1];

                        if (ilk.Length == 2)
                        {
                            if (miktar != 0)
                            {
                                int? urun_id = new BllBarcode().FirstorDefault(a => a.Barcode == txtBarcode.Text)?.ItemsRef;

                                MX_001_ITEMS urun = new BllStokKartlari().FirstorDefault(a => a.Barcode1 == barkod || a.Barcode2 == barkod || a.LogicalRef == urun_id, null, a => a.MX_001_Birim, a => a.MX_001_Mark, a => a.MX_001_VatGroup);
                                if (urun != null)
                                {
                                    urun.IsTerazi = false;
                                    SepeteUrunEkle(urun, miktar);
                                }
                                else
                                {
                                    Genel.BeepPlay();
                                    JalmevexMessageBox.Alert(barkod + " Barkodlu Ürün Bulunamadı");
                                }
                            }
                            else
                            {
                                Genel.BeepPlay();
                                JalmevexMessageBox.Alert("Hatalı Barkod");
                            }
                        }
                        else
                        {
                            Genel.BeepPlay();
                            JalmevexMessageBox.Alert("Hatalı Barkod");
                        }
                    }
                    else
                    {
                        // Plain codes match Barcode1, Barcode2 or an extra barcode record.
                        int? urun_id = new BllBarcode().FirstorDefault(a => a.Barcode == txtBarcode.Text)?.ItemsRef;
                        MX_001_ITEMS urun = new BllStokKartlari().FirstorDefault(a => a.Barcode1 == txtBarcode.Text || a.Barcode2 == txtBarcode.Text || a.LogicalRef == urun_id, null, a => a.MX_001_Birim, a => a.MX_001_Mark, a => a.MX_001_VatGroup);

                        if (urun != null)
                        {
                            SepeteUrunEkle(urun, null);
                        }
                        else
                        {
                            Genel.BeepPlay();
                            // For an unknown barcode the cashier can create a stock card prefilled
                            // with the code; after it is saved the lookup runs again and the new
                            // product is added.
                            bool result = JalmevexMessageBox.Confirm(txtBarcode.Text + " Barkodlu Ürün Bulunamadı \n Eklemek İstermisiniz ?");
                            if (result)
                            {
                                var popup4 = new JalmevexPopup(new StokKartiTanimlamaPopup(new MX_001_ITEMS() { Barcode1 = txtBarcode.Text }, false, null));
                                popup4.Baslik = "Stok Karti Ekle";
                                popup4.ShowDialog();
                                if (popup4.DialogResult == true)
                                {
                                    int? sonurun_id = new BllBarcode().FirstorDefault(a => a.Barcode == txtBarcode.Text)?.ItemsRef;
                                    MX_001_ITEMS sonurun = new BllStokKartlari().FirstorDefault(a => a.Barcode1 == txtBarcode.Text || a.Barcode2 == txtBarcode.Text || a.LogicalRef == sonurun_id, null, a => a.MX_001_Birim, a => a.MX_001_Mark, a => a.MX_001_VatGroup);

                                    if (sonurun != null)
                                    {
                                        SepeteUrunEkle(sonurun, null);
                                    }
                                }
                            }
                        }
                    }

                    // e.Handled stays false so the key event keeps routing.
                    txtBarcode.Text = null;
                    e.Handled = false;
                }
            }
        }
        /// <summary>
        /// Points for the current total are ToplamTutar × PuanOrani / 100, so 250 at rate 2 earns
        /// 5; a null rate gives 0.
        /// </summary>
        public void PuanTutarHesapla()
        {
            PuanKartView.PuanTutar = (ToplamTutar * Parametreler.PuanOrani) / 100 ?? 0;

        }
        /// <summary>
        /// Recomputes the three totals by rounding each line to two decimals through the "0.00"
        /// format before summing, so the total equals the sum of displayed line amounts: two lines
        /// of 3.333 give 6.66, not 6.67. It then refreshes the points and appends the summed
        /// quantity to the subtotal label, so 2 units plus 1.25 kg shows 3.25.
        /// </summary>
        public void TutarHesapla()
        {
            decimal tutar = 0;
            decimal kdvtutar = 0;
            decimal aratutar = 0;
            foreach (var item in SepeturunListesi)
            {
                tutar += Convert.ToDecimal(item.Tutar.ToString("0.00"));
                kdvtutar += Convert.ToDecimal(item.KDVTutar.ToString("0.00"));
                aratutar += Convert.ToDecimal(item.AraTutar.ToString("0.00"));
            }

            ToplamTutar = tutar;
            ToplamKdvTutar = kdvtutar;
            ToplamAraTutar = aratutar;


            PuanTutarHesapla();
            var sumAdet = SepeturunListesi.Sum(a => a.Miktar);

            // The ToplamAraTutar setter has just replaced Content, so the count is appended once
            // per call.
            lbl_aratoplam.Content += " " + sumAdet.ToString() + " adet ürün";
        }

        /// <summary>
        /// Value of return lines gathered while sending a receipt in KasaButtonIslem and printed as
        /// an adjustment.
        /// </summary>
        public decimal ToplamIade { get; set; }
        /// <summary>
        /// Setting it updates the large total label with two decimals; TutarHesapla is its usual
        /// writer.
        /// </summary>
        public decimal ToplamTutar {
            get { return toplamtutar; }
            set { toplamtutar = value;
                lbl_TOPLAMTUTAR.Text = toplamtutar.ToString("0.00");
            }
        }

        public decimal ToplamKdvTutar
        {
            get { return toplamkdvtutar; }
            set
            {
                toplamkdvtutar = value;
                lbl_toplamkdvtutar.Content = toplamkdvtutar.ToPara();
            }
        }

        public decimal ToplamAraTutar
        {
            get { return toplamaratutar; }
            set
            {
                toplamaratutar = value;
                lbl_aratoplam.Content = toplamaratutar.ToPara();
            }
        }

        private void btn_arasatis_kapat_my_Click(object sender, EventArgs e)
        {
        }

        private void btn_sepet_urun_cikart_my_Click(object sender, EventArgs e)
        {
                UrunCikart(SeciliSepetItem);
        }

        /// <summary>
        /// Removes one line after logging it as SatisSatirSilme with its barcode. The log is
        /// written first on a worker thread; only then does the line leave SepetLayout and
        /// SepeturunListesi, and the selection and totals are reset. Null is ignored.
        /// </summary>
        private async void UrunCikart(SepetItem seciliSepetItem)
        {
            if (seciliSepetItem != null)
            {
                var urunler = new List<SepetItem> { seciliSepetItem }.Select(a => new { Isim = a.UrunAdi, Miktar = a.Miktar, BirimFiyat = a.BirimFiyati, Tutar = a.Tutar, KDV = a.KDV, KdvTutar = a.KDVTutar , Barcode1 =a.Barcode1}).ToList();
                var log = new BllLog().Log_Olustur(LogIslemTuru.SatisSatirSilme, seciliSepetItem.Tutar, urunler, "SATIŞ ÜRÜN İPTAL", Genel.AktifKullanici());
                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {
                    new BllLog().LogEkle(new List<MX_001_LOG> { log });
                });
                Genel.LoadingPanelClose();

                SepetLayoutCikar(seciliSepetItem);
                SepeturunListesi.Remove(seciliSepetItem);
                // The selection is cleared whichever line was removed, which hides the line button
                // bar.
                if (SeciliSepetItem != null)
                {
                    SeciliSepetItem = null;
                }
                TutarHesapla();
            }
        }

        /// <summary>
        /// Discount on the selected line, for admins only; totals are recomputed only when the
        /// popup confirms, and the selection is dropped either way.
        /// </summary>
        private void btn_sepet_urun_indirim_my_Click(object sender, EventArgs e)
        {
            if (Genel.KullaniciAdminMi())
            {
                Opacity = 0.9;
                var popup = new JalmevexPopup(new SepetUrunIndirimPopup(SeciliSepetItem));
                popup.Baslik = "İskonto";
                popup.ShowDialog();

                if (popup.DialogResult == true)
                {
                    TutarHesapla();
                }
                SeciliSepetItem = null;
                Opacity = 1;
            }
            else
            {
                JalmevexMessageBox.Alert("Bu İşlem İçin Yetkiniz Bulunmamaktadır.");
            }
        }

        /// <summary>
        /// Same discount popup for the whole basket; the selection is left as it is.
        /// </summary>
        private void btn_sepetliste_indirim_my_Click(object sender, EventArgs e)
        {
            if (Genel.KullaniciAdminMi())
            {
                Opacity = 0.9;
                var popup = new JalmevexPopup(new SepetUrunIndirimPopup(SepeturunListesi));
                popup.Baslik = "İskonto";
                popup.ShowDialog();

                if (popup.DialogResult == true)
                {
                    TutarHesapla();
                }

                Opacity = 1;
            }
            else
            {
                JalmevexMessageBox.Alert("Bu İşlem İçin Yetkiniz Bulunmamaktadır.");
            }
        }

        /// <summary>
        /// Price override for the selected line, admin only, following the same flow as the line
        /// discount.
        /// </summary>
        private void btn_sepet_urun_fiyat_degistir_my_Click(object sender, EventArgs e)
        {
            if (Genel.KullaniciAdminMi())
            {
                Opacity = 0.9;
                var popup = new JalmevexPopup(new SepetUrunFiyatDegistirPopup(SeciliSepetItem));
                popup.Baslik = "Sepet Ürün Fiyat Değiştir";
                popup.ShowDialog();

                if (popup.DialogResult == true)
                {
                    TutarHesapla();
                }
                SeciliSepetItem = null;
                Opacity = 1;
            }
            else
            {
                JalmevexMessageBox.Alert("Bu İşlem İçin Yetkiniz Bulunmamaktadır");
            }
        }

        /// <summary>
        /// Sets the selected line to the entered quantity, replacing rather than adding, then
        /// deselects.
        /// </summary>
        private void btn_sepet_miktar_degistir_my_Click(object sender, EventArgs e)
        {
            Opacity = 0.9;
            var mp = new MiktarGirisiPopup(SeciliSepetItem);
            var popup = new JalmevexPopup(mp);
            popup.Baslik = "Miktar Girişi";
            popup.ShowDialog();

            if (popup.DialogResult == true)
            {
                SeciliSepetItem.Miktar = mp.GirilenMiktar;
                TutarHesapla();
            }
            SeciliSepetItem = null;
            Opacity = 1;
        }

        /// <summary>
        /// Picks a points card separately from the selected account.
        /// </summary>
        private void btn_puan_kart_Click(object sender, RoutedEventArgs e)
        {
            Opacity = 0.9;
            var puankartipopup = new PuanKartiSecPopup();
            var popup = new JalmevexPopup(puankartipopup);
            popup.Baslik = "Puan Kartı Seç";
            popup.ShowDialog();

            if (popup.DialogResult == true)
            {
                SeciliPuanKarti = puankartipopup.SeciliCari;
            }
            Opacity = 1;
        }

        private void CreateCustomerCommand()
        {
            MessageBox.Show("dsdsds");
        }

        /// <summary>
        /// Account picker, also bound to F3. Accounts with a Password must pass SifreSor; a wrong
        /// password or a cancelled picker assigns null, which in sale mode means the PesinVeresiye
        /// account.
        /// </summary>
        private void btn_veresiye_my_Click(object sender, EventArgs e)
        {
            var popup = new JalmevexPopup(new CariKartlariPage(true, false,null));
            popup.Baslik = "Cari Kartı Seç";
            popup.ShowDialog();
            if (popup.DialogResult == true)
            {
                // A null or empty Password means no prompt.
                if (popup.SeciliVeresiye.Password != null && popup.SeciliVeresiye.Password != "")
                {
                    var sifre = new SifreSor(1, popup.SeciliVeresiye);
                    sifre.ShowDialog();
                    if (sifre.Sonuc == true)
                    {
                        SeciliVeresiye = popup.SeciliVeresiye;
                    }
                    else
                    {
                        SeciliVeresiye = null;
                    }
                }
                else
                {
                    SeciliVeresiye = popup.SeciliVeresiye;
                }
            }
            else
            {
                SeciliVeresiye = null;
            }
        }

        private void btn_veresiye_iptal_my_Click(object sender, EventArgs e)
        {
            SeciliVeresiye = null;
        }

        /// <summary>
        /// Opens the product search with an empty grid so earlier results are not shown.
        /// </summary>
        private void btn_urunara_Click(object sender, RoutedEventArgs e)
        {
            urunarama_layout.IsOpen = true;
            txt_urunadi.Text = "";
            txt_urunadi.Focus();
            urun_arama_grid.ItemsSource = new List<MX_001_ITEMS>();
        }

        private void urun_arama_grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
        }

        /// <summary>
        /// Queries the stock cards on every text change with a case-insensitive contains on Name,
        /// on the UI thread; clearing the text empties the grid.
        /// </summary>
        private void txt_urunadi_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (txt_urunadi.Text == "")
            {
                urun_arama_grid.ItemsSource = new List<MX_001_ITEMS>();
                urun_arama_grid.RefreshData();
            }
            else
            {
                var urunler = new BllStokKartlari().GetAll_AsNoTracking(a => a.Name.ToLower().Contains(txt_urunadi.Text.ToLower()), null, a => a.MX_001_Birim, a => a.MX_001_Mark, a => a.MX_001_VatGroup).ToList();

                urun_arama_grid.ItemsSource = urunler;
                urun_arama_grid.RefreshData();
            }
        }

        /// <summary>
        /// Return moves focus to the grid only when it has results, so the cashier can then pick
        /// one.
        /// </summary>
        private void txt_urunadi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (((List<MX_001_ITEMS>)urun_arama_grid.ItemsSource).Count > 0)
                {
                    urun_arama_grid.Focus();
                }
            }
        }

        /// <summary>
        /// Return adds the selected product and closes the search; failures such as no selection
        /// are swallowed and the popup stays open.
        /// </summary>
        private void urun_arama_grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                try
                {
                    MX_001_ITEMS urun1 = (MX_001_ITEMS)urun_arama_grid.SelectedItem;
                    SepeteUrunEkle(urun1, null);
                    urunarama_layout.IsOpen = false;
                    txtBarcode.Focus();

                }
                catch (Exception)
                {
                }

            }
        }

        /// <summary>
        /// Double-click does the same as Return in the grid.
        /// </summary>
        private void urun_arama_grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                MX_001_ITEMS urun = (MX_001_ITEMS)urun_arama_grid.SelectedItem;
                SepeteUrunEkle(urun, null);
                urunarama_layout.IsOpen = false;
                txtBarcode.Focus();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reloads the PLU buttons, for instance after prices were changed elsewhere.
        /// </summary>
        private void btn_plu_urun_goster_my_Click(object sender, EventArgs e)
        {
            PLUUrunDoldur();


        }

        /// <summary>
        /// Shows the change calculator for the current total; nothing is recorded.
        /// </summary>
        private void btn_para_ustu_my_Click(object sender, EventArgs e)
        {
            Opacity = 0.9;
            var mp = new JalmevexPopup(new PasaUstuPopup(ToplamTutar));
            mp.Baslik = "Para Üstü";
            mp.ShowDialog();
            Opacity = 1;
        }

        /// <summary>
        /// Sets the selected line's quantity to the stable scale reading; without a stable reading
        /// the click does nothing.
        /// </summary>
        private void btn_sepet_urun_terazi_my_Click(object sender, EventArgs e)
        {
            if (Terazi1Sabitmi)
            {
                secilisepet.Miktar = Convert.ToDecimal(TeraziValue);
                TutarHesapla();
            }
        }

        private void btn_yazarkasa_yazdir_my_Click(object sender, EventArgs e)
        {
        }

        #region Yazar Kasa ile İlgili Kodlar

        /// <summary>
        /// Prints a slip of the current basket when the slip printer is enabled. Lines, totals and
        /// balance are copied before the first await; the report is filled on a worker thread, then
        /// printed to TerminalAyar.FisYazici or previewed when no printer name is set. With
        /// FisNumarasiGoster on, a daily sequence number is also taken and saved to the parameters.
        /// </summary>
        public async void FisBas(string FisNo, Vw_Cariler Cari,string aciklama)
        {
            if (TerminalAyar.FisYaziciAktifMi)
            {
                try
                {
                    List<SepetdekiUrunlerFisi> fislistesi = new List<SepetdekiUrunlerFisi>();

                    foreach (var sepet in SepeturunListesi)
                    {
                        // Adet combines quantity, unit type and unit price; Tutar is the line
                        // total rounded to two decimals with midpoints away from zero, so 2.345
                        // prints 2.35.
                        fislistesi.Add(new SepetdekiUrunlerFisi()
                        {
                            UrunAdi = sepet.UrunAdi,
                            Adet = sepet.Miktar.ToString() + " " + sepet.BirimTuru + " X" + sepet.BirimFiyati.ToPara(),
                            Tutar = decimal.Round(sepet.Tutar, 2, MidpointRounding.AwayFromZero).ToString()
                        });
                    }
                    // The totals and balance are taken here as well, because the caller clears the
                    // basket as soon as FisBas reaches its first await.
                    decimal fisToplamTutar = SepeturunListesi.Sum(a => a.Tutar), fisAraTutar = SepeturunListesi.Sum(a => a.AraTutar), fisKdvTutar = SepeturunListesi.Sum(a => a.KDVTutar);
                    // Balance printed for named accounts: stored balance plus this basket's total,
                    // so 800 and 300 print 1100.
                    decimal fisBakiye = Cari.Bakiyesi.GetValueOrDefault() + ToplamTutar;

                    // The sequence counter is read from a fresh parameter row rather than the
                    // Parametreler snapshot, so each slip sees the last saved number.
                    var guncelParametreler = new BllParametreler().GetAll().FirstOrDefault();

                    DateTime bugun = DateTime.Now;
                    int? siraNoYaz = null;
                    //FİŞE SIRA NUMARASI BASILACAKMI?
                    if (Parametreler.FisNumarasiGoster == true)
                    {
                        //BUGÜNÜN SIRA NUMARASI
                        siraNoYaz = 0;
                        // The same day of year as the stored GununTarihi continues the count, 41
                        // becoming 42; a different day restarts at 1 and stores today's date. Only
                        // DayOfYear is compared, and GununTarihi must not be null here.
                        if (bugun.DayOfYear == guncelParametreler.GununTarihi.Value.DayOfYear)
                        {
                            siraNoYaz = int.Parse(guncelParametreler.SiraNo.ToString()) + 1;
                            var g = new MX_Parameters();
                            g = guncelParametreler;
                            g.SiraNo = siraNoYaz;
                            new BllParametreler().Update(g);
                        }
                        else
                        {
                            siraNoYaz = 1;
                            var g = new MX_Parameters();
                            g = guncelParametreler;
                            g.SiraNo = siraNoYaz;
                            g.GununTarihi = DateTime.Now;
                            new BllParametreler().Update(g);
                        }

                        VelteRel.Report.SepetdekiUrunlerFisiReport rpFis = new Report.SepetdekiUrunlerFisiReport();
                        Genel.LoadingPanelOpen();
                        await Task.Factory.StartNew(() =>
                        {
                            // Runs off the UI thread; values read from fields here, such as
                            // odemeSekli, SeciliSatisiDanismani and DefaultCari, are those current
                            // when the worker runs.
                            rpFis.PrinterName = TerminalAyar.FisYazici;
                            rpFis.DataSource = fislistesi;
                            rpFis.Parameters["Tarih"].Value = "Tarih:" + DateTime.Now.ToShortDateString();
                            rpFis.Parameters["Saat"].Value = "Saat:" + DateTime.Now.ToShortTimeString();
                            rpFis.Parameters["ToplamTutar"].Value = fisToplamTutar.ToPara();
                            rpFis.Parameters["AraTutar"].Value = fisAraTutar.ToPara();
                            rpFis.Parameters["KdvTutar"].Value = fisKdvTutar.ToPara();
                            rpFis.Parameters["Aciklama"].Value = Parametreler.FisAciklama +"   "+aciklama;
                            rpFis.Parameters["FisNo"].Value = FisNo;
                            rpFis.Parameters["Musteri"].Value = Cari.Definition_;
                            rpFis.Parameters["Kasiyer"].Value = Genel.AktifKullanici().Name;
                            rpFis.Parameters["SiraNo"].Value = siraNoYaz;
                            rpFis.Parameters["OdemeSekli"].Value = odemeSekli;

                            // The balance row is filled only for accounts other than DefaultCari.
                            if (Cari.LogicalRef != DefaultCari.LogicalRef)
                            {
                                rpFis.Parameters["MusteriBakiyesi"].Value = "Bakiye:" + fisBakiye.ToPara();
                            }

                            if (SeciliSatisiDanismani != null)
                            {
                                rpFis.Parameters["SatisDanismani"].Value = "Danışman:" + SeciliSatisiDanismani.AdiSoyadi;
                            }
                            else
                            {
                                rpFis.Parameters["SatisDanismani"].Value = "";
                            }

                            rpFis.CreateDocument();
                            SonYazdirilanFis = rpFis;
                        });

                        // An empty FisYazici opens a preview instead of printing.
                        if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                        {
                            rpFis.ShowPreviewDialog();
                        }
                        else
                        {
                            rpFis.Print();
                        }
                    }

                    else
                    {
                        // Same report without a sequence number.
                        VelteRel.Report.SepetdekiUrunlerFisiReport rpFis = new Report.SepetdekiUrunlerFisiReport();
                        Genel.LoadingPanelOpen();
                        await Task.Factory.StartNew(() =>
                        {
                            rpFis.PrinterName = TerminalAyar.FisYazici;
                            rpFis.DataSource = fislistesi;
                            rpFis.Parameters["Tarih"].Value = "Tarih:" + DateTime.Now.ToShortDateString();
                            rpFis.Parameters["Saat"].Value = "Saat:" + DateTime.Now.ToShortTimeString();
                            rpFis.Parameters["ToplamTutar"].Value = fisToplamTutar.ToPara();
                            rpFis.Parameters["AraTutar"].Value = fisAraTutar.ToPara();
                            rpFis.Parameters["KdvTutar"].Value = fisKdvTutar.ToPara();
                            rpFis.Parameters["Aciklama"].Value = Parametreler.FisAciklama +"  "+aciklama;
                            rpFis.Parameters["FisNo"].Value = FisNo;
                            rpFis.Parameters["Musteri"].Value = Cari.Definition_;
                            rpFis.Parameters["Kasiyer"].Value = Genel.AktifKullanici().Name;
                            rpFis.Parameters["SiraNo"].Value = "";
                            rpFis.Parameters["OdemeSekli"].Value = odemeSekli;

                            if (Cari.LogicalRef != DefaultCari.LogicalRef)
                            {
                                rpFis.Parameters["MusteriBakiyesi"].Value = "Bakiye:" + fisBakiye.ToPara();
                            }

                            if (SeciliSatisiDanismani != null)
                            {
                                rpFis.Parameters["SatisDanismani"].Value = "Danışman:" + SeciliSatisiDanismani.AdiSoyadi;
                            }
                            else
                            {
                                rpFis.Parameters["SatisDanismani"].Value = "";
                            }

                            rpFis.CreateDocument();
                            SonYazdirilanFis = rpFis;
                        });

                        if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                        {
                            rpFis.ShowPreviewDialog();
                        }
                        else
                        {
                            rpFis.Print();
                        }
                    }

                    Genel.LoadingPanelClose();
                }
                catch (Exception ee)
                {
                    // Any failure while building or printing is shown as an alert and not passed
                    // back to the caller.
                    JalmevexMessageBox.Alert(ee.Message);

                }
            }
        }

        /// <summary>
        /// Split payment: the cashier divides the total across payment types in ParcaliOdemePopup.
        /// In sale mode, after confirmation the lines go to the printer, card groups are charged
        /// through KrediKartiOdeme, other groups are printed as payments, and when the card groups
        /// succeed the receipt is closed and the invoice, stock, points, debit and per-register
        /// cash records are written. Purchase mode records nothing after the popup.
        /// </summary>
        private async void btn_parcali_odeme_my_Click(object sender, EventArgs e)
        {
            bool parcaliodemeoperasyonu = true;
            if (Parametreler.SaticiDanismaniTakip == true)
            {
                parcaliodemeoperasyonu = false;
                Opacity = 0.9;
                var popup = new JalmevexPopup(new SatisDanismaniSecPopup());
                popup.Baslik = "Satış Danışmanı Seçiniz";
                popup.ShowDialog();

                if (popup.DialogResult == true)
                {
                    SeciliSatisiDanismani = popup.SeciliSatisDanismani;
                    parcaliodemeoperasyonu = true;
                }
                Opacity = 1;
            }

            if (parcaliodemeoperasyonu)
            {
                // Without DefaultCari the current account takes its place; with neither, the split
                // payment stops.
                if (DefaultCari == null)
                {
                    if (SeciliVeresiye != null)
                    {
                        DefaultCari = SeciliVeresiye;
                    }
                    else
                    {
                        JalmevexMessageBox.Alert("Lütfen Cari Hesap Seçiniz!");
                        return;
                    }
                }

                // cari_defaultmu is true when the selected account is DefaultCari; the popup then
                // receives DefaultCari.
                bool cari_defaultmu = DefaultCari.LogicalRef == SeciliVeresiye.LogicalRef ? true : false;
                Opacity = 0.9;
                ParcaliOdemePopup parcalipopup = new ParcaliOdemePopup(SepeturunListesi, SeciliSatisiDanismani, cari_defaultmu == true ? DefaultCari : SeciliVeresiye, cari_defaultmu);
                var popup = new JalmevexPopup(parcalipopup);
                popup.Baslik = "Parçalı Ödeme Ekranı";

                // The popup is sized to the primary screen and maximized.
                Rectangle rect = Screen.PrimaryScreen.Bounds;
                popup.Width = rect.Width;
                popup.Height = rect.Height;
                popup.MaxWidth = rect.Width;
                popup.MaxHeight = rect.Height;
                popup.Top = 10;

                popup.WindowState = WindowState.Maximized;
                popup.ShowDialog();
                // The payment history and change text are kept for the slip note whatever the
                // dialog result.
                lblParaUstu = parcalipopup.OdemeGecmisiDetaylari +
                    "\r\n" +
                    parcalipopup.lbl_paraüstü.Content.ToString();

                if (popup.DialogResult == true)
                {
                    bool eftpos_tamammi = true;
                    bool nakit_tamammi = true;

                    MX_001_INVOICE fatura = new MX_001_INVOICE();

                    var sepetlistesi = SepeturunListesi;
                    var OdemeTahsilatListesi = parcalipopup.OdemeTahsilatListesi;

                    if (IsSatis)
                    {
                        // Lines are sent only while no receipt is open (fisbasildimi false);
                        // unlike KasaButtonIslem, quantities are sent as stored, without
                        // truncation, and negative lines are printed as items.
                        if (TerminalAyar != null && TerminalAyar.YazarKasaAktifMi == true && fisbasildimi == false)
                        {
                            FP300Service.CPResponse response = new FP300Service.CPResponse(StaticPrinter.Printer?.PrintDocumentHeader());
                            var toplamtutar = SepeturunListesi.Sum(a => a.Tutar);
                            foreach (var sepetItem in SepeturunListesi)
                            {
                                var data = StaticPrinter.Printer?.PrintItem(0, sepetItem.Miktar, sepetItem.BirimFiyati, YazarKasa.YazarKasa.FixTurkishUpperCase(sepetItem.UrunAdi), "1", Convert.ToInt32(sepetItem.KdvGrup), 1);
                            }
                            fisbasildimi = true;
                        }

                        // Payments are grouped by type, name, register and EftMi; ordering by
                        // EftMi descending puts card groups first, so a declined card can stop the
                        // later payments from being printed.
                        var OdemeTahsilatListesi_turler = OdemeTahsilatListesi.GroupBy(a => new { a.TahsilatTuruId, a.TahsilatAdi, a.TahsilatKasaId, a.EftMi }).OrderByDescending(a => a.Key.EftMi).ToList();

                        foreach (var item in OdemeTahsilatListesi_turler)
                        {
                            // Amount of one group, so two entries of 50 and 30 in the same
                            // register give 80.
                            var tahsiledilen_tutar = item.Sum(a => a.TahsilatEdilenTutar);

                            // A group named "pos" charges its amount through the card popup when
                            // the printer is active; without an active printer the card counts as
                            // paid.
                            if (item.Key.TahsilatAdi.ToLower() == "pos")
                            {
                                if (TerminalAyar != null && TerminalAyar.YazarKasaAktifMi == true)
                                {
                                    if (KrediKartiOdeme(tahsiledilen_tutar))
                                    {
                                        eftpos_tamammi = true;
                                        fisbasildimi = false;
                                    }
                                    else
                                    {
                                        // The declined card voided the receipt with its lines.
                                        eftpos_tamammi = false;
                                        fisbasildimi = false;
                                    }
                                }
                                else
                                {
                                    eftpos_tamammi = true;
                                    fisbasildimi = false;
                                }
                            }
                            else//Eft haricindeki odeme turleri
                            {
                                // Other groups print a payment only while no card has failed and
                                // the register has a YazarKasaIndex, split as "type|index" in the
                                // same way as in KasaButtonIslem.
                                if (eftpos_tamammi == true)
                                {
                                    if (item.FirstOrDefault().Kasa != null)
                                    {
                                        int paymentType = 0;
                                        int paymentIndex = -1;
                                        var kasa = item.FirstOrDefault().Kasa;

                                        if (kasa.YazarKasaIndex != null)
                                        {
                                            paymentType = Convert.ToInt32(kasa.YazarKasaIndex.Split('|')[0]);
                                            paymentIndex = Convert.ToInt32(kasa.YazarKasaIndex.Split('|')[1]);
                                            string odeme = StaticPrinter.Printer?.PrintPayment(paymentType, paymentIndex, tahsiledilen_tutar);
                                        }
                                        nakit_tamammi = true;
                                    }
                                }
                            }
                        }
                        // Records are written only when the card groups succeeded.
                        if (eftpos_tamammi && nakit_tamammi)
                        {
                            Genel.LoadingPanelOpen();
                            var foorter = StaticPrinter.Printer?.CloseReceipt(false);
                            fisbasildimi = false;
                            decimal puantutari = PuanKartView.PuanTutar;

                            decimal puanorani = Parametreler.PuanOrani.GetValueOrDefault();
                            await Task.Factory.StartNew(() =>
                            {
                                // The split invoice is created without a register and with the
                                // last flag true; only the debit is written here, and the
                                // collections follow per register below.
                                fatura = Genel.FaturaOlustur(FaturaBelgeTurleri.PerakendeSatisFisi, SeciliVeresiye, sepetlistesi, null, true);
                                Genel.StokHareketleriOlustur(Sign.Cikis, StokHareketIslemTuru.Satis, fatura, SeciliVeresiye, sepetlistesi, SeciliSatisiDanismani);
                                if (SeciliPuanKarti != null)
                                {
                                    var puanekle = Genel.PuanOlustur(SeciliPuanKarti, fatura.BelgeNo, puantutari, puanorani, "", DAL.Enums.Sign.Giris);
                                }
                                var carihareket = Genel.CariHareketOlustur(CariHareketIslemTuru.PerakendeSatis, Sign.Giris, fatura, SeciliVeresiye, sepetlistesi.Sum(a => a.Tutar));
                            });
                            foreach (var item in OdemeTahsilatListesi_turler)
                            {
                                // Groups with TahsilatTuruId 1 write one cash-collection and one
                                // register movement per register, so 50 and 30 in one register and
                                // 20 in another give movements of 80 and 20. TahsilatTuruId 2
                                // records nothing here.
                                if (item.FirstOrDefault().TahsilatTuruId == 1)
                                {
                                    foreach (var item_kasa in item.Where(a => a.TahsilatTuruId == 1).GroupBy(a => (int)a.TahsilatKasaId))
                                    {
                                        await Task.Factory.StartNew(() =>
                                        {
                                            var ch = Genel.CariHareketOlustur(CariHareketIslemTuru.NakitTahsilat, Sign.Cikis, fatura, SeciliVeresiye, item_kasa.Sum(a => a.TahsilatEdilenTutar));
                                            var kh = Genel.KasaHareketiOlustur(Sign.Giris, KasaHareketiIslemTuru.NakitTahsilat, fatura, item_kasa.FirstOrDefault().TahsilatKasaId, SeciliVeresiye, item_kasa.Sum(a => a.TahsilatEdilenTutar));
                                        });

                                    }

                                }
                                else if (item.FirstOrDefault().TahsilatTuruId == 2)
                                {
                                }
                            }
                            Genel.LoadingPanelClose();
                            if (IsSatis)
                            {
                                if (TerminalAyar.DevamliFisBasilsinMi)
                                {

                                    // lblParaUstu becomes the slip note, so the printed slip shows
                                    // the payment breakdown and change.
                                    FisBas(fatura.BelgeNo, SeciliVeresiye,lblParaUstu);
                                }
                                HangiFiyatTarifesi = "F10";
                            }
                            else
                            {
                                HangiFiyatTarifesi = "F9";
                            }
                            SonOdenenTutar = SepeturunListesi.Sum(p => p.Tutar);
                            SeciliVeresiye = null;
                            SepetTemize(false);
                        }
                    }
                }
                Opacity = 1;
            }
        }

        /// <summary>
        /// Shows the card payment popup for tutar and returns its confirmation. On cancel it voids
        /// the open printer receipt, ignoring errors, before returning false, so callers must not
        /// close that receipt afterwards and its item lines are gone from the printer.
        /// </summary>
        public bool KrediKartiOdeme(decimal tutar)
        {
            FP300Service.CPResponse response = null;
            KrediKartiOdemePopup kredikartipopup = new KrediKartiOdemePopup(tutar);

            this.Opacity = 0.9;
            JalmevexPopup parsapopup = new JalmevexPopup(kredikartipopup);
            parsapopup.Baslik = "Kredi Kartı Ödeme Bilgileri";
            parsapopup.ShowDialog();
            this.Opacity = 1.0;

            if (parsapopup.DialogResult == true)
            {
                return true;
            }
            else
            {
                try
                {
                    response = new FP300Service.CPResponse(StaticPrinter.Printer.VoidReceipt());
                }
                catch (Exception)
                {
                }
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Fast price change for Type 2 users or when KasiyerFiyatDegistirsinMi is set; the PLU
        /// buttons reload afterwards, while lines already in the basket keep their prices.
        /// </summary>
        private void btn_hizli_fiyat_degistir_my_Click(object sender, EventArgs e)
        {
            if (Genel.AktifKullanici().Type == 2 || Parametreler.KasiyerFiyatDegistirsinMi == true)
            {
                Opacity = 0.9;


                var popup = new JalmevexPopup(new Pages.HizliFiyatDegistir());
                popup.Baslik = "Hızlı Fiyat Değiştir";
                popup.ShowDialog();

                PLUUrunDoldur();
                Opacity = 1;
            }
            else
            {
                JalmevexMessageBox.Alert("Hızlı Fiyat Değiştirme Yetkiniz Bulunmamaktadır.");
            }
        }

        /// <summary>
        /// Toggles the selected line between sale and return by flipping IadeMi and negating its
        /// quantity: 2 becomes -2 and back to 2. KasaButtonIslem turns negative lines into
        /// ToplamIade.
        /// </summary>
        private void btn_iade_al_my_Click(object sender, EventArgs e)
        {
            SeciliSepetItem.IadeMi = !SeciliSepetItem.IadeMi;
            if (SeciliSepetItem.IadeMi)
            {
                txt_iade_al.Text = "İADE AL İPTAL";
            }
            else
            {
                txt_iade_al.Text = "İADE AL";
            }

            SeciliSepetItem.Miktar = SeciliSepetItem.Miktar * -1;

            TutarHesapla();

        }

        /// <summary>
        /// Prints a gift slip with the selected line's product name and barcode; no amount is
        /// printed, and errors end in an alert.
        /// </summary>
        private async void btn_hediye_fisi_my_Click(object sender, EventArgs e)
        {
            if (TerminalAyar.FisYaziciAktifMi)
            {
                try
                {
                    VelteRel.Report.HediyeDegisimFisiReport rpFis = new Report.HediyeDegisimFisiReport();
                    Genel.LoadingPanelOpen();
                    await Task.Factory.StartNew(() =>
                    {
                        rpFis.PrinterName = TerminalAyar.FisYazici;
                        rpFis.Parameters["Tarih"].Value = "Tarih:" + DateTime.Now.ToShortDateString();
                        rpFis.Parameters["Saat"].Value = "Saat:" + DateTime.Now.ToShortTimeString();
                        rpFis.Parameters["Kasiyer"].Value = Genel.AktifKullanici().Name;
                        rpFis.Parameters["UrunAdi"].Value = SeciliSepetItem.UrunAdi;
                        rpFis.Parameters["Barcode1"].Value = SeciliSepetItem.Barcode1;
                        rpFis.CreateDocument();
                    });
                    Genel.LoadingPanelClose();

                    if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                    {
                        rpFis.ShowPreviewDialog();
                    }
                    else
                    {
                        rpFis.Print();
                    }
                }
                catch (Exception ee)
                {
                    JalmevexMessageBox.Alert(ee.Message);
                }
            }
        }

        /// <summary>
        /// Opens the cash collection page only when KasiyerCariTahsilatiYapsinMi is set; errors
        /// from the page are swallowed.
        /// </summary>
        private void btn_hizli_tahsilat_my_Click(object sender, EventArgs e)
        {
            if (Parametreler.KasiyerCariTahsilatiYapsinMi == true)
            {
                try
                {
                    Opacity = 0.9;
                    var popup = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.NakitTahsilat, null));
                    popup.Baslik = "Nakit Tahsilat";
                    popup.Baslik = JalmevexIslemTurleri.NakitTahsilat.StringValue();
                    popup.ShowDialog();
                    Opacity = 1;
                }
                catch (Exception)
                {
                }

            }
            else
            {
                JalmevexMessageBox.Alert("Bu İşlem İçin Yetkiniz Bulunmamaktadır.");              
            }
        }

        /// <summary>
        /// Extra barcode for the product selected in the search grid: its stock view row is loaded
        /// on a worker thread and passed to EkBarkodTanimlaPopup.
        /// </summary>
        private async void Contex_EkBarkod_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                var item = urun_arama_grid.SelectedItem as MX_001_ITEMS;
                if (item != null)
                {
                    Vw_Stoklar vw_tok = null;
                    Genel.LoadingPanelOpen();
                        await Task.Factory.StartNew(() =>
                        {
                            vw_tok = new Bll_Vw_Stoklar().FirstorDefault(a => a.LogicalRef == item.LogicalRef);
                        });
                    Genel.LoadingPanelClose();
                    var Popup = new JalmevexPopup(new EkBarkodTanimlaPopup(vw_tok));
                    Popup.Baslik = item.Name + " Ek Barkod Tanımla";
                    Popup.ShowDialog();

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Direct stock entry uses the same permission as price changes: Type 2 users or
        /// KasiyerFiyatDegistirsinMi.
        /// </summary>
        private void btn_stok_girisi_my_Click(object sender, EventArgs e)
        {
            try
            {
                if (Genel.AktifKullanici().Type == 2 || Parametreler.KasiyerFiyatDegistirsinMi == true)
                {
                    Opacity = 0.9;
                    var popup = new JalmevexPopup(new TopluStokGirisiPopup());
                    popup.Baslik = "Doğrudan Stok Girişi";
                    popup.ShowDialog();
                    Opacity = 1;
                }
                else
                {
                    JalmevexMessageBox.Alert("Stok girişi yetkiniz bulunmamaktadır.");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lists recent sale slips; failures are swallowed.
        /// </summary>
        private void btn_son_fis_yazdir_my_Click(object sender, EventArgs e)
        {
            try
            {
                Opacity = 0.9;
                var popup = new JalmevexPopup(new SonSatisFisiPopup());
                popup.Baslik = "Son Satış Fişleri";
                popup.ShowDialog();
                Opacity = 1;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Clicking the weight box sends a command to the scale: the text "KEY17", the single byte
        /// in fbarkodAuthorize2 and CR LF, with 1 ms pauses and a 5 s write timeout. A write
        /// failure shows a message; nothing is sent when the port is missing or closed.
        /// </summary>
        private void txt_terazi_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (serial1 != null)
            {
                if (serial1.IsOpen == true)
                {
                    serial1.WriteTimeout = 5000;

                    string fbarkodAuthorize = "KEY17";
                    string newline = "\r\n";
                    byte[] fbarkodAuthorize2 = new byte[] { 0xaf };
                    byte[] newline2 = new byte[] { 0x23 };
                    try
                    {
                        serial1.Write(fbarkodAuthorize);
                        System.Threading.Thread.Sleep(1);
                        serial1.Write(fbarkodAuthorize2, 0, 1);
                        System.Threading.Thread.Sleep(1);
                        serial1.Write(newline);
                        System.Threading.Thread.Sleep(1);
                    }
                    catch
                    {
                        System.Windows.MessageBox.Show("Tartım işlemi devam ettiği için, dara alırken sorun oluştu.");
                    }
                }
            }
        }

        #region Ekran

        /// <summary>
        /// Writes to the customer display port when it exists and is open. The clearBuffer bytes
        /// always go first; "CLR" stops there, otherwise the text follows, and "BF" and "TF" each
        /// append their own byte sequence while other commands send only the text. Errors are
        /// swallowed, so a disconnected display never interrupts a sale.
        /// </summary>
        private void EkranaGonder(string gonderilecekVeri, string command)
        {
            try
            {
                if (serialEkran != null && serialEkran.IsOpen)
                {
                    // Each write waits at most 5 s before failing into the catch.
                    serialEkran.WriteTimeout = 5000;

                    byte[] clearBuffer = new byte[] { 0x0C, 0x0E };
                    byte[] barKodFiyatGoster = new byte[] { 0x1B, 0x73, 0x31 };
                    byte[] tutarFiyatGoster = new byte[] { 0x1B, 0x73, 0x32 };

                    serialEkran.Write(clearBuffer, 0, clearBuffer.Length);
                    if (command != "CLR")
                    {
                        serialEkran.Write(gonderilecekVeri);
                        if (command == "BF")
                            serialEkran.Write(barKodFiyatGoster, 0, barKodFiyatGoster.Length);
                        else if (command == "TF")
                        {
                            serialEkran.Write(tutarFiyatGoster, 0, tutarFiyatGoster.Length);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion
    }
}
