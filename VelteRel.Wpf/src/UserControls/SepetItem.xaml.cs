/*
 * Shows one priced line item in labels (product, quantity, unit, unit price, VAT rate and totals)
 * and keeps its totals consistent: setting Miktar or BirimFiyati reruns TutarHesapla, which fills
 * Tutar, AraTutar and KDVTutar. A 500 ms DispatcherTimer is started on touch down and stopped on
 * touch up, so a held touch becomes a long-press selection that raises LongPress. A left mouse
 * button release raises JalmevexSepetItemClick.
 */
using DevExpress.Xpf.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace VelteRel.Wpf.UserControls
{
    public partial class SepetItem : UserControl
    {

        public bool kontrol { get; set; }
        public event EventHandler JalmevexSepetItemClick;
        public event EventHandler LongPress;
        /// <summary>
        /// Works as a one-shot timer for long press: touch down starts it, and if no touch up stops
        /// it within its interval, timer_Tick fires.
        /// </summary>
        System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();


        public SepetItem()
        {
            InitializeComponent();

            // SepetItem_MouseUp has an empty body, so this subscription changes no state.
            this.MouseUp += new MouseButtonEventHandler(SepetItem_MouseUp);

            // A touch held for 500 ms counts as a long press.
            dispatcherTimer.Interval = TimeSpan.FromMilliseconds(500);
            dispatcherTimer.Tick += new EventHandler(timer_Tick);

        }

        private int sira;

        /// <summary>
        /// Row index that sets the number label and the striped background, e.g. Sira 4 gives
        /// LightCyan and Sira 3 gives transparent; IsSecilimi uses it to restore the stripe after
        /// deselection.
        /// </summary>
        public int Sira
        {
            get { return sira; }
            set
            {
                sira = value;
                lbl_sira.Content = sira.ToString();
                this.Background = sira % 2 == 0 ? Brushes.LightCyan : Brushes.Transparent;
            }
        }

        private void SepetItem_PreviewTouchMove(object sender, TouchEventArgs e)
        {

        }

        /// <summary>
        /// Releasing before the interval elapses stops the timer, so no long press is raised.
        /// </summary>
        private void SepetItem_PreviewTouchUp(object sender, TouchEventArgs e)
        {
            dispatcherTimer.Stop();
        }

        private void SepetItem_PreviewTouchDown(object sender, TouchEventArgs e)
        {
            dispatcherTimer.Start();
        }

        private void SepetItem_TouchMove(object sender, TouchEventArgs e)
        {

        }

        private void SepetItem_TouchUp(object sender, TouchEventArgs e)
        {

        }

        private void SepetItem_TouchDown(object sender, TouchEventArgs e)
        {

        }

        private void SepetItem_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void SepetItem_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void SepetItem_MouseUp(object sender, MouseButtonEventArgs e)
        {



        }

        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            MessageBox.Show("basildi");
        }

        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Treats the unit price as VAT-inclusive: Tutar is Miktar × BirimFiyati, the net part is
        /// Tutar / (1 + KDV/100), and the VAT part is the difference. E.g. Miktar 2, BirimFiyati 59
        /// and KDV 18 give Tutar 118, AraTutar 100 and KDVTutar 18; with KDV 0, AraTutar equals
        /// Tutar. The KDV setter does not call this, so KDV must be set before Miktar or
        /// BirimFiyati for the totals to use it.
        /// </summary>
        public decimal TutarHesapla()
        {
            decimal decTutar = this.Miktar * this.BirimFiyati;
            this.Tutar = decTutar;
            this.AraTutar = this.Tutar / (((decimal)this.KDV / 100.0M) + 1.0M);
            this.KDVTutar = this.Tutar - this.AraTutar;
            return decTutar;
        }

        /// <summary>
        /// The BirimFiyati setter already recalculates, so this extra call yields the same totals.
        /// </summary>
        public void BirimFiyatAyarla(decimal fiyat)
        {
            this.BirimFiyati = fiyat;
            TutarHesapla();
        }

        /// <summary>
        /// Stops the timer first so the long press fires once per touch; the flag turns the row
        /// green before any LongPress handler runs.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            dispatcherTimer.Stop();
            LongPressSecilimi = true;
            if (LongPress != null)
                LongPress(this, e);
        }

        private string urunadi;

        public string UrunAdi
        {
            get { return urunadi; }
            set
            {
                urunadi = value;
                lbl_urunadi.Content = urunadi;
            }
        }

        private decimal? kalanstokmiktari;

        /// <summary>
        /// Null hides the stock column by giving it zero width; otherwise the column is 45 wide and
        /// shows the value rounded to a whole number, e.g. 2.5 shows as 3.
        /// </summary>
        public decimal? KalanStokMiktari
        {
            get { return kalanstokmiktari; }
            set
            {
                kalanstokmiktari = value;

                if (kalanstokmiktari != null)
                {
                    KalanStokColumn.Width = new GridLength(45);
                    lbl_kalan_stok.Content = Math.Round(kalanstokmiktari.Value, 0, MidpointRounding.AwayFromZero);
                }
                else
                    KalanStokColumn.Width = new GridLength(0);

            }
        }

        private int urunid;

        public int UrunId
        {
            get { return urunid; }
            set
            {
                urunid = value;

            }
        }
        private decimal miktar;

        /// <summary>
        /// Only the label is rounded to two decimals; the stored value keeps full precision for the
        /// total.
        /// </summary>
        public decimal Miktar
        {
            get { return miktar; }
            set
            {
                miktar = value;
                lbl_miktar.Content = Math.Round(miktar, 2, MidpointRounding.AwayFromZero);
                TutarHesapla();
            }
        }

        private decimal birimfiyati;

        public decimal BirimFiyati
        {
            get { return birimfiyati; }
            set
            {
                birimfiyati = value;
                lbl_birimfiyati.Content = birimfiyati.ToPara();
                TutarHesapla();
            }
        }
        private int kdv;

        public int KDV
        {
            get { return kdv; }
            set
            {
                kdv = value;
                lbl_KDV.Content = kdv;
            }
        }


        public string KdvGrup { get; set; }

        private decimal iskontoorani;

        /// <summary>
        /// Adds the rate as a percent of the current unit price to BirimFiyati, which recalculates
        /// the totals, and stores that amount in IskontoTutar. E.g. price 50 and rate 10 give an
        /// amount of 5 and a price of 55; setting 10 again works on 55 and gives 60.5.
        /// </summary>
        public decimal IskontoOrani
        {
            get { return iskontoorani; }
            set
            {
                iskontoorani = value;
                decimal iskonto = BirimFiyati * iskontoorani / 100;
                BirimFiyati = BirimFiyati + iskonto;
                IskontoTutar = iskonto;

            }
        }

        private decimal iskontotutar;

        public decimal IskontoTutar
        {
            get { return iskontotutar; }
            set { iskontotutar = value; }
        }


        private decimal tutar;

        public decimal Tutar
        {
            get { return tutar; }
            set
            {
                tutar = value;
                lbl_tutar.Content = tutar.ToPara();
            }
        }


        private decimal aratutar;

        public decimal AraTutar
        {
            get { return aratutar; }
            set
            { aratutar = value; }
        }


        private decimal kdvtutar;

        /// <summary>
        /// Stored rounded to two decimals while AraTutar is not, e.g. Tutar 10 at KDV 18 gives
        /// AraTutar 8.4745… and KDVTutar 1.53.
        /// </summary>
        public decimal KDVTutar
        {
            get { return kdvtutar; }
            set
            {
                kdvtutar = value;
                kdvtutar = decimal.Round(kdvtutar, 2, MidpointRounding.AwayFromZero);
            }
        }


        private string barcode1;

        public string Barcode1
        {
            get { return barcode1; }
            set { barcode1 = value; }
        }

        private string birimturu;

        public string BirimTuru
        {
            get { return birimturu; }
            set
            {
                birimturu = value;
                lbl_birim_turu.Content = birimturu;
            }
        }


        private bool isselected;

        /// <summary>
        /// Selection shows a light blue background in bold; clearing it restores the Sira stripe
        /// and normal weight.
        /// </summary>
        public bool IsSecilimi
        {
            get { return isselected; }
            set
            {
                isselected = value;
                if (isselected)
                {
                    this.Background = Brushes.LightBlue;
                    this.FontWeight = FontWeights.Bold;
                }
                else
                {
                    this.Background = Sira % 2 == 0 ? Brushes.LightCyan : Brushes.Transparent;
                    this.FontWeight = FontWeights.Normal;
                }
            }
        }

        private bool iademi;

        public bool IadeMi
        {
            get { return iademi; }
            set
            {
                iademi = value;
            }
        }

        private bool longpressclick;

        /// <summary>
        /// Clearing sets a transparent background whatever Sira is, and leaves FontWeight
        /// unchanged.
        /// </summary>
        public bool LongPressSecilimi
        {
            get { return longpressclick; }
            set
            {
                longpressclick = value;

                if (longpressclick)
                {
                    this.Background = Brushes.LightGreen;

                }
                else
                {
                    this.Background = Brushes.Transparent;
                }
            }
        }

        /// <summary>
        /// Raised on left button release, passing this item as the sender so the listener can tell
        /// which row was clicked.
        /// </summary>
        private void UserControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (JalmevexSepetItemClick != null)
                JalmevexSepetItemClick(this, e);
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }
    }
}
