/*
 * Runs a split-payment popup that collects one or more payments against the basket total. On load,
 * the basket items are copied into the item list and their Tutar values are summed into Bakiye. In
 * parallel, buttons are built for each register that takes payments. The keypad writes Result,
 * which mirrors into the amount editor and so into TahsilEdilen. A register or on-account button
 * then turns that amount into a payment row. Each row added or removed runs Hesapla, whose
 * KalanBakiye update switches the save button, keypad and change label. Saving copies the rows
 * into OdemeTahsilatListesi and closes the host window with DialogResult true.
 */
using DevExpress.Xpf.Editors;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.Report;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.UserControls;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Threading.Tasks;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for ParcaliOdemePopup.xaml
    /// </summary>
    public partial class ParcaliOdemePopup : UserControl
    {
        /// <summary>
        /// Host window, assigned in the Loaded handler; the close and save handlers use it, so they
        /// only work after Loaded has run.
        /// </summary>
        JalmevexPopup popup;
        List<SepetItem> _Sepetdekiurunler;

        public Vw_Cariler _SeciliCari { get; set; }
        public List<OdemeTahsilatItem> OdemeTahsilatListesi { get; set; }

        List<MX_001_Kasa> kasalistesi = new List<MX_001_Kasa>();
        MX_Parameters Parametreler;

        /// <summary>
        /// Receipt-style text of the payments, rebuilt from scratch by every Hesapla call.
        /// </summary>
        public string OdemeGecmisiDetaylari = "";

        public ParcaliOdemePopup(List<SepetItem> Sepetdekiurunler, MX_001_Saticilar SatisDanismani, Vw_Cariler SeciliCari, bool cari_defaultmu)
        {
            InitializeComponent();


            this._Sepetdekiurunler = Sepetdekiurunler;

            this._SeciliCari = SeciliCari;
            lbl_satis_danismani.Content = "Satış Danışmanı:" + SatisDanismani?.AdiSoyadi;



            // On-account payment is hidden when the caller marks the customer as the default one.
            btn_veresiye_sec.Visibility = cari_defaultmu ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

            this.Loaded += ParcaliOdemePopup_Loaded;

            txt_tahsiledilen.EditValueChanged += Txt_EditValueChanged;
            OdemeGecmisiDetaylari = "";
        }

        private void Txt_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Reads the Result string rather than the editor value; Convert.ToDecimal turns a null
            // string into 0, so clearing the entry disables the payment buttons through the
            // TahsilEdilen setter.
            TahsilEdilen =  Convert.ToDecimal(Result);
           
        }

        private void ParcaliOdemePopup_Loaded(object sender, RoutedEventArgs e)
        {
            // KasaDoldur is async void and returns at its first await, so the basket list and the
            // rest of this handler run while the registers are still loading.
            KasaDoldur();
            UrunListesiDoldur();
            Parametreler = Genel.Parametreler;

            popup = (JalmevexPopup)Window.GetWindow(this);

            HotKeyPress hp = new HotKeyPress();
            this.CommandBindings.AddRange(hp.HotKeyPressList());
            hp.ESC_Press += new ExecutedRoutedEventHandler(btn_kapat_my_Click);

            // The risk limit is shown only when RiskAsimiKontrol is set to something other than 3.
            lbl_kasiyer.Content = "Cari Hesap:" + _SeciliCari?.Definition_ + (Parametreler.RiskAsimiKontrol == null || Parametreler.RiskAsimiKontrol == 3 ? "" : "  --> RİSK LİMİTİ=" + _SeciliCari?.RiskLimiti.ToPara());

        }

        /// <summary>
        /// Builds a new SepetItem with selected fields from each basket entry and accumulates
        /// Bakiye. Bakiye must start at zero for the total to be right; the setters then seed
        /// KalanBakiye with the full amount due.
        /// </summary>
        private void UrunListesiDoldur()
        {
            foreach (var item in _Sepetdekiurunler)
            {
                SepetItem yeni = new SepetItem();

                yeni.UrunAdi = item.UrunAdi;
                yeni.KalanStokMiktari = item.KalanStokMiktari;
                yeni.Miktar = item.Miktar;
                yeni.BirimTuru = item.BirimTuru;
                yeni.Tutar = item.Tutar;
                yeni.KDVTutar = item.KDVTutar;
                yeni.KdvGrup = item.KdvGrup;
                yeni.KDV = item.KDV;
                yeni.BirimFiyati = item.BirimFiyati;

                SepetLayout.Children.Add(yeni);
                Bakiye += item.Tutar;

            }

            KalanBakiye = Bakiye;
        }

        /// <summary>
        /// Loads registers with OdemeTipi set on a worker task, then creates the buttons back on
        /// the UI thread after the await. Each button's Tag carries its register so the click
        /// handler can recover it.
        /// </summary>
        private async void KasaDoldur()
        {
            Genel.LoadingPanelOpen();


            await Task.Factory.StartNew(() =>
            {
                kasalistesi = new BLL.BllKasalar().GetAll_AsNoTracking(a => a.OdemeTipi == true).ToList();
            });

            Genel.LoadingPanelClose();

            foreach (var item in kasalistesi)
            {
                KasaButton btn_kasa = new KasaButton();

                btn_kasa.Margin = new Thickness(3);
                btn_kasa.Kasa = item;

                btn_kasa.btn_nakit.Tag = item;

                btn_kasa.btn_nakit.my_Click += Btn_nakit_my_Click;
                stack_kasa_butonlar.Children.Add(btn_kasa);
            }
        }

        /// <summary>
        /// Ignores clicks until a positive amount is entered. The entered amount is kept in full,
        /// but the collected amount is capped at what remains: with 80 left and 100 entered,
        /// Girilen is 100 and TahsilatEdilen is 80. EftMi is true only for a register named "pos"
        /// in any letter case.
        /// </summary>
        private void Btn_nakit_my_Click(object sender, EventArgs e)
        {

            if (TahsilEdilen != null && TahsilEdilen > 0)
            {
                myButton btn = (myButton)sender;

                MX_001_Kasa kasa = (MX_001_Kasa)btn.Tag;

                OdemeTahsilatItem tahsilat_item = new OdemeTahsilatItem()
                {
                    TahsilatAdi = kasa.Name,
                    Kasa = kasa,
                    TahsilatTuruId = (int)TahsilatTuru.Kasa,
                    EftMi = kasa.Name.ToLower() == "pos" ? true : false,
                    TahsilatKasaId = kasa.LogicalRef,
                    GirilenTahsilatTutari = TahsilEdilen ?? 0,
                    TahsilatEdilenTutar = TahsilEdilen > KalanBakiye ? KalanBakiye : (TahsilEdilen ?? 0),
                    TahsilatCariId = _SeciliCari.LogicalRef

                };

                // The row's own cancel button carries the row in its Tag so
                // Btn_tahsilat_iptal_my_Click knows which row to remove.
                tahsilat_item.btn_tahsilat_iptal.my_Click += Btn_tahsilat_iptal_my_Click;
                tahsilat_item.btn_tahsilat_iptal.Tag = tahsilat_item;


                TahsilatEkle(tahsilat_item);
            }
        }

        private void Btn_tahsilat_iptal_my_Click(object sender, EventArgs e)
        {
            myButton btn = (myButton)sender;

            OdemeTahsilatItem tahsilat_item = (OdemeTahsilatItem)(btn.Tag);
            TahsilatSil(tahsilat_item);

        }

        /// <summary>
        /// Stored in TahsilatTuruId; risk_asimi_kontrol sums only Versiye rows.
        /// </summary>
        enum TahsilatTuru
        {
            Kasa = 1,
            Versiye = 2
        }

        private void TahsilatEkle(OdemeTahsilatItem tahsilat_item)
        {
            TahsilatLayout.Children.Add(tahsilat_item);
            TahsilatListeGorunumAyarla(true);
            // Clears the keypad entry so the same amount cannot be applied twice by accident.
            Result = null;
            Hesapla();
        }


        /// <summary>
        /// Recomputes totals from the rows on screen. KalanBakiye subtracts the uncapped entered
        /// amounts, so overpaying drives it negative and shows change. ToplamTahsilEdilen sums the
        /// capped amounts. Example: with Bakiye 100 and a cash row of 150, ToplamTahsilEdilen
        /// becomes 100 and KalanBakiye becomes -50, which shows 50 as change.
        /// </summary>
        private void Hesapla()
        {
            decimal tahsilat_tutari;
            tahsilat_tutari = 0;

            ToplamTahsilEdilen = 0;


            OdemeGecmisiDetaylari = "";
            string detay = "";

            foreach (var item in TahsilatLayout.Children)
            {
                // Filters the panel's children by type name, so only payment rows are counted.
                if (item.GetType().Name == "OdemeTahsilatItem")
                {
                    OdemeTahsilatItem item_ = (OdemeTahsilatItem)item;
                    tahsilat_tutari += item_.GirilenTahsilatTutari;
                    ToplamTahsilEdilen += item_.TahsilatEdilenTutar;

                    // A row's detail line is skipped while the running collected total is still
                    // zero.
                    if (ToplamTahsilEdilen != 0)
                    {
                        detay += item_.TahsilatAdi + " ₺" + item_.TahsilatEdilenTutar.ToString() + "\r\n";
                    }
                }
            }

            OdemeGecmisiDetaylari = "Toplam Verilen Tutar ₺" + tahsilat_tutari.ToString() + "\r\n--------------------------\r\n"
              + detay;


            KalanBakiye = Bakiye - tahsilat_tutari;

        }

        private void TahsilatSil(OdemeTahsilatItem tahsilat_item)
        {
            TahsilatLayout.Children.Remove(tahsilat_item);
            TahsilatListeGorunumAyarla(false);
            Result = null;
            Hesapla();
        }


        /// <summary>
        /// Shifts the layout by one payment-row height: true grows the payment area upward and
        /// raises the basket's bottom margin, and false reverses it. Every add must be paired with
        /// a remove to keep the margins consistent. The height comes from a freshly constructed
        /// OdemeTahsilatItem.
        /// </summary>
        public void TahsilatListeGorunumAyarla(bool napalim)
        {
            double yukseklik;
            yukseklik = new OdemeTahsilatItem().Height;

            if (napalim)
            {
                yukseklik = yukseklik * (1);
            }
            else
            {
                yukseklik = yukseklik * (-1);

            }

            var tempsepet = SepetLayout.Margin;
            SepetLayout.Margin = new Thickness()
            {
                Bottom = tempsepet.Bottom + (yukseklik),
                Left = tempsepet.Left,
                Right = tempsepet.Right,
                Top = tempsepet.Top
            };

            var temptahsilat = TahsilatLayout.Margin;
            TahsilatLayout.Margin = new Thickness()
            {
                Bottom = temptahsilat.Bottom,
                Left = temptahsilat.Left,
                Right = temptahsilat.Right,
                Top = temptahsilat.Top - (yukseklik),
            };

            TahsilatLayout.Height = TahsilatLayout.Height + yukseklik;

        }

        /// <summary>
        /// Projects the customer's debt as on-account rows already added, plus the current entry,
        /// plus the existing Bakiyesi, treating null as zero. It compares that with RiskLimiti.
        /// Example: balance 400, limit 500 and entry 150 give 550, which exceeds the limit. Mode 1
        /// alerts and blocks, mode 2 alerts but allows, and any other mode allows.
        /// </summary>
        public bool risk_asimi_kontrol()
        {
            decimal inhouse_verecek = 0;
            foreach (var item in TahsilatLayout.Children)
            {
                if (item.GetType().Name == "OdemeTahsilatItem")
                {
                    OdemeTahsilatItem item_ = (OdemeTahsilatItem)item;
                    if (item_.TahsilatTuruId == (int)TahsilatTuru.Versiye)
                    {
                        inhouse_verecek += item_.GirilenTahsilatTutari;
                    }
                }
            }


            decimal gerceklesecek_gir_toplami = inhouse_verecek + (TahsilEdilen ?? 0) + (_SeciliCari.Bakiyesi ?? decimal.Zero);

            if (gerceklesecek_gir_toplami > (_SeciliCari.RiskLimiti ?? decimal.Zero))
            {
                if (Parametreler.RiskAsimiKontrol == 1)
                {
                    JalmevexMessageBox.Alert(MyEnum.StringValue(DAL.Enums.RiskAsimiKontrolMesaj.SatisaIzinVerme));

                    return false;
                }
                else if (Parametreler.RiskAsimiKontrol == 2)
                {
                    JalmevexMessageBox.Alert(MyEnum.StringValue(DAL.Enums.RiskAsimiKontrolMesaj.SatisOncesiUyariver));
                    return true;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                return true;
            }



        }


        /// <summary>
        /// Adds an on-account row for the selected customer after the risk check passes. The row
        /// has no register, and its amount is capped at what remains, as with cash rows.
        /// </summary>
        private void btn_veresiye_sec_my_Click(object sender, EventArgs e)
        {


            if (TahsilEdilen != null && TahsilEdilen > 0)
            {
                if (!risk_asimi_kontrol())
                {
                    return;
                }
                OdemeTahsilatItem tahsilat_item = new OdemeTahsilatItem()
                {
                    TahsilatAdi = _SeciliCari.Definition_,
                    TahsilatTuruId = (int)TahsilatTuru.Versiye,
                    TahsilatCariId = _SeciliCari.LogicalRef,
                    Kasa = null,
                    EftMi = false,
                    GirilenTahsilatTutari = TahsilEdilen ?? 0,
                    TahsilatEdilenTutar = TahsilEdilen > KalanBakiye ? KalanBakiye : (TahsilEdilen ?? 0)

                };

                tahsilat_item.btn_tahsilat_iptal.my_Click += Btn_tahsilat_iptal_my_Click;
                tahsilat_item.btn_tahsilat_iptal.Tag = tahsilat_item;

                TahsilatEkle(tahsilat_item);
            }

        }

        /// <summary>
        /// Preset amount buttons replace the whole entry with their Tag value.
        /// </summary>
        private void btn_1_5_10_20_50_100_my_Click(object sender, EventArgs e)
        {
            myButton2 btn = (myButton2)sender;
            Result = btn.Tag.ToString();
        }

        private void btn_C_my_Click(object sender, EventArgs e)
        {
            Result = null;
        }

        /// <summary>
        /// Starts the entry with "0," when it is empty and allows at most one decimal comma.
        /// Clearing the ratio flag lets the comma extend a computed amount instead of replacing it.
        /// </summary>
        private void btn_bucuk_virgul_my_Click(object sender, EventArgs e)
        {
            if (oranbtnbasildi)
            {
                oranbtnbasildi = false;
            }
            if (Result == null)
            {
                Result = "0,";
            }
            else
            {
                if (Result.Contains(','))
                {
                    return;
                }
                Result += ",";
            }

        }

        /// <summary>
        /// Digits append to the entry, except that the first digit after a ratio button replaces
        /// the computed amount.
        /// </summary>
        private void btn_numara_my_Click(object sender, EventArgs e)
        {
            myButton2 btn = (myButton2)sender;
            if (oranbtnbasildi)
            {
                Result = null;
                oranbtnbasildi = false;
            }
            Result += btn.Content.ToString();
        }

        bool oranbtnbasildi = false;
        private void btn_oranlar_my_Click(object sender, EventArgs e)
        {
            myButton2 btn = (myButton2)sender;
            // Multiplies the remaining balance by the button's Tag, parsed with the current
            // culture; for example, a remaining 200 and a Tag of one half give 100.
            Result = (KalanBakiye * Convert.ToDecimal(btn.Tag.ToString())).ToString();
            oranbtnbasildi = true;
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.DialogResult = false;
            popup.Close();
        }

        /// <summary>
        /// Reachable only when KalanBakiye is zero or less, since that is the only state that
        /// enables the save button.
        /// </summary>
        private void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            OdemeTahsilatListesi = new List<OdemeTahsilatItem>();

            foreach (var item in TahsilatLayout.Children)
            {
                if (item.GetType().Name == "OdemeTahsilatItem")
                {
                    OdemeTahsilatItem item_ = (OdemeTahsilatItem)item;
                    OdemeTahsilatListesi.Add(item_);
                }
            }

            popup.DialogResult = true;
            popup.Close();
        }

        string result = null;
        /// <summary>
        /// Setting Result writes the editor's value, and the editor's change event then recomputes
        /// TahsilEdilen.
        /// </summary>
        public string Result
        {
            get { return result; }
            set
            {
                result = value;
                txt_tahsiledilen.EditValue = Result;
            }
        }


        decimal kalanbakiye;
        /// <summary>
        /// At zero or below, it enables save, locks the keypad and payment buttons, and shows the
        /// overpayment as change. Above zero, it reverses the keypad and save states but leaves the
        /// payment buttons to the TahsilEdilen setter.
        /// </summary>
        public decimal KalanBakiye
        {
            get { return kalanbakiye; }
            set
            {
                kalanbakiye = value;

                txt_kalan_bakiye.EditValue = KalanBakiye;

                if (KalanBakiye <= 0)
                {
                    btn_kaydet.IsEnabled = true;
                    butunnumarabutonlari.IsEnabled = false;
                    lbl_paraüstü.Visibility = Visibility.Visible;
                    lbl_paraüstü.Content = "Para Üstü :" + (KalanBakiye * -1).ToPara();
                    odemebutonlari.IsEnabled = false;
                }
                else
                {
                    lbl_paraüstü.Visibility = Visibility.Hidden;
                    butunnumarabutonlari.IsEnabled = true;
                    btn_kaydet.IsEnabled = false;
                }
            }
        }

        decimal bakiye;
        public decimal Bakiye
        {
            get { return bakiye; }
            set
            {
                bakiye = value;
                lbl_bakiye.Text = Bakiye.ToPara();
            }
        }

        decimal? tahsiledilen;
        /// <summary>
        /// Payment buttons are enabled only for a positive amount; the on-account button's text
        /// colour changes along with them.
        /// </summary>
        public decimal? TahsilEdilen
        {
            get { return tahsiledilen; }
            set
            {
                tahsiledilen = value;


                if (tahsiledilen != null && tahsiledilen > 0)
                {
                    odemebutonlari.IsEnabled = true;
                    btn_veresiye_sec.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    odemebutonlari.IsEnabled = false;
                    btn_veresiye_sec.Foreground = System.Windows.Media.Brushes.White;
                }

            }
        }

        decimal toplamtahsiledilen;
        public decimal ToplamTahsilEdilen
        {
            get { return toplamtahsiledilen; }
            set
            {
                toplamtahsiledilen = value;
                lbl_toplam_tahsil_edilen.Text = toplamtahsiledilen.ToPara();
            }
        }

        private void btn_son_odenen_my_Click(object sender, EventArgs e)
        {
        }
    }
}
