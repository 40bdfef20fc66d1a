/*
 * Edits the application's settings record and this terminal's device settings on one page. The
 * constructor fills the choice lists. The Loaded handler then reads the first settings row on a
 * background task and copies it, together with Genel.TerminalAyar, into the controls. Saving
 * checks three required choices, copies the controls back into Parametre, inserts or updates the
 * row, and then writes the device settings as JSON to terminal.jalmevex. A test button opens a TCP
 * or serial FP300Service connection, matches a CompactPrinter over it and closes it again; the
 * connection, the printer and the match flag live in static fields that every instance of the page
 * shares.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.MyType;
using VelteRel.BLL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.YazarKasa;
using System.IO.Ports;
using System.IO;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for ParametrelerPage.xaml
    /// </summary>
    public partial class ParametrelerPage : UserControl, FP300Service.IBridge
    {
        /// <summary>
        /// Set by the caller; it decides whether closing shuts the hosting popup window or the
        /// active tab.
        /// </summary>
        public bool IsPopup { get; set; }

        /// <summary>
        /// The settings row being edited. It is null until the Loaded handler's background read
        /// finishes, and on a fresh page it stays null if that read throws.
        /// </summary>
        public MX_Parameters Parametre { get; set; }
        /// <summary>
        /// Static, so a connection held by one page instance is the one every other instance sees
        /// through Connection; the test button expects it to be null between tests.
        /// </summary>
        static FP300Service.IConnection conn;
        /// <summary>
        /// Assigned only by MatchExDevice. SetFiscalId writes the register number into it only when
        /// it is non-null.
        /// </summary>
        static Hugin.POS.CompactPrinter.FP300.ICompactPrinter printer;
        /// <summary>
        /// True after a successful match on the current connection. MatchExDevice returns early
        /// while it is set, and the test button clears it whenever it drops the connection.
        /// </summary>
        static bool isMatchedBefore;

        public ParametrelerPage(bool isPopup)
        {
            // Every list is filled here, before Loaded, so the stored ids and names that
            // ParametreDoldur assigns later can find matching items. CariDoldur and KasaDoldur
            // read the database synchronously on the UI thread.
            InitializeComponent();
            IsPopup = isPopup;
            CariDoldur();
            KasaDoldur();
            AktifYaziciDoldur();
            AktifPortlar();
            OnTanimliFİyat();
            RiskAsimiDoldur();
            TeraziOlustur();
            Loaded += ParametrelerPage_Loaded;
        }

        private void TeraziOlustur()
        {
            // The terazi types are fixed here. YazarKasaAyarKaydet stores the chosen Adi and
            // ParametreDoldur restores it as upper-cased text, so these names must stay upper case
            // to be found again.
            var teraziTurleri = new List<TeraziTuru>();
            teraziTurleri.Add(new TeraziTuru() { Adi = "CAS", Index = 1 });
            teraziTurleri.Add(new TeraziTuru() { Adi = "TEM", Index = 2 });
            teraziTurleri.Add(new TeraziTuru() { Adi = "TEM_EGE_TB", Index = 3 });
            ComboTeraziTuru1.ItemsSource = teraziTurleri;
        }

        private void OnTanimliFİyat()
        {
            // The save handler converts this combo's EditValue to an int for DefaultSatisAlani,
            // and the value must be non-null before anything is saved.
            var list = new List<OntanimliFiyat>();
            list.Add(new OntanimliFiyat() { Adi = "Fiyat 1", Id = 1 });
            list.Add(new OntanimliFiyat() { Adi = "Fiyat 2", Id = 2 });
            list.Add(new OntanimliFiyat() { Adi = "Fiyat 3", Id = 3 });
            list.Add(new OntanimliFiyat() { Adi = "Fiyat 4", Id = 4 });
            ComboOnTanimFiyat.ItemsSource = list;
        }

        /// <summary>
        /// Item for the terazi type combo; only Adi is written to the terminal file.
        /// </summary>
        public class TeraziTuru
        {
            public int Index { get; set; }
            public string Adi { get; set; }
        }

        /// <summary>
        /// Item for the default price combo.
        /// </summary>
        public class OntanimliFiyat
        {
            public int Id { get; set; }
            public string Adi { get; set; }
        }

        private void AktifPortlar()
        {
            // One list instance backs both port combos. The first entry has a null name, so a port
            // can be left unchosen and is then saved as a null port name. COM20 is appended after
            // the ports found on this machine, whether or not that port exists.
            var list = new List<Portlar>();
            var ports = SerialPort.GetPortNames();
            list.Add(new Portlar() { PortAdi = null });
            foreach (string port in ports)
            {
                list.Add(new Portlar() { PortAdi = port });
            }
            list.Add(new Portlar() { PortAdi = "COM20" });
            ComboTeraziPort1.ItemsSource = list;
            ComboYazarKasaPort.ItemsSource = list;
        }

        private void AktifYaziciDoldur()
        {
            // Built from the printers installed on this machine, so a saved printer name that is
            // no longer installed has no item to match when it is restored by text. One list backs
            // both the receipt printer combo and the barcode printer combo.
            var list = new List<Yazicilar>();
            foreach (string item in PrinterSettings.InstalledPrinters)
            {
                list.Add(new Yazicilar() { YaziciAdi = item });
            }
            ComboFisYazici1.ItemsSource = list;
            ComboBarkodYazici1.ItemsSource = list;
        }

        private void KasaDoldur()
        {
            // Read without change tracking; the save handler stores the selected value as
            // OnTanimKasa through Convert.ToInt32.
            ComboKasa.ItemsSource = new BllKasalar().GetAll_AsNoTracking();
        }

        private void CariDoldur()
        {
            // Same pattern as KasaDoldur; the selected value becomes PesinSatisHesabi.
            ComboCari.ItemsSource = new BllCariKartlar().GetAll_AsNoTracking();
        }

        /// <summary>
        /// Yükleme Olayı
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void ParametrelerPage_Loaded(object sender, RoutedEventArgs e)
        {
            // ESC and F3 both run the close handler. The settings read runs off the UI thread
            // behind the loading panel, and the finally block closes the panel whether or not the
            // read throws.
            FirmaAdi.Focus();
            
            HotKeyPress keys = new HotKeyPress();
            CommandBindings.AddRange(keys.HotKeyPressList());
            keys.ESC_Press += btn_kapat_my_Click;
            keys.F3_Press += btn_kapat_my_Click;

            Genel.LoadingPanelOpen();
            try
            {
                // Only the first row is used. With no rows a new MX_Parameters is used instead, so
                // the page still opens and a save can create the row.
                await Task.Factory.StartNew(() => { Parametre = new BllParametreler().GetAll().FirstOrDefault() ?? new MX_Parameters(); });
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert("Hatalı İşlem \n" + ex.Message);
            }
            finally
            {
                Genel.LoadingPanelClose();
            }

            // On a fresh page Parametre is null here only when the read threw, because a
            // successful read always assigns a non-null value; the branch below then resets every
            // control.
            if (Parametre != null)
            {
                ParametreDoldur();
            }
            else
            {
                ComboKasa.EditValue = null;
                ComboOnTanimFiyat.EditValue = null;
                ComboBarkodYazici1.EditValue = null;
                ComboCari.EditValue = null;
                ComboFisYazici1.EditValue = null;
                ComboTeraziPort1.EditValue = null;
                ComboYazarKasaPort.EditValue = null;
                YazarKasaAktifMi1.IsChecked = false;
                DevamliFisBasilsinMi1.IsChecked = false;
                SatisUrunGrupla.IsChecked = false;
                FisYaziciAktifMi1.IsChecked = false;
                SmsSifre.EditValue = null;
                SmsKullaniciAdi.EditValue = null;
                SmsGorunenAd.EditValue = null;
                SatisSonrasiCariEkleme.IsChecked = false;
                ComboRiskAsimiKontrol.EditValue = null;
                SatisSirasindaStokMiktari.IsChecked = false;
                KasiyerCariTahsilatiYapsinMi.IsChecked = false;
                grp_yazarkasa.IsEnabled = false;
                // Overrides the null assigned above, so the first entry of the risk list ends up
                // selected.
                ComboRiskAsimiKontrol.SelectedIndex = 0;
                HitKontrol.IsChecked = false;
                PLUFiyatGoster.IsChecked = false;
                AlisFiyatiniSonSatinalmadanAl.IsChecked = false;
                chbTeraziGoster.IsChecked = true;
            }
        }

        /// <summary>
        /// Parametreleri Doldur
        /// </summary>
        private void ParametreDoldur()
        {
            // Copies the settings row into the controls. The terminal part comes from
            // Genel.TerminalAyar, not from the row, and combo EditValues can match only because
            // the constructor filled their lists first.
            FirmaAdi.Text = Parametre.FirmaAdi;
            FirmaAdres.Text = Parametre.FirmaAdres;
            FirmaEmail.Text = Parametre.FirmaEmail;
            FirmaTelefon.Text = Parametre.FirmaTelefonu;
            FirmaVergiDairesi.Text = Parametre.FirmaVD;
            FirmaVergiNo.Text = Parametre.FirmaVN;
            FirmaWeb.Text = Parametre.FirmaWeb;
            ComboOnTanimFiyat.EditValue = Parametre.DefaultSatisAlani;
            ComboCari.EditValue = Parametre.PesinSatisHesabi;
            ComboKasa.EditValue = Parametre.OnTanimKasa;
            FisAciklama.Text = Parametre.FisAciklama;
            SaticiDanismanTakibi.IsChecked = Parametre.SaticiDanismaniTakip;
            PuanOrani.EditValue = Parametre.PuanOrani;
            ComboRiskAsimiKontrol.EditValue = Parametre.RiskAsimiKontrol;
            SatisSirasindaStokMiktari.IsChecked = Parametre.SatisSirasindaStokMiktari;
            KasiyerCariTahsilatiYapsinMi.IsChecked = Parametre.KasiyerCariTahsilatiYapsinMi;
            HitKontrol.IsChecked = Parametre.HitKontrol;
            PLUFiyatGoster.IsChecked = Parametre.PLUFiyatGoster;
            AlisFiyatiniSonSatinalmadanAl.IsChecked = Parametre.AlisFiyatiniSonSatinalmadanAl;
            // SatisUrunGrupla is nullable, and a null value is shown as unchecked.
            SatisUrunGrupla.IsChecked = Parametre.SatisUrunGrupla ?? false;
            chbKasiyerHizliFiyatDegistirsin.IsChecked = Parametre.KasiyerFiyatDegistirsinMi;
            chbKasiyerStokTanimlayabilsin.IsChecked = Parametre.KasiyerStokGirsinMi;
            chbTeraziGoster.IsChecked = Parametre.TeraziGoster;
            chbKasiyerVeresiyeSatabilsin.IsChecked = Parametre.KasiyerVeresiyeSatsinMi;
            // A null barcode counter is shown as 000001. If the editor's EditValue holds that
            // text, the save handler's Convert.ToInt64 stores it as 1.
            BarkodlamaNo.Text = Parametre.BarkodlamaNo?.ToString() ?? "000001";
            SatisSonrasiCariEkleme.IsChecked = Parametre.SatisSonrasiCariEkleme;
            chbSiraNoGoster.IsChecked = Parametre.FisNumarasiGoster;

            SmsGorunenAd.Text = Parametre.SmsGorunenAd;
            SmsKullaniciAdi.Text = Parametre.SmsKullaniciAdi;
            SmsSifre.Text = Parametre.SmsSifre;

            // Both transport boxes are cleared first, so with no terminal settings neither TCP nor
            // serial is chosen.
            chechbox_TCPIP.IsChecked = false;
            checkbox_SERIPORT.IsChecked = false;
            var terminalAyar = Genel.TerminalAyar;
            if (terminalAyar != null)
            {
                chechbox_TCPIP.IsChecked = terminalAyar.TCPMi;
                TCP_IP.Text = terminalAyar.TCPIP;
                TCP_PORT.Text = terminalAyar.TCPPORT;
                checkbox_SERIPORT.IsChecked = terminalAyar.SERIMi;
                // The port, printer and terazi combos are restored by Text, so a saved name
                // selects an item only when the list holds one with that display text.
                ComboYazarKasaPort.Text = terminalAyar.SERIPORT;
                BOUDRATE.Text = terminalAyar.BOUDRATE;
                FISCALID.Text = terminalAyar.FISCALID;
                grup_seriport.IsEnabled = terminalAyar.SERIMi;
                grup_tcpip.IsEnabled = terminalAyar.TCPMi;
                YazarKasaAktifMi1.IsChecked = terminalAyar.YazarKasaAktifMi;
                grp_yazarkasa.IsEnabled = terminalAyar.YazarKasaAktifMi;
                FisYaziciAktifMi1.IsChecked = terminalAyar.FisYaziciAktifMi;
                ComboFisYazici1.IsEnabled = FisYaziciAktifMi1.IsChecked.Value;
                DevamliFisBasilsinMi1.IsChecked = terminalAyar.DevamliFisBasilsinMi;
                DevamliFisBasilsinMi1.IsEnabled = FisYaziciAktifMi1.IsChecked.Value;
                YazarKasaAktifMi1.IsChecked = terminalAyar.YazarKasaAktifMi;
                ComboTeraziPort1.Text = terminalAyar.TeraziPort;
                ComboFisYazici1.Text = terminalAyar.FisYazici;
                ComboBarkodYazici1.Text = terminalAyar.BarkodYazici;
                // Upper-cased so that a lower-case name in the file still matches the upper-case
                // items; a null type stays null.
                ComboTeraziTuru1.Text = terminalAyar.TeraziTuru?.ToUpper();
                chbYazarKasaSurekliGondersinMi.IsChecked = terminalAyar.YazarKasaSurekliGondersin;
            }
            else
            {
                // Without terminal settings the device groups stay disabled until the user ticks
                // the matching checkboxes.
                grup_seriport.IsEnabled = false;
                grup_tcpip.IsEnabled = false;
                grp_yazarkasa.IsEnabled = false;
            }
        }


        /// <summary>
        /// Kaydet butonu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            // Missing choices are collected into one message so the user sees all of them at once.
            // Nothing is copied or saved unless all three are set.
            try
            {
                var mesaj = new StringBuilder();
                if (ComboOnTanimFiyat.EditValue == null)
                {
                    mesaj.AppendLine("Lütfen Ön Tanımlı Fiyat Alanını Seçiniz");
                }

                if (ComboCari.EditValue == null)
                {
                    mesaj.AppendLine("Lütfen Ön Tanımlı Cari Seçiniz");
                }

                if (ComboKasa.EditValue == null)
                {
                    mesaj.AppendLine("Lütfen Ön Tanımlı Kasa Seçiniz");
                }

                if (mesaj.Length == 0)
                {
                    // Each EditValue goes through Convert.ToInt32, so it must be a number or
                    // numeric text; anything else throws, and the catch at the end shows the
                    // message.
                    Parametre.DefaultSatisAlani = Convert.ToInt32(ComboOnTanimFiyat.EditValue);
                    Parametre.OnTanimKasa = Convert.ToInt32(ComboKasa.EditValue);
                    Parametre.PesinSatisHesabi = Convert.ToInt32(ComboCari.EditValue);
                    Parametre.FirmaAdi = FirmaAdi.Text;
                    Parametre.FirmaAdres = FirmaAdres.Text;
                    Parametre.FirmaEmail = FirmaEmail.Text;
                    Parametre.FirmaTelefonu = FirmaTelefon.Text;
                    Parametre.FirmaVD = FirmaVergiDairesi.Text;
                    Parametre.FirmaVN = FirmaVergiNo.Text;
                    Parametre.FirmaWeb = FirmaWeb.Text;
                    Parametre.FisAciklama = FisAciklama.Text;
                    Parametre.SaticiDanismaniTakip = SaticiDanismanTakibi.IsChecked;
                    Parametre.HitKontrol = HitKontrol.IsChecked;
                    Parametre.PLUFiyatGoster = PLUFiyatGoster.IsChecked;
                    // An empty points ratio is stored as 0.
                    Parametre.PuanOrani = PuanOrani.EditValue != null ? DevExpress.Xpf.Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(PuanOrani.EditValue) : 0;
                    Parametre.RiskAsimiKontrol = Convert.ToInt32(ComboRiskAsimiKontrol.EditValue);
                    Parametre.KasiyerCariTahsilatiYapsinMi = KasiyerCariTahsilatiYapsinMi.IsChecked;
                    Parametre.KasiyerStokGirsinMi = chbKasiyerStokTanimlayabilsin.IsChecked;
                    Parametre.KasiyerFiyatDegistirsinMi = chbKasiyerHizliFiyatDegistirsin.IsChecked;
                    Parametre.KasiyerVeresiyeSatsinMi = chbKasiyerVeresiyeSatabilsin.IsChecked;
                    Parametre.SatisUrunGrupla = SatisUrunGrupla.IsChecked ?? false;
                    // These two nullable check states are stored as false when null; the other
                    // IsChecked values are copied with their null.
                    Parametre.AlisFiyatiniSonSatinalmadanAl = AlisFiyatiniSonSatinalmadanAl.IsChecked ?? false;
                    // Convert.ToInt64 turns a null EditValue into 0 and throws on non-numeric
                    // text, which the outer catch reports.
                    Parametre.BarkodlamaNo = Convert.ToInt64(BarkodlamaNo.EditValue);
                    Parametre.SatisSonrasiCariEkleme = SatisSonrasiCariEkleme.IsChecked;
                    Parametre.SatisSirasindaStokMiktari = SatisSirasindaStokMiktari.IsChecked;
                    Parametre.SmsGorunenAd = SmsGorunenAd.Text;
                    Parametre.SmsKullaniciAdi = SmsKullaniciAdi.Text;
                    Parametre.SmsSifre = SmsSifre.Text;
                    Parametre.TeraziGoster = chbTeraziGoster.IsChecked;
                    Parametre.FisNumarasiGoster = chbSiraNoGoster.IsChecked;

                    // Id 0 means the row is not stored yet, so it is inserted. The terminal file
                    // is written after the database insert or update has finished.
                    if (Parametre.Id == 0) //Ekleme
                    {
                        Genel.LoadingPanelOpen();
                        try
                        {
                            // If Ekle throws, the panel still closes, the terminal file is not
                            // written and the outer catch shows the error; the update branch
                            // behaves the same way.
                            await Task.Factory.StartNew(() => { new BllParametreler().Ekle(Parametre); });
                        }
                        finally
                        {
                            Genel.LoadingPanelClose();
                        }

                        // The device settings go to a local file rather than into the settings
                        // row.
                        YazarKasaAyarKaydet();
                    }
                    else //Güncelleme
                    {
                        Genel.LoadingPanelOpen();
                        try
                        {
                            await Task.Factory.StartNew(() => { new BllParametreler().Guncelle(Parametre); });
                        }
                        finally
                        {
                            Genel.LoadingPanelClose();
                        }

                        YazarKasaAyarKaydet();
                    }

                    // Reached only after both the database write and the file write succeed.
                    JalmevexMessageBox.Information("İşlem Tamamlandı");
                }
                else
                {
                    JalmevexMessageBox.Alert(mesaj.ToString());
                }
            }
            catch (Exception ee)
            {
                JalmevexMessageBox.Alert("Hatalı İşlem \n" + ee.Message);
            }
        }

        /// <summary>
        /// Kapat butonu
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            // ESC and F3 also arrive here through the hotkey bindings.
            if (IsPopup)
            {
                try
                {
                    // If the host window is not a JalmevexPopup, the cast throws, the exception is
                    // swallowed and nothing closes.
                    var pop = (JalmevexPopup)Window.GetWindow(this);
                    pop.Close();
                }
                catch (Exception)
                {

                }
            }
            else
            {
                // Used when the page is hosted as a tab rather than as a popup.
                Genel.AktifTabKapat();
            }
        }

        /// <summary>
        /// Overwrites terminal.jalmevex in the process's current directory with one JSON line.
        /// Combo values are cast to the page's item classes, so EditValue must hold the selected
        /// item object, and a null selection gives a null name. Unset checkboxes become false
        /// through GetValueOrDefault; the continuous-send box is the exception, because its
        /// IsChecked.Value throws when it holds null.
        /// </summary>
        private void YazarKasaAyarKaydet()
        {
            StreamWriter stremYaz = new StreamWriter("terminal.jalmevex");
            TerminalAyar terminalAyar = new TerminalAyar();
            terminalAyar.FisYazici = ((Yazicilar)ComboFisYazici1.EditValue)?.YaziciAdi;
            terminalAyar.BarkodYazici = ((Yazicilar)ComboBarkodYazici1.EditValue)?.YaziciAdi;
            terminalAyar.TeraziPort = ((Portlar)ComboTeraziPort1.EditValue)?.PortAdi;
            // Uses SelectedItem rather than EditValue and keeps only the display name, which
            // ParametreDoldur upper-cases when it restores it.
            terminalAyar.TeraziTuru = ((TeraziTuru)ComboTeraziTuru1.SelectedItem)?.Adi;
            terminalAyar.FisYaziciAktifMi = FisYaziciAktifMi1.IsChecked.GetValueOrDefault();
            terminalAyar.DevamliFisBasilsinMi = DevamliFisBasilsinMi1.IsChecked.GetValueOrDefault();
            terminalAyar.YazarKasaAktifMi = YazarKasaAktifMi1.IsChecked.GetValueOrDefault();
            terminalAyar.FISCALID = FISCALID.Text;
            terminalAyar.TCPMi = chechbox_TCPIP.IsChecked.GetValueOrDefault();
            terminalAyar.TCPIP = TCP_IP.Text;
            terminalAyar.TCPPORT = TCP_PORT.Text;
            terminalAyar.SERIMi = checkbox_SERIPORT.IsChecked.GetValueOrDefault();
            terminalAyar.SERIPORT = ((Portlar)ComboYazarKasaPort.EditValue)?.PortAdi;
            terminalAyar.BOUDRATE = BOUDRATE.Text;
            terminalAyar.YazarKasaSurekliGondersin = chbYazarKasaSurekliGondersinMi.IsChecked.Value;
            var ter = JsonProsess.Serialize(terminalAyar);
            stremYaz.WriteLine(ter);
            stremYaz.Close();
        }

        private void FisYaziciAktifMi_Checked(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Ticking the receipt printer box enables the printer choice and the continuous receipt
        /// option. Unticking it disables both but keeps their values, which are still saved.
        /// </summary>
        private void FisYaziciAktifMi_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (FisYaziciAktifMi1.IsChecked.Value)
            {
                ComboFisYazici1.IsEnabled = true;
                DevamliFisBasilsinMi1.IsEnabled = true;
            }
            else
            {
                ComboFisYazici1.IsEnabled = false;
                DevamliFisBasilsinMi1.IsEnabled = false;
            }
        }

        /// <summary>
        /// The YazarKasa group follows this checkbox; ParametreDoldur sets the same enabled state
        /// from the saved flag.
        /// </summary>
        private void YazarKasaAktifMi_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (YazarKasaAktifMi1.IsChecked.Value)
            {
                grp_yazarkasa.IsEnabled = true;

            }
            else
            {
                grp_yazarkasa.IsEnabled = false;
            }
        }

        public class Yazicilar
        {
            public string YaziciAdi { get; set; }
        }

        public class Portlar
        {
            public string PortAdi { get; set; }
        }

        private void RiskAsimiDoldur()
        {
            // Each enum member becomes a pair of its string label and its int value. The save
            // handler converts the selected value back to an int for RiskAsimiKontrol.
            List<KeyValuePair<string, int>> enumListesi = MyEnum.EnumToList<RiskAsimiKontrol>().Select(a => new KeyValuePair<string, int>(MyEnum.StringValue(a), (int)a)).ToList();
            ComboRiskAsimiKontrol.ItemsSource = enumListesi;
            ComboRiskAsimiKontrol.RefreshData();
        }

        /// <summary>
        /// Checking TCP unchecks serial and switches which group is enabled, which keeps the two
        /// transports mutually exclusive; the serial handler mirrors this.
        /// </summary>
        private void chechbox_TCPIP_Checked(object sender, RoutedEventArgs e)
        {
            if (chechbox_TCPIP.IsChecked.Value)
            {
                checkbox_SERIPORT.IsChecked = false;
                grup_seriport.IsEnabled = false;
                grup_tcpip.IsEnabled = true;
            }
        }

        private void checkbox_SERIPORT_Checked(object sender, RoutedEventArgs e)
        {
            if (checkbox_SERIPORT.IsChecked.Value)
            {
                chechbox_TCPIP.IsChecked = false;
                grup_seriport.IsEnabled = true;
                grup_tcpip.IsEnabled = false;
            }
        }

        /// <summary>
        /// Unchecking either box disables only its own group, so both boxes can end up unchecked
        /// with both groups disabled.
        /// </summary>
        private void chechbox_TCPIP_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (!chechbox_TCPIP.IsChecked.Value)
            {
                grup_tcpip.IsEnabled = false;
            }
        }

        private void checkbox_SERIPORT_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (!checkbox_SERIPORT.IsChecked.Value)
            {
                grup_seriport.IsEnabled = false;
            }
        }

        /// <summary>
        /// IBridge member backed by the static field, so setting it from one page changes it for
        /// every instance.
        /// </summary>
        public FP300Service.IConnection Connection
        {
            get { return conn; }
            set { conn = value; }
        }

        /// <summary>
        /// Read-only through the bridge; only MatchExDevice assigns the field behind it.
        /// </summary>
        public Hugin.POS.CompactPrinter.FP300.ICompactPrinter Printer =>
            printer;

        /// <summary>
        /// A new connection is opened, matched and closed only while no connection is held. An
        /// attempt that fails closes and releases its connection.
        /// </summary>
        private void btn_yazarkasa_test_my_Click(object sender, EventArgs e)
        {
            // hataTipi names the stage for the error text. It switches to the matching stage once
            // Open succeeds, so a failing match or register number step is reported as EŞLEME
            // HATASI. If neither transport box is ticked, Connection stays null and Open throws,
            // which is reported as a connection error.
            string hataTipi = "BAĞLANTI HATASI: ";
            try
            {

                if (Connection == null)
                {
                    if (chechbox_TCPIP.IsChecked.Value)
                    {
                        // Convert.ToInt32 throws on empty or non-numeric port text, before any
                        // connection is created.
                        int port = Convert.ToInt32(TCP_PORT.Text);
                        Connection = (FP300Service.IConnection)new FP300Service.TCPConnection(TCP_IP.Text, port);
                    }
                    else if (checkbox_SERIPORT.IsChecked.Value)
                    {
                        // With no serial port chosen, the port name passed is null; BOUDRATE must
                        // parse as an int.
                        Connection = (FP300Service.IConnection)(new FP300Service.SerialConnection(((Portlar)ComboYazarKasaPort.EditValue)?.PortAdi, int.Parse(BOUDRATE.Text)));
                    }
                    Connection.Open();
                    hataTipi = "EŞLEME HATASI: ";
                    MatchExDevice();
                    // Runs again after MatchExDevice's own call, now with printer set, so the
                    // register number reaches the matched printer. An invalid id only shows an
                    // alert and does not stop the test.
                    SetFiscalId(FISCALID.Text);
                    JalmevexMessageBox.Information("Bağlantı Başarılı");
                    // A successful test does not keep the connection: it is closed and cleared,
                    // and the match flag is reset, so the next test matches from scratch.
                    Connection.Close();
                    Connection = null;
                    isMatchedBefore = false;
                }
                else
                {
                    // A connection already held is reported as working without opening or matching
                    // anything.
                    JalmevexMessageBox.Information("Bağlantı Başarılı");
                }
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert("Bağlantı Hatası \nİŞLEM BAŞARISIZ: " + hataTipi + ex.Message);
                // The fields are cleared before closing, so the page's state is reset even if
                // Close itself throws; that throw is swallowed.
                var acikBaglanti = Connection;
                Connection = null;
                isMatchedBefore = false;
                try
                {
                    if (acikBaglanti != null && acikBaglanti.IsOpen)
                    {
                        acikBaglanti.Close();
                    }
                }
                catch (Exception)
                {
                }
            }


        }


        /// <summary>
        /// Static, and it works on the static printer field. The first two characters are skipped
        /// and the rest must parse as an int, or int.Parse throws to the caller; text shorter than
        /// two characters makes Substring throw. Example: "AB00001234" gives 1234 and is accepted,
        /// while "AB00000000" gives 0 and "AB123456789" gives 123456789, and both are rejected with
        /// an alert. The full string, prefix included, becomes FiscalRegisterNo.
        /// </summary>
        public static void SetFiscalId(string strId)
        {
            int intId = int.Parse(strId.Substring(2));
            if (intId == 0 || intId > 99999999)
            {
                JalmevexMessageBox.Alert("Geçersiz mali numara.");
                return;
            }
            if (printer != null)
                printer.FiscalRegisterNo = strId;
        }

        /// <summary>
        /// Builds the device description, then connects a new CompactPrinter over the open shared
        /// connection unless a match already succeeded on it. The opening SetFiscalId call checks
        /// the text and updates whichever printer an earlier match left, if any. A failed Connect
        /// becomes OperationCanceledException, which is rethrown to the test button. On success
        /// this page is registered as the bridge of FP300Service.CPResponse.
        /// </summary>
        private void MatchExDevice()
        {
            SetFiscalId(FISCALID.Text);
            Hugin.Common.DeviceInfo ExDevice = new Hugin.Common.DeviceInfo();
            ExDevice.Brand = "HUGIN";
            ExDevice.IP = IPAddress.Parse(YazarKasa.YazarKasa.GetIPAddress());
            ExDevice.IPProtocol = Hugin.Common.IPProtocol.IPV4;
            ExDevice.Model = "HUGIN COMPACT";
            // An empty TCP port text falls back to 4444, which applies when testing over a serial
            // connection; non-empty, non-numeric text throws.
            ExDevice.Port = Convert.ToInt32(TCP_PORT.Text == "" ? "4444" : TCP_PORT.Text);
            // Pads to eight characters with leading zeros, so "1234" becomes "00001234"; longer
            // text is kept whole.
            ExDevice.TerminalNo = FISCALID.Text.PadLeft(8, '0');
            // The last write time of the running assembly, formatted as a short date in the
            // current culture.
            ExDevice.Version = new System.IO.FileInfo(Assembly.GetExecutingAssembly().Location).LastWriteTime.ToShortDateString();
            // The first eight characters of the CreateMD5 result for GetMBId; a shorter result
            // makes Substring throw.
            ExDevice.SerialNum = YazarKasa.YazarKasa.CreateMD5(YazarKasa.YazarKasa.GetMBId()).Substring(0, 8);
            // The description above is built even when this check fails. With a closed connection
            // nothing is matched, printer stays as it was and the bridge is not set.
            if (conn.IsOpen)
            {
                if (isMatchedBefore == true)
                {
                    return;
                }
                try
                {
                    printer = new Hugin.POS.CompactPrinter.FP300.CompactPrinter();
                    printer.FiscalRegisterNo = FISCALID.Text;
                    if (!printer.Connect(conn.ToObject(), ExDevice))
                    {
                        throw new OperationCanceledException("EŞLEME YAPILAMADI");
                    }
                    isMatchedBefore = true;
                }
                catch (Exception ex)
                {
                    throw ex;

                }

                // Set only after a new match; an early return above leaves the previous bridge in
                // place.
                FP300Service.CPResponse.Bridge = this;
            }
        }

        public void Log(string log)
        {
        }

        public void Log()
        {
        }

    }
}
