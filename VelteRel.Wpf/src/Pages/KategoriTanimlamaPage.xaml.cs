/*
 * Lists the categories in a grid and lets the user add, edit or delete them, with the page hosted
 * either inside a JalmevexPopup window or as a tab. When loaded, it wires hotkeys and fills the
 * grid from BllKategoriler on a background task. Add and edit open a modal JalmevexPopup around
 * KategoriTanimlaPopup and reload the list only when that dialog returns true. Selecting a grid
 * row sets AktifKategori, which the delete handler then uses.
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

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for KategoriTanimlamaPage.xaml
    /// </summary>
    public partial class KategoriTanimlamaPage : UserControl
    {
        /// <summary>
        /// Set once in the constructor; it decides whether closing shuts the hosting popup window
        /// or the active tab.
        /// </summary>
        private readonly bool _ispopup;
        private JalmevexPopup popup;
        /// <summary>
        /// Only grid_SelectedItemChanged assigns this, and only with a non-null row, so it keeps
        /// the last selected category.
        /// </summary>
        MX_001_Categories aktifkategori = null;

        public KategoriTanimlamaPage(bool ispopup)
        {
            _ispopup = ispopup;
            InitializeComponent();
            this.Loaded += KategoriTanimlamaPage_Loaded;

 
        }



        private void KategoriTanimlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            grid.Focus();
            if (this._ispopup)
            {
                // The hosting window is only looked up here, so btn_kapat_Click relies on Loaded
                // having run before it closes a popup.
                this.popup = (JalmevexPopup)Window.GetWindow(this);
            }

            HotKeyPress k = new HotKeyPress();
            this.CommandBindings.AddRange(k.HotKeyPressList());

      
            // Delete goes to the delete handler, while both ESC and F3 close the page.
            k.Delete_Press += btn_sil_Click;
            k.ESC_Press += btn_kapat_Click;
            k.F3_Press += btn_kapat_Click;



            ListeDoldur();
        }


        /// <summary>
        /// async void, so callers continue as soon as the first await is reached; the grid is
        /// filled after the background query finishes.
        /// </summary>
        private async void ListeDoldur()
        {
            List<MX_001_Categories> liste = new List<MX_001_Categories>();
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
           {
              // The query runs off the UI thread, and the grid is touched only after the await
              // returns.
              liste = new BllKategoriler().GetAll_AsNoTracking().ToList();
           });
         
            Genel.LoadingPanelClose();
            grid.ItemsSource = liste;
            grid.RefreshData();

            // Sorts by the first grid column each time the list is loaded.
            grid.SortBy(grid.Columns[0]);
     

        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            if (_ispopup)
            {
                this.popup.DialogResult = false;
                this.popup.Close();
            }
            else
            {
                Genel.AktifTabKapat();
            }
        }

        private void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            // Dims the page while the modal dialog is open; ShowDialog blocks, so the opacity is
            // restored after the dialog closes.
            this.Opacity = 0.9;
            JalmevexPopup dialog = new JalmevexPopup(new KategoriTanimlaPopup(null));
            dialog.Baslik = "Kategori Tanımla";
            dialog.ShowDialog();
            if (dialog.DialogResult == true)
            {
                ListeDoldur();
            }
            this.Opacity = 1;
            btn_yeni_ekle.Focus();
        }

        public MX_001_Categories AktifKategori { get => aktifkategori; set => aktifkategori = value; }

        /// <summary>
        /// Does nothing when no row is selected; the selected category is passed to the popup for
        /// editing.
        /// </summary>
        private void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
            MX_001_Categories kategori = (MX_001_Categories)grid.SelectedItem;
            if (kategori != null)
            {
                this.Opacity = 0.9;
                JalmevexPopup dialog = new JalmevexPopup(new KategoriTanimlaPopup(kategori));
                dialog.Baslik = "Kategori Düzelt";
                dialog.ShowDialog();
                if (dialog.DialogResult == true)
                {
                    ListeDoldur();
                }
                this.Opacity = 1;
                btn_duzelt.Focus();
            }
         
        }

        /// <summary>
        /// Acts on AktifKategori rather than on the grid's current selection, and asks for
        /// confirmation before checking anything.
        /// </summary>
        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            if (AktifKategori != null)
            {
                bool sonuc = JalmevexMessageBox.Confirm("KATEGORİ ADI:" + AktifKategori.CategoriName + " <--> Silmek İstiyormusunuz?");
                if (sonuc)
                {
                    Genel.LoadingPanelOpen();
                    bool kayitvarmi = false;
                    await Task.Factory.StartNew(() =>
                    {
                        // Deletion is allowed only when no stock card has a CategoriId equal to
                        // this category's LogicalRef.
                        kayitvarmi = new BllStokKartlari().Any(a => a.CategoriId == AktifKategori.LogicalRef);
                    });
                 

                    if (!kayitvarmi)
                    {
                        await Task.Factory.StartNew(() =>
                       {
                           new BllKategoriler().Sil(a => a.LogicalRef == AktifKategori.LogicalRef);
                       });
                
                        // The buttons stay disabled until the next grid selection change enables
                        // them again.
                        btn_sil.IsEnabled = false;
                        btn_duzelt.IsEnabled = false;
                        ListeDoldur();
                       Genel.LoadingPanelClose();
                    }
                    else
                    {
                     

                        Genel.LoadingPanelClose();
                        JalmevexMessageBox.Alert("İlgili Kayıt Ürünlerde Kullanılmaktadır.Silemezsiniz!");
                    }
                }
            }
            btn_sil.Focus();

          

        }

        private void grid_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
            // Buttons are enabled on every selection change, even when the new selection is null.
            btn_sil.IsEnabled = true;
            btn_duzelt.IsEnabled = true;
            try
            {
                MX_001_Categories a = grid.SelectedItem as MX_001_Categories;
                if (a != null)
                {
                    AktifKategori = a;
                }
            }
            catch (Exception)
            {
            }
         
        }
    }
}
