/*
 * Shows the MX_001_Aciklamalar records whose Type equals the Tur given to the constructor, loading
 * them on a worker task into a grid. The Loaded handler registers hotkeys and does the first load.
 * Selecting a row stores it in AktifAciklama and enables the delete and edit buttons. Editing,
 * double-clicking and adding all open AciklamaTanimlaPopup in a modal JalmevexPopup and reload
 * only when the dialog returns true. Deleting asks for confirmation, removes the record by
 * LogicalRef, disables both buttons and reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using VelteRel.DAL.Enums;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System.Windows.Input;
using VelteRel.Wpf.Popup;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// AciklamalarPage.xaml etkileşim mantığı
    /// </summary>
    public partial class AciklamalarPage : UserControl
    {
        public AciklamaTur Tur { get; set; }
        /// <summary>
        /// Set only by grid_SelectedItemChanged; while it is null, edit and delete do nothing.
        /// </summary>
        public MX_001_Aciklamalar AktifAciklama { get; set; }

        public AciklamalarPage(AciklamaTur _tur)
        {
            InitializeComponent();
            Tur = _tur;

            this.Loaded += AciklamalarPage_Loaded;
        }

        async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();
            List<MX_001_Aciklamalar> liste = new List<MX_001_Aciklamalar>();

            // The query runs off the UI thread, and the captured liste is assigned there; the grid
            // is touched only after the await, back on the UI thread.
            await Task.Factory.StartNew(() =>
            {
                // Tur is cast to int because Type is compared as a number.
                liste = new BllAciklamalar().GetAll_AsNoTracking(a => a.Type == (int)Tur).ToList();
            });

            grid.ItemsSource = liste;
            grid.RefreshData();
            Genel.LoadingPanelClose();
        }

        void AciklamalarPage_Loaded(object sender, RoutedEventArgs e)
        {
            //hızlı tuş kayıtları
            HotKeyPress gv = new HotKeyPress();
            this.CommandBindings.AddRange(gv.HotKeyPressList());
            // The Delete key shares the delete button's handler, and ESC and F3 both close the
            // active tab.
            gv.Delete_Press += new ExecutedRoutedEventHandler(btn_sil_Click);
            gv.ESC_Press += new ExecutedRoutedEventHandler(btn_kapat_Click);
            gv.F3_Press += new ExecutedRoutedEventHandler(btn_kapat_Click);

            ListeDoldur();
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            Genel.AktifTabKapat();
        }

        async private void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            if (AktifAciklama != null)
            {
                bool sonuc = JalmevexMessageBox.Confirm(AktifAciklama.Name + " <--> Silmek İstiyormusunuz?");

                if (sonuc)
                {
                    Genel.LoadingPanelOpen();
                    await Task.Factory.StartNew(() =>
                    {
                        // The delete is matched on the LogicalRef of the record held in
                        // AktifAciklama.
                        new BllAciklamalar().Sil(a => a.LogicalRef == AktifAciklama.LogicalRef);
                    });
                    btn_sil.IsEnabled = false;
                    btn_duzelt.IsEnabled = false;
                    // ListeDoldur is not awaited; it opens and closes its own loading panel while
                    // it reloads.
                    ListeDoldur();
                    Genel.LoadingPanelClose();
                }
            }
        }

        private void grid_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
            // The buttons are enabled on every selection change, but a null selection keeps the
            // previous AktifAciklama.
            btn_sil.IsEnabled = true;
            btn_duzelt.IsEnabled = true;

            MX_001_Aciklamalar selected = grid.SelectedItem as MX_001_Aciklamalar;
            if (selected != null)
            {
                AktifAciklama = selected;
            }
        }

        void duzenlePopup()
        {
            if (AktifAciklama != null)
            {
                // The page is dimmed while the modal dialog is open, and opacity is restored after
                // ShowDialog returns.
                this.Opacity = 0.9;
                JalmevexPopup genelpopup = new JalmevexPopup(new AciklamaTanimlaPopup(Tur, AktifAciklama));
                genelpopup.Baslik = "Açıklama Düzenle";
                genelpopup.ShowDialog();
                if (genelpopup.DialogResult == true)
                {
                    ListeDoldur();
                }
                this.Opacity = 1;
                btn_duzelt.Focus();
            }
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            duzenlePopup();
        }

        private void btn_yeni_ekle_my_Click(object sender, EventArgs e)
        {
            this.Opacity = 0.9;
            // This is the same popup as editing, but it is given null instead of a record.
            JalmevexPopup genelpopup = new JalmevexPopup(new AciklamaTanimlaPopup(Tur, null));
            genelpopup.Baslik = "Açıklama Tanımla";
            genelpopup.ShowDialog();
            if (genelpopup.DialogResult == true)
            {
                ListeDoldur();
            }
            this.Opacity = 1;
            btn_yeni_ekle.Focus();
        }

        private void btn_duzelt_my_Click(object sender, EventArgs e)
        {
            duzenlePopup();
        }
    }
}
