/*
 * Lists stock rows from Vw_Stoklar for a last-sale analysis, filtered by barcode, name, brand,
 * category, days since purchase and days since sale. ListeDoldur rebuilds the shared predicate
 * field from the current inputs and counts the matching rows. It then sizes the DataPager so each
 * pager item stands for a block of 100 rows, and calls getList. getList runs the query on a
 * background task, fetching either one 100-row block or every match depending on the paging radio
 * buttons, and gives the result to the grid. Page changes on the pager go straight to getList with
 * the new offset, and a load counter drops results from loads that a newer one has overtaken.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using LinqKit;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for SonSatisAnalizPage.xaml
    /// </summary>
    public partial class SonSatisAnalizPage
    {
        /// <summary>
        /// The combo item sources are filled here, and the first list load is left to the Loaded
        /// handler.
        /// </summary>
        public SonSatisAnalizPage()
        {
            InitializeComponent();
            MarkaDoldur();
            KategoriDoldur();
            Loaded += SonSatisAnalizPage_Loaded;
        }

        private void SonSatisAnalizPage_Loaded(object sender, RoutedEventArgs e)
        {
            var Keys = new HotKeyPress();
            CommandBindings.AddRange(Keys.HotKeyPressList());

            // Escape and F3 both go to the close handler, and the pager is shown before the first
            // load only when paging is active.
            Keys.ESC_Press += btn_kapat_my_Click;
            Keys.F3_Press += btn_kapat_my_Click;

            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            ListeDoldur();
        }

        private void KategoriDoldur()
        {
            ComboKategoriler.ItemsSource = new BllKategoriler().TumListe(true);
        }

        /// <summary>
        /// The category and brand lists are reloaded from the BLL each time their drop-down opens,
        /// so the entries match the current data.
        /// </summary>
        private void ComboKategoriler_PopupOpened(object sender, RoutedEventArgs e)
        {
            KategoriDoldur();
        }

        private void ComboMarkalar_PopupOpened(object sender, RoutedEventArgs e)
        {
            MarkaDoldur();
        }

        private void ComboMarkalar_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }

        private void ComboKategoriler_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }

        private void MarkaDoldur()
        {
            ComboMarkalar.ItemsSource = new BllMarkalar().TumListe(true);
        }

        /// <summary>
        /// getList reads this field before starting its background query, and ListeDoldur resets it
        /// to True on each call so filters from earlier calls do not pile up.
        /// </summary>
        Expression<Func<Vw_Stoklar, bool>> predicate = PredicateBuilder.True<Vw_Stoklar>();
        /// <summary>
        /// Each getList call increments this counter, and a finished load shows its rows only if no
        /// later load has started since.
        /// </summary>
        int yuklemeNo = 0;
        private void ListeDoldur()
        {
            //listeyi filtrelemek için tekrar true ediyoruz...
            predicate = PredicateBuilder.True<Vw_Stoklar>();

            //Satış BArkod kod
            if (txt_barkod.Text.NullorEmtyCheck())
            {
                // Copying the text into a local fixes its value inside the expression, so the
                // query, which runs on a background task, does not read the text box itself.
                var barkod = txt_barkod.Text;
                predicate = predicate.And(a => a.Barcode1.Contains(barkod));
            }

            //Satış Malzeme Adi
            if (txt_stokadi.Text.NullorEmtyCheck())
            {
                var name = txt_stokadi.Text;
                predicate = predicate.And(a => a.Name.Contains(name));
            }

            //Satış Marka Seçili ise
            var dmm = (MX_001_Mark)ComboMarkalar.SelectedItem;
            // With nothing selected, dmm?.LogicalRef is null and null != 0 is true, so the dmm !=
            // null test is what skips the filter, and an item whose LogicalRef is 0 also adds no
            // brand filter.
            if (dmm?.LogicalRef != 0 && dmm != null)
            {
                var marka = dmm.MarkName;
                predicate = predicate.And(a => a.MarkaAdi.Contains(marka));

            }

            //Seçili Kategorilere Göre Filtreleme
            var dmk = (MX_001_Categories)ComboKategoriler.SelectedItem;
            // This follows the same rule as brands: no selection or a LogicalRef of 0 leaves
            // categories unfiltered.
            if (dmk?.LogicalRef != 0 && dmk != null)
            {
                var adi = dmk.CategoriName;
                predicate = predicate.And(a => a.KategoriAdi.Contains(adi));
            }

            if (txt_satin_alinan_gun.Text.NullorEmtyCheck())
            {
                int sayi;
                // Text that does not parse becomes 0, which makes the condition >= 0, while
                // entering 30 keeps only rows whose SatinAlmaGecenGun is 30 or more.
                var variablea = int.TryParse(txt_satin_alinan_gun.Text, out sayi) ? sayi : 0;
                predicate = predicate.And(a => a.SatinAlmaGecenGun >= variablea);
            }
            if (txt_satilan_gun.Text.NullorEmtyCheck())
            {
                int sayi;
                var variablea = int.TryParse(txt_satilan_gun.Text, out sayi) ? sayi : 0;
                predicate = predicate.And(a => a.SatisGecenGun >= variablea);
            }

            // This is the page index before the pager is resized, and -1 is treated as the first
            // block.
            var index = DataPager.ActualPageIndex;

            var kayitsayisi = new Bll_Vw_Stoklar().Count(predicate);

            // Each pager item stands for 100 rows, so ItemCount is the block count rounded up with
            // a minimum of 1: 250 rows give 3, 300 give 3, 100 give 1 and 40 give 1.
            DataPager.PageSize = 1;
            if (kayitsayisi < 100)
            {
                DataPager.ItemCount = 1;
            }
            else
            {
                if (kayitsayisi % 100 == 0)
                {
                    DataPager.ItemCount = kayitsayisi / 100;
                }
                else
                {
                    DataPager.ItemCount = kayitsayisi / 100 + 1;
                }
            }

            DataPager.NumericButtonCount = 10;

            // If resizing moved the page index, the load is left to DataPager_PageIndexChanged for
            // the new index, and otherwise the current block is loaded here, so index 2 skips 200
            // rows.
            if (index == -1 || index == DataPager.ActualPageIndex)
            {
                var sp = index == -1 ? 0 : index * 100;
                getList(100, sp);
            }
        }
        /// <summary>
        /// top and skip are used only when paging is active, and the paging state and predicate are
        /// read on the UI thread before the background task starts.
        /// </summary>
        private async void getList(int top, int skip)
        {
            Genel.LoadingPanelOpen();

            var SayfalamaDurumu = radioButton_Sayfalama_Aktif.IsChecked == true;
            var filtre = predicate;
            int buYukleme = ++yuklemeNo;
            List<Vw_Stoklar> liste = new List<Vw_Stoklar>();
            await Task.Factory.StartNew(() =>
            {
                if (SayfalamaDurumu)
                {
                    liste = new Bll_Vw_Stoklar().GetAll_AsNoTracking_Top(filtre, top, skip, a => a.OrderBy(x => x.Name)).ToList();
                }
                else
                {
                    liste = new Bll_Vw_Stoklar().GetAll_AsNoTracking(filtre).OrderBy(x => x.Name).ToList();
                }
            });
            Genel.LoadingPanelClose();
            // A newer getList call has started since this one, so its rows are the ones to show
            // and these are dropped.
            if (buYukleme != yuklemeNo)
            {
                return;
            }
            grid.ItemsSource = liste;

            grid.RefreshData();

            // index here is the field saved by the refresh button, not the local in ListeDoldur,
            // so a refresh puts focus back on the row that was focused.
            grid.View.FocusedRowHandle = index;

        }

        private void DataPager_PageIndexChanged(object sender, DevExpress.Xpf.Editors.DataPager.DataPagerPageIndexChangedEventArgs e)
        {

            // An OldValue of -1 is skipped, and otherwise the new zero-based page index times 100
            // gives the offset, so index 3 skips 300 rows.
            if (e.OldValue != -1)
            {
                var top = 100;
                var skip = e.NewValue * 100;
                getList(top, skip);
            }
        }

        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            ListeDoldur();
        }

        private void txt_barkod_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ListeDoldur();
            }
        }

        private void txt_stokadi_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ListeDoldur();
            }
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, "SON SATIŞ ANALİZ RAPORU", false);
        }
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                // When the page is not hosted in a JalmevexPopup, the cast or Close throws, and
                // the catch closes the active tab instead.
                var CurrentPopup = (JalmevexPopup)Window.GetWindow(this);
                CurrentPopup.Close();
            }
            catch (Exception)
            {
                //Page açılırken PopUp olarak açılmıyor hata veriyor !
                Genel.AktifTabKapat();
                return;
            }
        }

        /// <summary>
        /// This holds the focused row handle saved by btn_yenile_my_Click, which getList restores
        /// after the reload, and it starts at 0.
        /// </summary>
        int index = 0;
        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        private void txt_satilan_gun_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ListeDoldur();
            }
        }

        private void txt_satin_alinan_gun_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ListeDoldur();
            }
        }

        private void btn_temizle_my_Click(object sender, EventArgs e)
        {
            // Both combos go back to their first item and every text filter is cleared, then the
            // list reloads with the emptied inputs.
            ComboKategoriler.SelectedIndex = 0;
            ComboMarkalar.SelectedIndex = 0;
            txt_barkod.Text = "";
            txt_stokadi.Text = "";
            txt_satilan_gun.Text = "";
            txt_satin_alinan_gun.Text = "";
            txt_barkod.Focus();
            ListeDoldur();
        }

        private void btn_excel_kaydet_my_Click(object sender, EventArgs e)
        {

            // The table's content is exported to the chosen .xlsx file, and cancelling the dialog
            // exports nothing.
            var sfd = new Microsoft.Win32.SaveFileDialog
            {
                DefaultExt = ".xlsx",
                Filter = "Excel documents (.xlsx)|*.xlsx"
            };
            if (sfd.ShowDialog() == true)
            {
                Genel.LoadingPanelOpen();
                table.ExportToXlsx(sfd.FileName);
                Genel.LoadingPanelClose();
            }
        }

        /// <summary>
        /// Both paging radio handlers show the pager only while the Aktif button is checked, then
        /// reload so the grid switches between one 100-row block and the full result.
        /// </summary>
        private void radioButton_Sayfalama_Pasif_Checked(object sender, RoutedEventArgs e)
        {
            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            ListeDoldur();
        }

        private void radioButton_Sayfalama_Aktif_Checked(object sender, RoutedEventArgs e)
        {
            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            ListeDoldur();
        }

    }

}
