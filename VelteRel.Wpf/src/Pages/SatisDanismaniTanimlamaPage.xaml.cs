/*
 * Lists all salespeople in a grid and drives their maintenance. Selecting a row stores it in
 * AktifSatici, which the delete and edit actions act on. New and edit open
 * SatisDanismaniTanimlaPopup in a modal JalmevexPopup and reload the grid only when the dialog
 * returns true. Double-click and the movement button open SatisDanismaniHareketleriPage for the
 * selected row's LogicalRef.
 */
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Popup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for SatisDanismaniTanimlamaPage.xaml
    /// </summary>
    public partial class SatisDanismaniTanimlamaPage : UserControl
    {
        /// <summary>
        /// Set only by grid selection changes and not cleared after a delete.
        /// </summary>
        public MX_001_Saticilar AktifSatici { get; set; }

        public SatisDanismaniTanimlamaPage()
        {
            InitializeComponent();
            this.Loaded += SatisDanismaniTanimlamaPage_Loaded;

        }

        private void SatisDanismaniTanimlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress HotKey = new HotKeyPress();
            this.CommandBindings.AddRange(HotKey.HotKeyPressList());
            // The Delete hotkey calls the same handler as the delete button, which does nothing
            // while AktifSatici is null.
            HotKey.Delete_Press += btn_sil_Click;
            HotKey.ESC_Press += btn_kapat_Click;
            HotKey.F3_Press += btn_kapat_Click;
            ListeDoldur();
        }

        private async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();
            List<MX_001_Saticilar> liste = new List<MX_001_Saticilar>();
            await Task.Factory.StartNew(() =>
            {
                liste = new BLL.BllSaticilar().GetAll_AsNoTracking().ToList();
            });

            grid.ItemsSource = liste;
            grid.RefreshData();

            Genel.LoadingPanelClose();


        }


        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            Genel.AktifTabKapat();
        }



        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            if (AktifSatici != null)
            {
                bool sonuc = JalmevexMessageBox.Confirm(AktifSatici.AdiSoyadi + " <-->" + " Silmek İstiyormusunuz?");
                if (sonuc == true)
                {
                    Genel.LoadingPanelOpen();
                    await Task.Factory.StartNew(() =>
                    {
                        // Matches on AktifSatici's LogicalRef, read when the task runs.
                        new BLL.BllSaticilar().Sil(a => a.LogicalRef == AktifSatici.LogicalRef);

                    });

                    // The deleted row was the selection, so delete and edit stay off until the
                    // grid raises a new selection change. ListeDoldur is not awaited here; it
                    // opens and closes the loading panel itself.
                    btn_sil.IsEnabled = false;
                    btn_duzelt.IsEnabled = false;
                    ListeDoldur();
                    Genel.LoadingPanelClose();
                }
            }


        }

        private void grid_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
            // The buttons are enabled on any selection change. If the new item is not an
            // MX_001_Saticilar, AktifSatici keeps its previous value.
            btn_sil.IsEnabled = true;
            btn_duzelt.IsEnabled = true;
            MX_001_Saticilar SecilenSatici = grid.SelectedItem as MX_001_Saticilar;
            if (SecilenSatici != null)
            {
                AktifSatici = SecilenSatici;
            }

        }



        private void duzenlePopup()
        {
            if (AktifSatici != null)
            {
                // The page is dimmed while the modal dialog runs and restored after ShowDialog
                // returns, whatever the result.
                this.Opacity = 0.9;
                JalmevexPopup _popup = new JalmevexPopup(new SatisDanismaniTanimlaPopup(AktifSatici));
                _popup.Baslik = "Satış Danışmanı Düzelt";
                _popup.ShowDialog();
                // Reload only when the popup ends with DialogResult true; a cancel leaves the grid
                // unchanged.
                if (_popup.DialogResult == true)
                {
                    ListeDoldur();
                }
                this.Opacity = 1;
                btn_duzelt.Focus();
            }
        }
        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click opens the movement list, not the edit dialog.
            HareketPopupAc();
        }



        private void btn_yeni_ekle_my_Click(object sender, EventArgs e)
        {
            this.Opacity = 0.9;
            // Same popup as edit, given null instead of a salesperson.
            JalmevexPopup _popup = new JalmevexPopup(new SatisDanismaniTanimlaPopup(null));
            _popup.Baslik = "Satış Danışmanı Tanımla";
            _popup.ShowDialog();
            if (_popup.DialogResult == true)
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

        private void btn_danisman_hareketi_my_Click(object sender, EventArgs e)
        {
            HareketPopupAc();
        }

        void HareketPopupAc()
        {
            try
            {
                MX_001_Saticilar secili = grid.SelectedItem as MX_001_Saticilar;

                if (secili != null)
                {

                    // The cast fails when the page is not hosted in an AnaMenu window. The catch
                    // below swallows the exception, and nothing opens.
                    AnaMenu ana = (AnaMenu)Window.GetWindow(this);
                    ana.Opacity = 0.9;
                    // Passing LogicalRef makes the movement page load only this salesperson's rows
                    // and hide its consultant combo.
                    JalmevexPopup _popup = new JalmevexPopup(new SatisDanismaniHareketleriPage(secili.LogicalRef));
                    _popup.Baslik = secili.AdiSoyadi + " Satış Danışman Hareketi";
                    _popup.ShowDialog();
                    ana.Opacity = 1;
                }

            }
            catch (Exception)
            {

            }
        }
    }


}
