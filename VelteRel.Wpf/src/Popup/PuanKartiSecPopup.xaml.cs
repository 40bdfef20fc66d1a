/*
 * Lets the user choose a customer's points card by typing its number or picking from a
 * CariKartlariPage list, shows its earned, spent and remaining points, and hands the chosen card
 * back to the hosting JalmevexPopup. Every selection path goes through the SeciliCari setter,
 * which fills the display fields, sets the host title and enables the select button. The card is
 * returned by setting the host's SeciliVeresiye and closing it with a true DialogResult, either
 * from the select button or by pressing Enter a second time on an already loaded number. The
 * barcode lookup runs on a background task behind the loading panel.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Pages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// PuanKartiSecPopup.xaml etkileşim mantığı
    /// </summary>
    public partial class PuanKartiSecPopup : System.Windows.Controls.UserControl, IComponentConnector
    {
        public PuanKartiSecPopup()
        {
            InitializeComponent();
            this.Loaded += PuanKartiSecPopup_Loaded;
        }
        private void PuanKartiSecPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Both Escape and F3 are wired to close the host.
            HotKeyPress Press = new HotKeyPress();
            CommandBindings.AddRange(Press.HotKeyPressList());
            Press.ESC_Press += btn_kapat_my_Click;
            Press.F3_Press += btn_kapat_my_Click;
            txt_barkod.Focus();
            // Selection stays disabled until a card is loaded.
            btn_sec.IsEnabled = false;
        }

        /// <summary>
        /// Backing field for SeciliCari; null means nothing is chosen.
        /// </summary>
        private Vw_Cariler secilicari;
        /// <summary>
        /// This setter updates the host title without a null check, so it must only be set once the
        /// control is inside a JalmevexPopup.
        /// </summary>
        public Vw_Cariler SeciliCari
        {
            set
            {
                secilicari = value;
                if (secilicari != null)
                {

                    txt_barkod.Text = secilicari.PuanCardNumber;
                    txt_cariadisoyadi.EditValue = secilicari.Definition_;
                    KazanilanPuan.EditValue = secilicari.KazanilanPuan;
                    KullanilanPuan.EditValue = secilicari.HarcananPuan;
                    KalanPuan.EditValue = secilicari.KalanPuan;
                    JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
                    popup.Baslik = secilicari.Definition_ + " Puan Hesap Bilgileri";
                    txt_barkod.Focus();
                    btn_sec.IsEnabled = true;
                }
                else
                {
                    // A null card resets the fields to empty text and zero points and disables
                    // selection.
                    JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
                    popup.Baslik = "Puan Kartı Seç";
                    txt_barkod.EditValue = "";
                    txt_cariadisoyadi.EditValue = "";
                    KazanilanPuan.EditValue = 0;
                    KalanPuan.EditValue = 0;
                    KullanilanPuan.EditValue = 0;
                    txt_barkod.Focus();
                    btn_sec.IsEnabled = false;
                }
            }
            get { return secilicari; }
        }
        private void ButtonEdit_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            // The host is dimmed to 0.9 opacity while the modal card list, filtered by the typed
            // name, is open, and restored after it closes.
            JalmevexPopup popup1 = (JalmevexPopup)Window.GetWindow(this);
            popup1.Opacity = 0.9;
            JalmevexPopup popup = new JalmevexPopup(new CariKartlariPage(true, true, txt_cariadisoyadi.Text));
            popup.Baslik = "Cari Kartlar";
            popup.ShowDialog();
            if (popup.DialogResult == true)
            {
                SeciliCari = popup.SeciliVeresiye;
                // Focus moves to the select button so the choice can be confirmed next.
                btn_sec.Focus();
            }
            else
            {
                // Cancelling the list clears any earlier selection too.
                SeciliCari = null;
            }
            popup1.Opacity = 1;
        }

        /// <summary>
        /// Errors while closing, such as a missing host, are swallowed.
        /// </summary>
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
                popup.Close();
            }
            catch (Exception) { }
        }

        private async void txt_barkod_KeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Return)
            {

                if (txt_barkod.Text.NullorEmtyCheck())
                {
                    // Only a number that differs from the loaded card is looked up; with nothing
                    // loaded, any accepted text differs.
                    if (txt_barkod.Text != SeciliCari?.PuanCardNumber)
                    {
                        Vw_Cariler cari = null;
                        Genel.LoadingPanelOpen();
                        // Copied to a local so the background lambda does not read the control off
                        // the UI thread.
                        var barkod = txt_barkod.Text;
                        await Task.Factory.StartNew(() => cari = new Bll_Vw_Cariler().FirstorDefault(a => a.PuanCardNumber == barkod));
                        Genel.LoadingPanelClose();
                        if (cari != null)
                        {
                            SeciliCari = cari;
                            btn_sec.IsEnabled = true;
                            // Focus stays on the number box, so a second Enter takes the confirm
                            // branch below.
                            txt_barkod.Focus();

                        }
                        else
                        {
                            // An unknown number shows an alert and clears the selection.
                            JalmevexMessageBox.Alert(txt_barkod.Text + " Puan Kartı Bulunamadı");
                            txt_barkod.Focus();
                            SeciliCari = null;
                            btn_sec.IsEnabled = false;
                        }
                    }
                    else if (txt_barkod.Text == SeciliCari?.PuanCardNumber && SeciliCari != null)
                    {
                        JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);

                        popup.SeciliVeresiye = SeciliCari;
                        popup.DialogResult = true;
                        popup.Close();


                    }
                }
            }
        }

        /// <summary>
        /// Returns the current selection to the host and closes it with a true DialogResult;
        /// exceptions while doing so are swallowed.
        /// </summary>
        private void btn_sec_my_Click(object sender, EventArgs e)
        {
            try
            {
                JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
                popup.SeciliVeresiye = SeciliCari;
                popup.DialogResult = true;
                popup.Close();
            }
            catch (Exception) { }
        }
    }
}
