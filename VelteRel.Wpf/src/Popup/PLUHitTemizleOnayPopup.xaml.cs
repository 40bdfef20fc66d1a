/*
 * Asks for a user name and password before the host popup may report approval. The host's
 * DialogResult is set from onay, which becomes true only when the credentials match a user whose
 * Type is 2. Enter in the name box moves focus to the password box; Enter in the password box or
 * the send button runs the check. ESC or the close button closes the popup with the current onay
 * value.
 */
using DevExpress.Xpf.Editors;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// PLUHitTemizleOnayPopup.xaml etkileşim mantığı
    /// </summary>
    public partial class PLUHitTemizleOnayPopup : UserControl
    {
        private readonly string _sablon;
        /// <summary>
        /// Reported to the host on close; it stays false until a successful check.
        /// </summary>
        private bool onay = false;

        public PLUHitTemizleOnayPopup()
        {
            InitializeComponent();
            Loaded += PLUHitTemizleOnayPopup_Loaded;
        }

        private void PLUHitTemizleOnayPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Each Loaded event creates a new HotKeyPress and adds its bindings to this control,
            // then wires its ESC to close the popup.
            HotKeyPress hotkeys = new HotKeyPress();
            CommandBindings.AddRange(hotkeys.HotKeyPressList());
            hotkeys.ESC_Press += btn_kapat_my_Click;
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {

                JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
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

        private void txt_sifre_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                onaykontrol();
            }
        }

        private async void onaykontrol()
        {
            string kuladi = txt_kuladi.Text;
            string sifre = txt_sifre.Text;
            MX_001_SLSMAN kullanici = new MX_001_SLSMAN();

            Genel.LoadingPanelOpen();
            try
            {
                await Task.Factory.StartNew(() =>
                {
                    // The name comparison ignores case through ToLower. The second check compares
                    // the password ordinally in memory, so a record whose password differs only in
                    // letter case is discarded.
                    kullanici = new BllKullanicilar().FirstorDefault(a => a.Name.ToLower() == kuladi.ToLower() && a.Sifre == sifre);
                    if (kullanici != null && !string.Equals(kullanici.Sifre, sifre, StringComparison.Ordinal))
                    {
                        kullanici = null;
                    }
                });
            }
            catch (Exception ex)
            {
                // If the lookup throws, the exception message is shown and the popup stays open
                // with onay unchanged.
                Genel.LoadingPanelClose();
                JalmevexMessageBox.Alert(ex.Message);
                return;
            }
            Genel.LoadingPanelClose();

            if (kullanici != null)
            {
                // Only Type 2 users approve. Any other matched user gets a permission alert and
                // the popup stays open.
                if (kullanici.Type == 2)
                {
                    onay = true;
                    JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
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
