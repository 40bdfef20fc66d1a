/*
 * A user control that creates or edits one MX_001_Aciklamalar record of the AciklamaTur it is
 * given. When the constructor receives a record, it fills the Name editor from that record. On
 * Loaded, the control finds its host JalmevexPopup and hooks ESC to the close handler. Saving
 * checks that Name has text and shows the loading panel. It then inserts a new record or updates
 * the given one on a background task, and clears the editor.
 */
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.Wpf.Classes;
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    public partial class AciklamaTanimlaPopup : UserControl
    {
        JalmevexPopup popup;
        public AciklamaTur Tur { get; set; }
        public MX_001_Aciklamalar Aciklama { get; set; }
        public AciklamaTanimlaPopup(AciklamaTur _tur, MX_001_Aciklamalar _aciklama)
        {
            InitializeComponent();
            Tur = _tur;
            Aciklama = _aciklama;
            if (Aciklama != null)
            {
                BilgiDoldur();
            }
            this.Loaded += AciklamaTanimlaPopup_Loaded;
        }

        private void BilgiDoldur()
        {
            Name.EditValue = Aciklama.Name;
        }

        private void AciklamaTanimlaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast throws unless this control is hosted in a JalmevexPopup; it runs on Loaded
            // because the control is not yet in a window during construction.
            popup = (VelteRel.Wpf.Classes.JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_kapat_my_Click;
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            // Closing through this handler reports DialogResult true even when nothing was saved.
            popup.DialogResult = true;
            popup.Close();
        }

        private async void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            StringBuilder mesaj = new StringBuilder();
            // A null EditValue or text that is only whitespace, such as "   ", both count as
            // empty.
            if (Name.EditValue == null || string.IsNullOrWhiteSpace(Name.Text))
            {
                mesaj.AppendLine("Lütfen Açıklama Giriniz");
            }

            if (mesaj.Length > 0)
            {
                JalmevexMessageBox.Alert(mesaj.ToString());
                return;
            }

            Genel.LoadingPanelOpen();

            if (Aciklama == null)
            {
                MX_001_Aciklamalar _aciklama = new MX_001_Aciklamalar();
                _aciklama.Name = Name.Text;
                // The enum's integer value is what gets stored in the record's Type.
                _aciklama.Type = (int)Tur;
                // Awaiting the background task keeps the UI responsive while the loading panel
                // stays open until the insert returns.
                await Task.Factory.StartNew(() => { new BllAciklamalar().Ekle(_aciklama); });
            }
            else
            {
                Aciklama.Name = Name.Text;
                await Task.Factory.StartNew(() => { new BllAciklamalar().Guncelle(Aciklama); });
            }

            // In update mode, Aciklama stays set after this, so saving again updates the same
            // record.
            Name.Text = "";

            Genel.LoadingPanelClose();
        }
    }
}
