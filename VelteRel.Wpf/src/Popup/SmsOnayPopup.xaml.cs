/*
 * Asks a user to confirm an SMS send by entering a username and password, after showing the
 * message template and the recipient count. The host window's DialogResult carries the outcome. It
 * is true only after the credentials match a user record whose Type is 2, and false when the popup
 * is closed with the close button or ESC. The credential lookup runs on a background task while a
 * loading panel is shown. The Enter key moves from the username box to the password box and then
 * starts the check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for SmsOnayPopup.xaml
    /// </summary>
    public partial class SmsOnayPopup : UserControl
    {
        private readonly string _sablon;
        /// <summary>
        /// Stays false until an authorized user is confirmed; the close path passes it on as the
        /// dialog result, so closing without approval yields false.
        /// </summary>
        bool onay = false;
        public SmsOnayPopup(string sablon, int alicisayisi)
        {
            InitializeComponent();
            _sablon = sablon;
            lbl_count_Copy.Content = alicisayisi.ToString();
            Sablon.Text = _sablon;
            Loaded += SmsOnayPopup_Loaded;
        }

        private void SmsOnayPopup_Loaded(object sender, RoutedEventArgs e)
        {
            var HotKeys = new VelteRel.Wpf.Classes.HotKeyPress();
            this.CommandBindings.AddRange(HotKeys.HotKeyPressList());
            HotKeys.ESC_Press += btn_kapat_my_Click;
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            // Any exception here is swallowed and the popup stays open, for example when the host
            // window is not a JalmevexPopup and the cast fails.
            try
            {
                JalmevexPopup popup =
                   (JalmevexPopup)Window.GetWindow(this);
                popup.DialogResult = onay;
                popup.Close();
            }
            catch (Exception)
            {
            }
        }

        private void btn_gonder_my_Click(object sender, EventArgs e)
        {
            onaykontrol();
        }


        private void Sablon_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Shows the template's current character count next to the recipient count.
            lbl_count.Content = Sablon.Text.Length.ToString();
        }

        private void txt_sifre_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                onaykontrol();
            }
        }

        private async void onaykontrol()
        {
            var kuladi = txt_kuladi.Text;
            var sifre = txt_sifre.Text;

            MX_001_SLSMAN kullanici = new MX_001_SLSMAN();
            Classes.Genel.LoadingPanelOpen();
            try
            {
            await Task.Factory.StartNew(() =>
               {
                   // The username is compared case-insensitively by lowercasing both sides; the
                   // password is part of the same query.
                   kullanici = new BllKullanicilar().FirstorDefault(a => a.Name.ToLower() == kuladi.ToLower() && a.Sifre == sifre);
                   // This ordinal re-check drops a match whose stored password differs from the
                   // entered one in any character, letter case included.
                   if (kullanici != null && !string.Equals(kullanici.Sifre, sifre, StringComparison.Ordinal))
                   {
                       kullanici = null;
                   }
               });
            }
            catch (Exception ex)
            {
                // The loading panel is closed before the alert so the message is not hidden behind
                // it. The method then returns without closing the popup, so the user can try
                // again.
                Classes.Genel.LoadingPanelClose();
                JalmevexMessageBox.Alert(ex.Message);
                return;
            }
            Classes.Genel.LoadingPanelClose();
            if (kullanici != null)
            {
                // Only users of Type 2 may send. onay is set before the host closes so that
                // DialogResult reports true.
                if (kullanici.Type == 2)
                {
                    onay = true;
                    JalmevexPopup popup =
                             (JalmevexPopup)Window.GetWindow(this);
                    popup.DialogResult = onay;
                    popup.Close();
                }
                else
                {
                    JalmevexMessageBox.Alert("Sms Gönderme Yetkiniz Bulunmamaktadır.");
                }
            }
            else
            {
                JalmevexMessageBox.Alert("Hatalı Kullanıcı Adı veya Şifre");
            }
        }



        private void txt_kuladi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                txt_sifre.Focus();
            }
        }
    }
}
