/*
 * A WPF user control, hosted inside a JalmevexPopup window, that drives a fiscal printer through
 * the shared StaticPrinter.Printer instance. Its buttons print X and Z reports, close or void the
 * current receipt, or pay the remainder and close it. Printer calls run on the UI thread, and any
 * exception they throw is shown to the user in an alert rather than propagating. Two buttons and
 * the ESC and F3 hotkeys end the hosting dialog, and its DialogResult tells the caller whether to
 * connect.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using VelteRel.Wpf.Classes;
using System.IO.Ports;
using FP300Service;
using VelteRel.Wpf.YazarKasa;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for YazarKasaBaglanPopup.xaml
    /// </summary>
    public partial class YazarKasaBaglanPopup : UserControl
    {
        /// <summary>
        /// Hosting window, set only once Loaded has fired; the close and connect handlers rely on
        /// it being non-null by then.
        /// </summary>
        JalmevexPopup popup;

        CPResponse response = null;

        public YazarKasaBaglanPopup()
        {
            InitializeComponent();

            this.Loaded += MiktarGirisiPopup_Loaded;
        }

        void MiktarGirisiPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Cast fails unless this control is hosted inside a JalmevexPopup.
            popup = (JalmevexPopup)Window.GetWindow(this);

            // ESC and F3 both route to the cancel handler, so they behave the same as the close
            // button.
            HotKeyPress hkp = new HotKeyPress();
            CommandBindings.AddRange(hkp.HotKeyPressList());
            hkp.ESC_Press += btn_kapat_my_Click;
            hkp.F3_Press += btn_kapat_my_Click;
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            // False tells the code that called ShowDialog on the host that no connection was
            // requested; the connect handler returns true instead.
            popup.DialogResult = false;
            popup.Close();
        }

        private void btn_yazarkasarapor_my_Click(object sender, EventArgs e)
        {
            // This local variable shadows the field, so opening the report dialog leaves the
            // reference to the hosting window untouched.
            JalmevexPopup popup;
            popup = new JalmevexPopup(new YazarKasaRaporPopup());
            popup.Baslik = "Yazar Kasa Raporları";
            popup.ShowDialog();
        }

        private void btn_yazarkasa_baglan_my_Click(object sender, EventArgs e)
        {
            popup.DialogResult = true;
            popup.Close();
        }

        private void btn_xrapor_my_Click(object sender, EventArgs e)
        {
            CPResponse response;
            int printTarget = GetPrintTarget();
            try
            {
                response = new CPResponse(StaticPrinter.Printer.PrintXReport(printTarget));
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert("İŞLEM BAŞARISIZ \n" + ex.Message);
            }
        }

        private int GetPrintTarget()
        {
            // Bits 1 and 2 are ORed in, giving 3; the fallback to 1 applies only when no bit was
            // set.
            int printTarget = 0;
            if (true)
            {
                printTarget |= 1;
            }
            if (true)
            {
                printTarget |= 2;
            }
            if (printTarget == 0)
            {
                printTarget = 1;
            }
            return printTarget;
        }

        private void btn_yrapor_my_Click(object sender, EventArgs e)
        {
            CPResponse response;
            int printTarget = GetPrintTarget();
            try
            {
                response = new CPResponse(StaticPrinter.Printer.PrintZReport());
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert("İŞLEM BAŞARISIZ \n" + ex.Message);
            }
        }

        private void btn_belge_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                CPResponse response = new CPResponse(StaticPrinter.Printer.CloseReceipt(true));
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert("İŞLEM BAŞARISIZ \n" + ex.Message);
            }
        }

        private void btn_belge_iptal_my_Click(object sender, EventArgs e)
        {
            try
            {
                CPResponse response = new CPResponse(StaticPrinter.Printer.VoidReceipt());
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert("İŞLEM BAŞARISIZ \n" + ex.Message);
            }
        }

        private void btn_KalanOdemeNakitKapat_Click(object sender, RoutedEventArgs e)
        {
            string yanit;
            string response;
            try
            {
                // If no printer instance exists, the null-conditional calls skip both steps and
                // show no alert. The payment is sent before the receipt is closed.
                yanit = StaticPrinter.Printer?.PrintPayment(0, -1, 900);
                response = StaticPrinter.Printer?.CloseReceipt(false);
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert("İŞLEM BAŞARISIZ \n" + ex.Message);
            }
        }
    }
}
