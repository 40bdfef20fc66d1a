/*
 * Edits or creates a sales-advisor record (MX_001_Saticilar) inside a JalmevexPopup window. The
 * constructor stores the record to edit, or null for a new one. On load the host popup is
 * captured, Escape is wired to close it, and an existing record's fields are copied into the
 * controls. Saving checks two required fields, builds a model from the controls, and hands it to
 * BllSaticilar on a background task for insert or update. It then closes the popup with
 * DialogResult true.
 */
using MahApps.Metro.Controls;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Printing;
using System.Data.Entity;
using Microsoft.Win32;
using System.Drawing.Printing;
using System.Threading.Tasks;
using System.Management;
using Newtonsoft.Json;

namespace VelteRel.Wpf.Popup
{
    public partial class SatisDanismaniTanimlaPopup : UserControl
    {

        #region Variables

        #endregion

        public MX_001_Saticilar SatisDanismani { get; set; }

        JalmevexPopup popup;


        public SatisDanismaniTanimlaPopup(MX_001_Saticilar _satisi)
        {
            InitializeComponent();
            SatisDanismani = _satisi;
            Loaded += SatisDanismaniTanimlaPopup_Loaded;
        }

        //POPUP LOADED
        private void SatisDanismaniTanimlaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            Genel.LoadingPanelOpen();
            // The host window must be a JalmevexPopup, or the cast throws; the saved reference is
            // what the save and close handlers later use to close the dialog.
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_kapat_my_Click;

            if (SatisDanismani != null)
            {
                BilgiDoldur();
            }

            Genel.LoadingPanelClose();
        }

        private void BilgiDoldur()
        {
            AutoBind.ControlDoldur<MX_001_Saticilar>(SatisDanismani, content);
        }

        #region BUTTON CLICKS

        private async void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            StringBuilder mesaj = new StringBuilder();

            // Both checks run before any alert, so all missing fields are reported together in one
            // message, one line each.
            if (AdiSoyadi.EditValue == null)
            {
                mesaj.AppendLine("Adını Soyadını Giriniz");
            }
            if (PrimOrani.EditValue == null)
            {
                mesaj.AppendLine("Prim Oranını Giriniz");
            }

            if (mesaj.Length != 0)
            {
                JalmevexMessageBox.Alert(mesaj.ToString());
            }
            else
            {
                Genel.LoadingPanelOpen();


                // A null record means the popup was opened for a new advisor, so the model is
                // built from the controls alone and inserted; otherwise the existing record is the
                // base for the update.
                if (SatisDanismani == null)
                {
                    MX_001_Saticilar model = AutoBind.ModelDoldur<MX_001_Saticilar>(null, content);
                    // The database call runs off the UI thread, and the await resumes afterwards,
                    // so the loading panel and popup are closed only once the call has finished.
                    await Task.Factory.StartNew(() =>
                    {
                        new BLL.BllSaticilar().Ekle(model);
                    });
                }
                else
                {
                    MX_001_Saticilar newmodel = new MX_001_Saticilar();
                    newmodel = AutoBind.ModelDoldur<MX_001_Saticilar> (SatisDanismani, content);
                    await Task.Factory.StartNew(() =>
                    {
                        new BLL.BllSaticilar().Guncelle(newmodel);
                    });
                }

                Genel.LoadingPanelClose();
                // DialogResult true tells the opener the record was saved; the close handler only
                // closes the window without setting it.
                popup.DialogResult = true;
                popup.Close();
            }
        }
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }

        #endregion
    }
}
