/*
 * Shows in a DevExpress grid the current account view rows whose PuanCardNumber is not null, and
 * lets the user filter, delete, edit, open point movements, or pick a row when the page sits in a
 * JalmevexPopup. Once the page is in the visual tree, the Loaded handler wires hotkeys and calls
 * ListeDoldur, which queries on a background task and binds the list back on the UI thread. The
 * index field links a refresh to the next fill, so the focused row survives a reload. Delete, edit
 * and the point popup all act on grid.SelectedItem and do nothing when it is null.
 */
using VelteRel.BLL;
using VelteRel.BLL.View;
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
    /// CariPuanlariPage.xaml etkileşim mantığı
    /// </summary>
    public partial class CariPuanlariPage : UserControl
    {
        /// <summary>
        /// Row handle that ListeDoldur focuses after each fill. It is 0 on first load and changes
        /// only when btn_yenile_my_Click stores the current handle.
        /// </summary>
        int index=0;
        public CariPuanlariPage()
        {
            InitializeComponent();
            // Loaded fires every time the control enters the visual tree, and each time it adds a
            // new set of command bindings and reloads the list.
            this.Loaded += CariKartlariPage_Loaded;
        }

        private void CariKartlariPage_Loaded(object sender, RoutedEventArgs e)
        {

            txt_cariadi.Focus();

            // Delete deletes the selected row, ESC and F3 both close the page, and F5 refreshes
            // while keeping the focused row.
            HotKeyPress hotkey = new HotKeyPress();
            this.CommandBindings.AddRange(hotkey.HotKeyPressList());
            hotkey.Delete_Press += btn_sil_Click;
            hotkey.ESC_Press += btn_kapat_Click;
            hotkey.F3_Press += btn_kapat_Click;
            hotkey.F5_Press += btn_yenile_my_Click;

            ListeDoldur();
        }

        async void ListeDoldur()
        {
            Classes.Genel.LoadingPanelOpen();
            // ToList runs inside the task, so the database query finishes off the UI thread. The
            // await then resumes on the UI thread before ItemsSource is set.
            var slowTask = await Task.Factory.StartNew(() => new BLL.View.Bll_Vw_Cariler().GetAll_AsNoTracking(a=>a.PuanCardNumber!=null).ToList());
            grid.ItemsSource = slowTask;
            grid.RefreshData();
            grid.View.FocusedRowHandle = index;
            Classes.Genel.LoadingPanelClose();
        }

        public bool IsCariSecPopup { get; set; }


        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The page may be hosted in a JalmevexPopup or in a tab. When the cast or Close
                // fails, the active tab is closed instead.
                JalmevexPopup pencere = (JalmevexPopup)Window.GetWindow(this);
                pencere.Close();
            }
            catch (Exception)
            {
                Classes.Genel.AktifTabKapat();
            }
        }

        private void btn_tumunulistele_Click(object sender, RoutedEventArgs e)
        {
            // Clearing both boxes raises their EditValueChanged handlers, which replace the column
            // auto filters with the empty text.
            txt_cariadi.Text = "";
            txt_cari_code.Text = "";
            txt_cariadi.Focus();
        }

        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            Vw_Cariler liste = (Vw_Cariler)grid.SelectedItem;
            if (liste != null)
            {
                string confirmText = "Cari Kartını Silmek İstiyormusunuz?";
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show(confirmText, "VelteRel", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    Classes.Genel.LoadingPanelOpen();

                    // Deletion is refused when any BLLCariHareketler record points to this card
                    // through CLCardRef. The check runs on a background task.
                    var varmi = await Task.Factory.StartNew(() => new VelteRel.BLL.BLLCariHareketler().Any(a => a.CLCardRef == liste.LogicalRef));
                    if (!varmi)
                    {
                        // The card is deleted synchronously on the UI thread. SeciliRowSil then
                        // drops the row from the grid without a reload.
                        new VelteRel.BLL.BllCariKartlar().Sil(p => p.LogicalRef == liste.LogicalRef);
                        grid.SeciliRowSil();
                        txt_cariadi.Focus();
                    }
                    else JalmevexMessageBox.Alert("Cari Hareketi Olan Bir Kaydı Silemezsiniz!");
                    // Reached on both branches, so the loading panel closes whether or not the
                    // delete happened.
                    Classes.Genel.LoadingPanelClose();
                }
            }
        }


        private void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
            Vw_Cariler liste = (Vw_Cariler)grid.SelectedItem;
            if (liste != null)
            {
                this.Opacity = 0.9;
                // Grid rows are view objects, so the full MX_001_CLCARD entity is loaded by
                // LogicalRef and opened for editing with false.
                MX_001_CLCARD card = new BllCariKartlar().FirstorDefault(a => a.LogicalRef == liste.LogicalRef);
                JalmevexPopup popup = new JalmevexPopup(new CariKartiTanimlamaPopup(card, false));
                popup.ShowDialog();
                if (popup.DialogResult == true)
                {
                    // Reloads only on a positive DialogResult. Because index is unchanged, focus
                    // returns to the last handle stored by a refresh.
                    ListeDoldur();
                }
                this.Opacity = 1;
            }
            txt_cariadi.Focus();
        }

        private void txt_cariadi_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            var column = grid.Columns["Definition_"];
            // Every edit of the name box becomes the auto filter of the Definition_ column, and
            // the code box does the same for Code.
            column.AutoFilterValue = txt_cariadi.Text;
        }

        private void txt_cari_code_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            var column = grid.Columns["Code"];
            column.AutoFilterValue = txt_cari_code.Text;
        }

        private void btn_veresiye_sec_my_Click(object sender, EventArgs e)
        {
            try
            {
                // This only works inside a JalmevexPopup. If the host window or DialogResult
                // throws, the exception is swallowed and nothing is selected. A null selection is
                // passed as null.
                var pencere = (JalmevexPopup)Window.GetWindow(this);
                pencere.SeciliVeresiye = (Vw_Cariler)grid.SelectedItem;
                pencere.DialogResult = true;
                pencere.Close();
            }
            catch (Exception)
            {
            }
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
           
        }

        private void table_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
           
        }

        private void grid_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
          
        }

        private void txt_cariadi_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter moves focus from a search box into the grid. The code box handler forwards to
            // this method for the same behavior.
            if (e.Key == Key.Return)
            {
                grid.Focus();
            }
        }

        private void table_KeyDown(object sender, KeyEventArgs e)
        {
           
        }

        private void txt_cari_code_KeyDown(object sender, KeyEventArgs e)
        {
            txt_cariadi_KeyDown(sender, e);
        }

        void PuanHareketPopupAc()
        {
            try
            {
                var seciliCari = grid.SelectedItem as Vw_Cariler;
                if (seciliCari != null)
                {
                    // The host must be an AnaMenu. If the cast fails, the catch swallows it and no
                    // point popup opens.
                    AnaMenu window = (AnaMenu)Window.GetWindow(this);
                    window.Opacity = 0.9;
                    // Opens PuanHareketleriPage for the selected card's LogicalRef with true,
                    // titled with the card's Definition_ followed by " Puan Hareketi".
                    JalmevexPopup pencere = new JalmevexPopup(new PuanHareketleriPage(seciliCari.LogicalRef, true));
                    pencere.Baslik = seciliCari.Definition_ + " Puan Hareketi";
                    pencere.ShowDialog();

                    window.Opacity = 1;
                    txt_cariadi.Focus();
                }
            }
            catch (Exception)
            {
            }
        }

        private void btn_puan_hareketleri_my_Click(object sender, EventArgs e)
        {
            PuanHareketPopupAc();
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // Stores the focused handle before the reload so that ListeDoldur can focus the same
            // position again.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }
    }
}
