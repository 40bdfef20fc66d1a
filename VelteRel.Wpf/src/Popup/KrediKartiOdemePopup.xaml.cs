/*
 * Runs a card payment for Tutar through the fiscal printer's terminal and reports the result
 * through the host popup's DialogResult. Loading starts a timer that copies the mesaj field into
 * the Mesaj label, so the background steps only set mesaj and the label catches up on the next
 * tick. calistir first reads the card, then asks for authorisation using the first six characters
 * of the card number. Success sets DialogResult true and closes the popup. On failure the popup
 * stays open with retry and cancel enabled, and cancel closes it with DialogResult false.
 */
using FP300Service;
using MahApps.Metro.Controls;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using static VelteRel.Wpf.YazarKasa.StaticPrinter;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for KrediKartiOdemePopup.xaml
    /// </summary>
    public partial class KrediKartiOdemePopup : UserControl
    {
        JalmevexPopup popup;
        CPResponse response = null;
        string mesaj = "";
        System.Threading.CancellationTokenSource tokenSource = new System.Threading.CancellationTokenSource();

        public decimal Tutar { get; set; }

        public KrediKartiOdemePopup(decimal tutar)
        {
            InitializeComponent();

            this.Tutar = tutar;

            this.Loaded += KrediKartiOdemePopup_Loaded;
            // Both buttons stay disabled while a card operation runs and are enabled only when
            // calistir ends in failure.
            btn_tekrar.IsEnabled = false;
            btn_vazgec.IsEnabled = false;
        }

        private void KrediKartiOdemePopup_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
            // A 1 ms interval makes the label follow mesaj almost at once, and the Unloaded
            // handler below stops the timer.
            timer.Interval = TimeSpan.FromMilliseconds(1);
            timer.Tick += timer_Tick;
            timer.Start();

            RoutedEventHandler durdur = null;
            durdur = (s, a) => { timer.Stop(); this.Unloaded -= durdur; };
            this.Unloaded += durdur;

            // The host window must be a JalmevexPopup or the cast throws, and calistir needs popup
            // to set DialogResult and close.
            popup = (JalmevexPopup)Window.GetWindow(this);

            calistir();
        }

        public async void calistir()
        {
            var token = tokenSource.Token;
            bool kapatildi = false;
            mesaj = "Lütfen Kredi Kartını Takınız";
            
            // The token is only checked before the task starts, so cancelling does not interrupt a
            // GetEFTCardInfo call that is already running.
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    response = new CPResponse(Printer.GetEFTCardInfo(Tutar));
                }
                catch (Exception)
                {
                    // An exception while reading the card voids the receipt and closes the popup
                    // without setting DialogResult; kapatildi then ends calistir right after the
                    // await.
                    kapatildi = true;
                    response = new CPResponse(Printer.VoidReceipt());
                    this.popup.Dispatcher.Invoke(() => this.popup.Close());
                }
            }, token);

            if (kapatildi)
                return;

            if (response.ErrorCode == 0)
            {
                // ParamList[3] holds the card number, and NUL padding is removed before it is
                // shown and cut.
                string cardNum = response.ParamList[3].ToString().Replace("\0", "");

                mesaj = cardNum + " No'lu Kart İçin İşlem Yapınız";
               
                try
                {
                    await System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        // Substring(0, 6) throws when the number has fewer than six characters;
                        // the exception surfaces at the await and takes the failure path in the
                        // catch.
                        response = new CPResponse(Printer.GetEFTAuthorisation(Tutar, 0, cardNum.Substring(0, 6)));
                    });
                }
                catch (Exception)
                {
                    mesaj = "İşlem Başarısız";
                    btn_tekrar.IsEnabled = true;
                    btn_vazgec.IsEnabled = true;
                    return;
                }

                if (response.ErrorCode == 0)
                {
                    string totalAmount = response.GetNextParam();
                    string provisionCode = response.GetNextParam();
                    string paidAmount = response.GetNextParam();
                    string installmentCount = response.GetNextParam();
                    string acquirerId = response.GetNextParam();
                    string bin = response.GetNextParam();
                    string issuerId = response.GetNextParam();

                    // DialogResult is set before Close so the code that opened the dialog sees
                    // true.
                    this.popup.DialogResult = true;
                    btn_tekrar.IsEnabled = false;
                    btn_vazgec.IsEnabled = false;

                    this.popup.Close();
                }
                else
                {
                    mesaj = "İşlem Başarısız";
                    btn_tekrar.IsEnabled = true;
                    btn_vazgec.IsEnabled = true;
                }
            }
            else
            {
                mesaj = "İşlem Başarısız";
                btn_tekrar.IsEnabled = true;
                btn_vazgec.IsEnabled = true;
            }
        }

        void timer_Tick(object sender, EventArgs e)
        {
            Mesaj.Content = mesaj;
        }

        private void btn_vazgec_my_Click(object sender, EventArgs e)
        {
            
            tokenSource.Cancel();
            this.popup.DialogResult = false;
            this.popup.Close();
        }

        private void btn_tekrar_my_Click(object sender, EventArgs e)
        {
            // calistir runs synchronously only up to its first await, so the buttons are disabled
            // just after the card read starts, and its failure paths enable them again later.
            calistir();
            btn_tekrar.IsEnabled = false;
            btn_vazgec.IsEnabled = false;
        }
    }
}
