/*
 * Creates or edits one MX_001_Kasa record in a JalmevexPopup. If the constructor gets a record,
 * the editors are filled from it and the changes are saved back to it. If it gets null, a new
 * record is added. A successful save sets DialogResult to true before the popup closes.
 */
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// KasaTanimlamaPopup.xaml etkileşim mantığı
    /// </summary>
    public partial class KasaTanimlamaPopup : UserControl
    {
        private JalmevexPopup popup;
        public MX_001_Kasa Kasa { get; set; }
        public KasaTanimlamaPopup(MX_001_Kasa _kasa)
        {
            InitializeComponent();
            Kasa = _kasa;
            Loaded += KasaTanimlamaPopup_Loaded; ;
        }

        private void KasaTanimlamaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // The window can only be found once the control is in the visual tree, so the popup is
            // fetched here and not in the constructor. The cast assumes the host is a
            // JalmevexPopup.
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_kapat_my_Click;
            // A null Kasa means add mode, so the editors are left empty.
            if (Kasa != null)
            {
                BilgiDoldur();
            }
        }
        private void BilgiDoldur()
        {
            Code.EditValue = Kasa.Code;
            Name.EditValue = Kasa.Name;
            OdemeTipi.IsChecked = Kasa.OdemeTipi;
            YazarKasaIndex.EditValue = Kasa.YazarKasaIndex;
        }
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }
        private async void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            StringBuilder mesaj = new StringBuilder();
            // Only null editor values are rejected. All messages are collected and shown in one
            // alert, so the user sees every missing field at once.
            if (Code.EditValue == null)
            {
                mesaj.AppendLine("Lütfen Code Giriniz");
            }
            if (Name.EditValue == null)
            {
                mesaj.AppendLine("Lütfen İsim Giriniz");
            }
            if (mesaj.Length > 0)
            {
                JalmevexMessageBox.Alert(mesaj.ToString());
                return;
            }

            // Only new records are checked for a duplicate name; updates skip this check.
            if (Kasa == null)
            {
                //yeni ekle
                string yeniAd = Name.EditValue.ToString().ToLower();
                bool result = new BllKasalar().Any(a => a.Name.ToLower() == yeniAd);
                if (result)
                {
                    Genel.LoadingPanelClose();
                    JalmevexMessageBox.Alert(Name.EditValue?.ToString() + " Daha Önce Kayıtlı");
                    return;
                }
                else
                {
                    var item = new MX_001_Kasa()
                    {
                        Code = Code.EditValue.ToString(),
                        Name = Name.EditValue.ToString(),
                        OdemeTipi = OdemeTipi.IsChecked,
                        YazarKasaIndex = YazarKasaIndex.Text
                    };
                    Genel.LoadingPanelOpen();
                    // The save runs on a worker thread while the loading panel is shown. The await
                    // resumes on the UI thread, where the panel is closed and the popup shut.
                    await Task.Factory.StartNew(() =>
                     {
                         new BllKasalar().Ekle(item);
                     });
                }
            }
            else
            {
                //guncelle
                Kasa.Code = Code.EditValue.ToString();
                Kasa.Name = Name.EditValue.ToString();
                Kasa.OdemeTipi = OdemeTipi.IsChecked;
                Kasa.YazarKasaIndex = YazarKasaIndex.Text;
                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {
                    new BllKasalar().Guncelle(Kasa);
                });
            }

            Genel.LoadingPanelClose();
            JalmevexMessageBox.Information("İşlem Tamamlandı");
            // Setting DialogResult before Close lets the code that called ShowDialog tell a
            // completed save apart from a plain close with ESC.
            popup.DialogResult = true;
            popup.Close();

        }
    }
}
