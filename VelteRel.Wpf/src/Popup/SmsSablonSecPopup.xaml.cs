/*
 * Lets the user pick or type an SMS text and send it to a given list of Vw_Cariler recipients. On
 * load, all MX_SmsSablon templates are read on a worker thread into the combo box, and the
 * recipient count is shown. Picking a template copies its text into the Sablon editor, and the
 * placeholder buttons can add more text to it. Before Sms32.SmsGonder is called, a send goes
 * through a confirmation box, a check of the SMS settings in Genel.Parametreler, and an
 * SmsOnayPopup dialog.
 */
using DevExpress.Utils;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// SmsSablonSecPopup.xaml etkileşim mantığı
    /// </summary>
    public partial class SmsSablonSecPopup : UserControl
    {
        private readonly List<Vw_Cariler> _alicilistesi;
        private MX_SmsSablon seciliSablon;

        public SmsSablonSecPopup(List<Vw_Cariler> alicilistesi)
        {
            // The list is set before InitializeComponent. Sablon_EditValueChanged reads its Count,
            // so it will find the list set even if the editor raises that event while the XAML
            // loads.
            _alicilistesi = alicilistesi;
            InitializeComponent();
            Loaded += SmsSablonSecPopup_Loaded; ;
        }

        private async void SmsSablonSecPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // The hot keys are bound to this control's own CommandBindings. ESC and F3 both close
            // the popup.
            HotKeyPress press = new HotKeyPress();
            CommandBindings.AddRange(press.HotKeyPressList());
            press.ESC_Press += btn_kapat_my_Click;
            press.F3_Press += btn_kapat_my_Click;
            Sablon.Focus();
            // Sending stays disabled until Sablon_EditValueChanged sees non-empty text and at
            // least one recipient.
            btn_gonder.IsEnabled = false;
            List<MX_SmsSablon> liste = new List<MX_SmsSablon>();
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                liste = new BllSmsSablon().GetAll_AsNoTracking().ToList();
            });
            Genel.LoadingPanelClose();
            SablonCombo.ItemsSource = liste;
            SablonCombo.RefreshData();

            lbl_count_Copy.Content = _alicilistesi.Count.ToString();
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                // Closes the hosting JalmevexPopup. Any exception here, such as a
                // non-JalmevexPopup host, is ignored, so the close does nothing.
                JalmevexPopup controlparent = (JalmevexPopup)Window.GetWindow(this);
                controlparent.Close();
            }
            catch (Exception)
            {
            }

        }
        private void btn_gonder_my_Click(object sender, EventArgs e)
        {
            bool result = JalmevexMessageBox.Confirm(_alicilistesi.Count.ToString() + " adet SMS Göndermek İstiyormusunuz?");
            if (result)
            {
                StringBuilder sb = new StringBuilder();
                // All three settings are checked, and every empty one is listed in one alert. The
                // send goes ahead only when none of them is empty.
                if (string.IsNullOrEmpty(Genel.Parametreler.SmsGorunenAd))
                    sb.Append("Lütfen SMS32 Gönderen Adı Tanımlayınız \n");
                if (string.IsNullOrEmpty(Genel.Parametreler.SmsKullaniciAdi))
                    sb.Append("Lütfen SMS32 Kullanici Adı Tanımlayınız \n");
                if (string.IsNullOrEmpty(Genel.Parametreler.SmsSifre))
                    sb.Append("Lütfen SMS32 Şifre Tanımlayınız \n");
                if (sb.Length > 0)
                {
                    JalmevexMessageBox.Alert(sb.ToString());
                }
                else
                {
                    JalmevexPopup popup = new JalmevexPopup(new SmsOnayPopup(Sablon.Text, _alicilistesi.Count));
                    popup.Baslik = "Sms Onay";
                    popup.ShowDialog();
                    // DialogResult is a nullable bool, so a confirmation popup closed without
                    // setting it counts as cancelled.
                    if (popup.DialogResult.HasValue && popup.DialogResult.Value)
                    {
                        var smsresult = Sms32.SmsGonder(_alicilistesi, Sablon.Text);
                        // Only a result Code of "OK" counts as success. Any other code is shown
                        // together with the ID that the call returned.
                        if (smsresult.Code == "OK")
                        {
                            JalmevexMessageBox.Information(_alicilistesi.Count.ToString() + " adet SMS Gönderildi");
                        }
                        else
                        {
                            JalmevexMessageBox.Alert("SMS Gönderme İşlemi Başarısız \n" + smsresult.Code + "-" + smsresult.ID);
                        }
                    }
                }

            }
        }
        private void Sablon_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            lbl_count.Content = Sablon.Text.Length.ToString();
            btn_gonder.IsEnabled = Sablon.Text.Length > 0 && _alicilistesi.Count > 0;
        }

        private void btn_parametre_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // The tag text is inserted at the caret, then the caret jumps to the end of the text,
            // not to just after the insert. For example, text "ab" with the caret at 1 and tag "X"
            // becomes "aXb" with the caret at 3.
            Sablon.Text = Sablon.Text.Insert(Sablon.SelectionStart, btn.Tag.ToString());
            Sablon.Focus();
            Sablon.SelectionStart = Sablon.Text.Length;
        }

        public MX_SmsSablon SeciliSablon
        {
            get { return seciliSablon; }
            // The setter reads Sablon from the new value, so it needs a non-null template. The
            // combo handler only passes non-null items.
            set
            {
                seciliSablon = value;
                Sablon.Text = SeciliSablon.Sablon;
            }
        }
        private void SablonCombo_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            MX_SmsSablon sabon = SablonCombo.SelectedItem as MX_SmsSablon;
            if (sabon != null)
            {
                SeciliSablon = sabon;
            }
        }
    }
}
