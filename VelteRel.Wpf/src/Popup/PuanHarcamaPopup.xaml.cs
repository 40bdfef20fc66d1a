/*
 * Lets the user pick a customer's points card, either by typing a card number and pressing Enter
 * or by choosing from a CariKartlariPage list, shows its earned, spent and remaining points, and
 * records a spend of points against it. The SeciliCari setter is the one place where a chosen card
 * is copied into the display fields, the host title and the save button state, so every selection
 * path goes through it. The hosting JalmevexPopup is found with Window.GetWindow and receives the
 * outcome through DialogResult, and for a confirmed barcode also through SeciliVeresiye. Lookups
 * and the save run on a background task between LoadingPanelOpen and LoadingPanelClose.
 */
using DevExpress.Xpf.Editors;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Pages;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// PuanHarcamaPopup.xaml etkileşim mantığı
    /// </summary>
    public partial class PuanHarcamaPopup : System.Windows.Controls.UserControl, IComponentConnector
    {
        /// <summary>
        /// Backing field for SeciliCari; null means no card is chosen.
        /// </summary>
        private Vw_Cariler secilicari;
        public PuanHarcamaPopup(Vw_Cariler _cari)
        {
            InitializeComponent();
            // A null card is not passed to the setter here; the control has no host window yet,
            // and only the setter's non-null branch checks for a missing host.
            if (_cari != null)
            {
                SeciliCari = _cari;
            }
            this.Loaded += PuanHarcamaPopup_Loaded;
        }
        private void PuanHarcamaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Both Escape and F3 are wired to close the host.
            HotKeyPress Press = new HotKeyPress();
            CommandBindings.AddRange(Press.HotKeyPressList());
            Press.ESC_Press += btn_kapat_my_Click;
            Press.F3_Press += btn_kapat_my_Click;
            txt_barkod.Focus();
            // Saving stays disabled until a card is chosen.
            btn_kaydet.IsEnabled = SeciliCari != null;
        }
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
                    // Window.GetWindow yields null while the control is not hosted, as when the
                    // constructor calls this setter, so the title is only updated when a host
                    // exists.
                    JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
                    if (popup != null)
                    {
                        popup.Baslik = secilicari.Definition_ + " Puan Hesap Bilgileri";
                    }
                    txt_barkod.Focus();
                    btn_kaydet.IsEnabled = true;
                }
                else
                {
                    // Clearing resets the fields to empty text and zero points and disables
                    // saving.
                    JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
                    popup.Baslik = "Puan Kartı Seç";
                    txt_barkod.EditValue = "";
                    txt_cariadisoyadi.EditValue = "";
                    KazanilanPuan.EditValue = 0;
                    KalanPuan.EditValue = 0;
                    KullanilanPuan.EditValue = 0;
                    txt_barkod.Focus();
                    btn_kaydet.IsEnabled = false;
                }
            }
            get { return secilicari; }
        }
        private void ButtonEdit_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            // The current host is dimmed while a modal card list, pre-filtered with the typed
            // name, is open; ShowDialog blocks until that list closes, and the opacity is restored
            // afterwards.
            JalmevexPopup popup1 = (JalmevexPopup)Window.GetWindow(this);
            popup1.Opacity = 0.9;
            JalmevexPopup popup = new JalmevexPopup(new CariKartlariPage(true, true, txt_cariadisoyadi.Text));
            popup.Baslik = "Cari Kartlar";
            popup.ShowDialog();
            if (popup.DialogResult == true)
            {
                SeciliCari = popup.SeciliVeresiye;
                KullanilacakPuan.Focus();

            }
            else
            {
                // Cancelling the list clears any card chosen earlier, not just the pending choice.
                SeciliCari = null;
            }
            popup1.Opacity = 1;
        }

        /// <summary>
        /// Any failure while closing the host, such as having no host window, is swallowed.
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

                // Proceeds only when NullorEmtyCheck accepts the typed text.
                if (txt_barkod.Text.NullorEmtyCheck())
                {
                    // A number different from the current card triggers a lookup; with no card
                    // selected the comparison is against null, so any accepted text is looked up.
                    if (txt_barkod.Text != SeciliCari?.PuanCardNumber)
                    {
                        Vw_Cariler cari = null;
                        Genel.LoadingPanelOpen();
                        // The text is copied to a local first because WPF controls must not be
                        // read from the background task's thread.
                        var barkod = txt_barkod.Text;
                        // Takes the first view row whose PuanCardNumber equals the typed number,
                        // or null when none matches.
                        await Task.Factory.StartNew(() => cari = new Bll_Vw_Cariler().FirstorDefault(a => a.PuanCardNumber == barkod));
                        Genel.LoadingPanelClose();
                        if (cari != null)
                        {
                            SeciliCari = cari;
                            btn_kaydet.IsEnabled = true;
                            KullanilacakPuan.Focus();

                        }
                        else
                        {
                            // On a miss the alert is shown and the current selection is cleared as
                            // well.
                            JalmevexMessageBox.Alert(txt_barkod.Text + " Puan Kartı Bulunamadı");
                            txt_barkod.Focus();
                            SeciliCari = null;
                            btn_kaydet.IsEnabled = false;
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

        private async void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            // All validation messages are collected and shown together; for example, no card and
            // an empty amount produce two lines in one alert.
            StringBuilder mesaj = new StringBuilder();
            if (SeciliCari == null)
            {
                mesaj.AppendLine("Cari Seçiniz..");
            }
            if (!KullanilacakPuan.Text.NullorEmtyCheck() || KullanilacakPuan.Text == "0")
            {
                mesaj.AppendLine("Kullanılacak Puan Giriniz..");
            }
            // Convert.ToDecimal turns a null EditValue into 0. With 150 remaining and 200 entered,
            // 200 > 150 adds the exceed message; with no card selected the remaining value is 0,
            // so any positive amount adds it too.
            if (Convert.ToDecimal(KullanilacakPuan.EditValue) > Convert.ToDecimal(KalanPuan.EditValue))
            {
                mesaj.AppendLine("Kullanılacak Puan,Kalan Puandan Büyük Olamaz..");
            }
            if (mesaj.Length > 0)
            {
                JalmevexMessageBox.Alert(mesaj.ToString());
            }
            else
            {
                decimal kredikartİndirim = Convert.ToDecimal(KullanilacakPuan.EditValue);
                // The note is the plain text of the whole document in the Text rich text box.
                string aciklama = new TextRange(Text.Document.ContentStart, Text.Document.ContentEnd).Text;
                Genel.LoadingPanelOpen();
                // Records the entered amount against the card with Sign.Cikis, an empty string, 0
                // and the note; the host only closes after this task finishes.
                await Task.Factory.StartNew(() => Genel.PuanOlustur(SeciliCari, "", kredikartİndirim, 0, aciklama, Sign.Cikis));
                Genel.LoadingPanelClose();
                JalmevexMessageBox.Information("İşlem Tamamlandı");
                JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
                // A true DialogResult tells the opener that points were spent.
                popup.DialogResult = true;
                popup.Close();

            }
        }


    }
}
