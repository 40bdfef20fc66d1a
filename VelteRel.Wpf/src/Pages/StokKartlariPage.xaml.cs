/*
 * Lists stock cards (Vw_Stoklar rows) in a DevExpress grid, filtered by barcode, name, brand,
 * category, PLU and status, and optionally paged 100 rows at a time. Filter controls and buttons
 * call ListeDoldur, which rebuilds the shared predicate field, counts the matches to size the
 * DataPager, and then calls getList, which loads the rows off the UI thread and focuses the row
 * held in the index field. Other handlers open add, edit, movement, extra-barcode, status and
 * variant popups, delete a card once it has no stock movements, print barcode or shelf labels, and
 * export the loaded rows to xlsx or xml. When the page is hosted as a popup, the select button or
 * a double-click hands the chosen row back to the hosting JalmevexPopup; otherwise a double-click
 * opens the movements popup.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using Microsoft.Win32;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.MyType;
using VelteRel.Report;
using VelteRel.Wpf.Classes;
using LinqKit;
using VelteRel.Wpf.Popup;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for StokKartlariPage.xaml
    /// </summary>

    public partial class StokKartlariPage : UserControl, IComponentConnector
    {
        bool ispoup = false;
        /// <summary>
        /// Only btn_sec changes with this flag; stack_btn stays visible and btn_yeni_ekle2 stays
        /// collapsed either way. The setter touches named controls, so it can only run after
        /// InitializeComponent.
        /// </summary>
        public bool IsPopup
        {
            get { return ispoup; }
            set
            {
                ispoup = value;
                if (ispoup)
                {
                    stack_btn.Visibility = Visibility.Visible;
                    btn_sec.Visibility = Visibility.Visible;
                    btn_yeni_ekle2.Visibility = Visibility.Collapsed;
                }
                else
                {
                    stack_btn.Visibility = Visibility.Visible;
                    btn_sec.Visibility = Visibility.Collapsed;
                    btn_yeni_ekle2.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Filled in the Loaded handler by a background task that reads them from Genel; the
        /// shelf-label and barcode print handlers read them.
        /// </summary>
        private MX_Parameters Parametreler;
        private TerminalAyar TerminalAyar;

        /// <summary>
        /// Shared between ListeDoldur, which rebuilds it on every call, and getList, which reuses
        /// it for every page the pager asks for.
        /// </summary>
        System.Linq.Expressions.Expression<Func<Vw_Stoklar, bool>> predicate = PredicateBuilder.True<Vw_Stoklar>();
        
        /// <summary>
        /// The brand and category combos are filled before IsPopup is set, and that setter needs
        /// the controls InitializeComponent creates. In popup mode the page is sized to the primary
        /// screen. Variant controls are shown only when Genel.UygulamaID is 4.
        /// </summary>
        public StokKartlariPage(bool _ispopup)
        {
            InitializeComponent();
            MarkaDoldur();
            KategoriDoldur();
            IsPopup = _ispopup;
            this.Loaded += StokKartlariPage_Loaded;

            if (_ispopup)
            {
                this.Width = SystemParameters.PrimaryScreenWidth;
                this.Height = SystemParameters.PrimaryScreenHeight;
            }

            if (Genel.UygulamaID == 4)
            {
                chbVaryantlar.Visibility = Visibility.Visible;

                Context_Varyantlar.IsVisible = true;
                Context_Varyant_Ekle.IsVisible = true;
            }
            else
            {
                chbVaryantlar.Visibility = Visibility.Hidden;

                Context_Varyantlar.IsVisible = false;
                Context_Varyant_Ekle .IsVisible = false;
            }
            
        }

        /// <summary>
        /// Row handle that getList focuses after each load. The add, edit, refresh and variant
        /// handlers set it before reloading so the cursor lands back near the row the user was on.
        /// </summary>
        int index = 0;
        /// <summary>
        /// Hotkeys are wired to existing handlers: Delete deletes, ESC and F3 close, and F5
        /// refreshes. The first list load runs before Parametreler and TerminalAyar are read,
        /// because it does not need them.
        /// </summary>
        private async void StokKartlariPage_Loaded(object sender, RoutedEventArgs e)
        {
            txt_barkod.Focus();
            HotKeyPress press = new HotKeyPress();
            this.CommandBindings.AddRange(press.HotKeyPressList());
            press.Delete_Press += btn_sil_Click;
            press.ESC_Press += btn_kapat_Click;
            press.F3_Press += btn_kapat_Click;
            press.F5_Press += btn_yenile_my_Click;       

            BarkodFormatDoldur();

            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;

            ListeDoldur();



            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                Parametreler = Genel.Parametreler;
                TerminalAyar = Genel.TerminalAyar;
            });
            Genel.LoadingPanelClose();

            // For UygulamaID 1, 2 and 3, the barcode-label printing button, copy count box and
            // template selector are hidden.
            if (Genel.UygulamaID == 1 || Genel.UygulamaID == 2 || Genel.UygulamaID == 3)
            {
                btn_barkod_yazdır.Visibility = Visibility.Collapsed;
                txt_Printer_Adet.Visibility = Visibility.Collapsed;
                item_format.Visibility = Visibility.Collapsed;

            }
        }

        private void BarkodFormatDoldur()
        {
            // Barcode templates offered to the barcode print handler, which passes the selected
            // one to BarkodYazdir.
            ComboPrinterFormat.ItemsSource = new BllBarkodSablon().GetAll_AsNoTracking().ToList();
        }

        private void KategoriDoldur()
        {
            // Also called each time the category combo opens, so categories added elsewhere show
            // up without reopening the page.
            ComboKategoriler.ItemsSource = new BllKategoriler().TumListe(true);
        }
        private void MarkaDoldur()
        {
            ComboMarkalar.ItemsSource = new BllMarkalar().TumListe(true);
        }

        /// <summary>
        /// top is the page size and skip is the row offset. Both are ignored when paging is off,
        /// and then the whole filtered set is loaded ordered by Name. Example: page index 2 gives
        /// top 100 and skip 200, which loads rows 201–300 by Name. Being async void, it returns to
        /// its caller at the first await, and the grid is replaced and focused only when the query
        /// finishes.
        /// </summary>
        private async void getList(int top, int skip)
        {
            Genel.LoadingPanelOpen();
            // The radio button is read here on the UI thread, because WPF controls cannot be read
            // from inside the background task.
            var SayfalamaDurumu = radioButton_Sayfalama_Aktif.IsChecked.Value;
            List<Vw_Stoklar> liste = new List<Vw_Stoklar>();
            await Task.Factory.StartNew(() =>
            {
                if (SayfalamaDurumu)
                {
                    liste = new Bll_Vw_Stoklar().GetAll_AsNoTracking_Top(predicate, top, skip, a => a.OrderBy(x => x.Name)).ToList();
                }
                else
                {
                    liste = new Bll_Vw_Stoklar().GetAll_AsNoTracking(predicate).OrderBy(x => x.Name).ToList();
                }
            });

            Genel.LoadingPanelClose();

            grid.ItemsSource = liste;
            grid.RefreshData();
            grid.View.FocusedRowHandle = index;
        }

        /// <summary>
        /// The pager works with PageSize 1 and ItemCount equal to the number of 100-row pages, so
        /// NewValue is a zero-based page index. Example: NewValue 4 gives skip 400. An OldValue of
        /// -1 is ignored because ListeDoldur loads the page itself.
        /// </summary>
        private void DataPager_PageIndexChanged(object sender, DevExpress.Xpf.Editors.DataPager.DataPagerPageIndexChangedEventArgs e)
        {

            if (e.OldValue != -1)
            {



                int top = 100;
                int skip = e.NewValue * 100;
                getList(top, skip);
            }
            else
            {

            }
        }

        /// <summary>
        /// Builds the filter from the current control values, recounts the matches, sizes the pager
        /// and loads the current page. sonsatiragitsinmi controls whether the grid then moves to
        /// its last row.
        /// </summary>
        private void ListeDoldur(bool sonsatiragitsinmi =true)
        {
            // Resetting to True makes each call start from an empty filter instead of stacking
            // conditions onto the previous search.
            predicate = PredicateBuilder.True<Vw_Stoklar>();
            if (chbVaryantlar.IsChecked == false)
            {
                // With the variants box unchecked, only rows without a ParentId (top-level
                // products) are listed.
                predicate = predicate.And(a => a.ParentId == null);
            }

            if ((txt_barkod.Text).NullorEmtyCheck())
            {
                var barkod = txt_barkod.Text;
                // Or wraps everything built so far, so the expression becomes (earlier filters AND
                // Barcode1 contains the text) OR Barcode2 contains the text. Every And added later
                // applies to that whole expression.
                predicate = predicate.And(a => a.Barcode1.Contains(barkod));
                predicate = predicate.Or(a => a.Barcode2.Contains(barkod));

                // Exact match in the extra-barcode table. When it hits, the owning card is added
                // as a further Or alternative by LogicalRef.
                var urun_id = new BllBarcode().FirstorDefault(a => a.Barcode == barkod)?.ItemsRef;

                if (urun_id.HasValue)
                {
                    predicate = predicate.Or(a => a.LogicalRef == urun_id);
                }

            }

            if ((txt_stokadi.Text).NullorEmtyCheck())
            {
                var name = txt_stokadi.Text;
                predicate = predicate.And(a => a.Name.Contains(name));
            }

            // A selected brand with LogicalRef 0 adds no filter, and btn_tumunulistele selects
            // index 0 to clear it. The match is by name Contains, so the brand "Ak" also matches
            // "Akmar".
            var marka = (MX_001_Mark)ComboMarkalar.SelectedItem;
            if (marka?.LogicalRef != 0 && marka != null)
            {
                var adi = marka.MarkName;
                predicate = predicate.And(a => a.MarkaAdi.Contains(adi));
            }

            var kategori = (MX_001_Categories)ComboKategoriler.SelectedItem;
            if (kategori?.LogicalRef != 0 && kategori != null)
            {
                var adi = kategori.CategoriName;
                predicate = predicate.And(a => a.KategoriAdi.Contains(adi));
            }

            // CheckPLU is three-state: true keeps PLU cards, false keeps non-PLU cards, and null
            // adds no PLU condition.
            if (CheckPLU.IsChecked == true)
            {
                predicate = predicate.And(a => a.PLU == true);
            }

            else if (CheckPLU.IsChecked == false)
            {
                predicate = predicate.And(a => a.PLU == false);
            }

            // Status is always filtered. A null check state compares Status with null.
            bool? status = CheckStatus.IsChecked;
            predicate = predicate.And(a => a.Status == status);

            // A local that shadows the index field. It holds the pager's page index before the
            // page count changes.
            var index = DataPager.ActualPageIndex;

            // The count runs synchronously on the UI thread, before any rows are loaded.
            var liste_count = new Bll_Vw_Stoklar().Count(predicate);
            DataPager.PageSize = 1;

            // Page count is the count rounded up to whole pages, with at least one page. Examples:
            // 0 or 99 matches give 1 page, 200 gives 2, and 250 gives 3.
            if (liste_count < 100)
            {
                DataPager.ItemCount = 1;
            }
            else
            {
                if (liste_count % 100 == 0)
                {
                    DataPager.ItemCount = liste_count / 100;
                }
                else
                {
                    DataPager.ItemCount = (liste_count / 100) + 1;
                }
            }

            DataPager.NumericButtonCount = 10;
            // The page is loaded here only when the pager had no page (-1) or still shows the same
            // page after ItemCount changed; otherwise loading is left to
            // DataPager_PageIndexChanged. Example: index 2 loads with skip 200, and -1 loads with
            // skip 0.
            if (index == -1 || index == DataPager.ActualPageIndex)
            {
                var aaa = index == -1 ? 0 : index * 100;
                getList(100, aaa);
            }

            if (sonsatiragitsinmi)
            {
                grid.View.MoveLastRow();
            }
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Outside a JalmevexPopup the cast throws, and the page closes its tab instead.
                JalmevexPopup parentwindow = (JalmevexPopup)Window.GetWindow(this);
                parentwindow.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }
        /// <summary>
        /// The page is dimmed while the modal popup is open. On success, index is set to the row
        /// after the focused one and the list is reloaded without jumping to the last row.
        /// </summary>
        private void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            this.Opacity = 0.9;
            JalmevexPopup popup = new JalmevexPopup(new StokKartiTanimlamaPopup(null, true));
            popup.Baslik = "Stok Karti Ekle";
            popup.ShowDialog();
            if (popup.DialogResult == true)
            {
                index = grid.View.FocusedRowHandle + 1;
                ListeDoldur(false);

            }
            this.Opacity = 1;
            txt_barkod.Focus();
        }

        private void ComboKategori_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void btn_tumu(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Clears the combos and text boxes, sets CheckPLU to null (no PLU filter) and CheckStatus
        /// to false, so the reload still keeps only cards whose Status is false.
        /// </summary>
        private void btn_tumunulistele_Click(object sender, RoutedEventArgs e)
        {
            ComboKategoriler.SelectedIndex = 0;
            ComboMarkalar.SelectedIndex = 0;
            txt_barkod.Text = "";
            txt_stokadi.Text = "";
            CheckStatus.IsChecked = false;
            CheckPLU.IsChecked = null;
            txt_barkod.Focus();
            ListeDoldur(true);

        }

        /// <summary>
        /// Also reached through the Delete hotkey. A card with any stock movement is refused.
        /// Otherwise it is deleted by LogicalRef and the selected row is removed from the grid
        /// without a reload.
        /// </summary>
        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            var urun = (Vw_Stoklar)grid.SelectedItem;

            if (urun != null)
            {
                string confirmText = "Stok Kartını Silmek İstiyormusunuz?";
                MessageBoxResult result = DXMessageBox.Show(confirmText, "ZenleRel", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    Genel.LoadingPanelOpen();
                    var stokhareketicount = 0;

                    // The movement count is taken off the UI thread, through StokHareketView
                    // filtered by the card's LogicalRef.
                    await Task.Factory.StartNew(() =>
                    {
                        stokhareketicount = new StokHareketView().TumListe(a => a.ItemsRef == urun.LogicalRef).Count();
                    });

                    if (stokhareketicount != 0)
                    {
                        JalmevexMessageBox.Alert("Önce Stok Hareketlerini Silmelisiniz.!");
                    }
                    else
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            new BllStokKartlari().Sil(a => a.LogicalRef == urun.LogicalRef);
                        });

                        Extensions.SeciliRowSil(grid);
                    }
                    // Closed after either branch, so the refusal alert and the delete both end
                    // with the panel hidden.
                    Genel.LoadingPanelClose();


                    txt_barkod.Focus();
                }
            }
        }

        /// <summary>
        /// The editable entity is fetched from BllStokKartlari by LogicalRef, because the grid
        /// holds view rows. The focused row is kept in index so the reload returns to it.
        /// </summary>
        private void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
            var urun = (Vw_Stoklar)grid.SelectedItem;
            if (urun != null)
            {
                index = grid.View.FocusedRowHandle;

                this.Opacity = 0.9;
                var item = new BllStokKartlari().GetAll_AsNoTracking(s => s.LogicalRef == urun.LogicalRef).FirstOrDefault();
                JalmevexPopup aa = new JalmevexPopup(new StokKartiTanimlamaPopup(item, false));
                aa.Baslik = "Stok Karti Düzenle";
                aa.ShowDialog();

                if (aa.DialogResult == true)
                {
                    ListeDoldur(true);
                }

                this.Opacity = 1;
            }
            txt_barkod.Focus();
        }

        private void txt_barkod_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {

        }

        private void txt_stokadi_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {

        }

        private void combodeneme_PopupOpened(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("sdads");
        }

        /// <summary>
        /// Refilled on every open, so brands added elsewhere appear.
        /// </summary>
        private void ComboMarkalar_PopupOpened(object sender, RoutedEventArgs e)
        {
            MarkaDoldur();
        }

        /// <summary>
        /// Any brand or category change reruns the whole search.
        /// </summary>
        private void ComboMarkalar_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ListeDoldur(true);

        }

        private void ComboKategoriler_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ListeDoldur(true);

        }

        private void ComboKategoriler_PopupOpened(object sender, RoutedEventArgs e)
        {
            KategoriDoldur();
        }

        /// <summary>
        /// Opens the movements window modelessly with Show, so the owner's opacity is restored
        /// right away. If the page is not inside an AnaMenu window, the cast throws, the exception
        /// is swallowed, and nothing opens.
        /// </summary>
        private void HareketPopupAc()
        {
            try
            {
                Vw_Stoklar itemdxGrid = grid.SelectedItem as Vw_Stoklar;
                if (itemdxGrid != null)
                {
                    AnaMenu parentwindow = (AnaMenu)Window.GetWindow(this);
                    parentwindow.Opacity = 0.9;
                    JalmevexPopup newwindow = new JalmevexPopup(new StokHareketleriPage((int)itemdxGrid.LogicalRef));
                    newwindow.Baslik = itemdxGrid.Name + " Stok Hareketi";
                    newwindow.Show();
                    parentwindow.Opacity = 1;
                    txt_barkod.Focus();


                }
            }
            catch (Exception)
            {
            }
        }


        private void btn_stok_hareket_my_Click(object sender, EventArgs e)
        {
            HareketPopupAc();
        }
        //BarkodYazdir
        private void btn_barkod_yazdır_my_Click(object sender, EventArgs e)
        {

            // Builds one label from the selected row and prints it with the terminal's barcode
            // printer and the chosen template. Null text fields become empty strings, the
            // price-change date is written as dd/MM/yyyy, Turkish characters in the name are
            // replaced, and the copy count is passed as the raw text.
            var itemdxGrid = grid.SelectedItem as Vw_Stoklar;
            if (itemdxGrid != null)
            {
                var printer_type = TerminalAyar.BarkodYazici;
                var barkodsablon = (MX_BarkodSablon)ComboPrinterFormat.SelectedItem;

                var barkod_string = new BarkodYazdir.BarkodTanimlari()
                {
                    Name = TurkceKarakter.ReplaceTurksihEnglishCharacter(itemdxGrid.Name),
                    Code = itemdxGrid.Code,
                    Barcode1 = itemdxGrid.Barcode1,
                    Kdv = itemdxGrid.Vat.ToString(),
                    Price1 = itemdxGrid.Price1.ToString(),
                    Price2 = itemdxGrid.Price2.ToString(),
                    Price3 = itemdxGrid.Price3.ToString(),
                    Price4 = itemdxGrid.Price4.ToString(),
                    AltBirim1 = itemdxGrid.altBirim1 == null ? "" : itemdxGrid.altBirim1,
                    AltBirim2 = itemdxGrid.altBirim2 == null ? "" : itemdxGrid.altBirim2,
                    AltBirim3 = itemdxGrid.altBirim3 == null ? "" : itemdxGrid.altBirim3,
                    Mensei = itemdxGrid.Mensei == null ? "" : itemdxGrid.Mensei, 
                    AnaBirimFiyat = itemdxGrid.AnaBirimFiyat == null ? "" : itemdxGrid.AnaBirimFiyat.ToString(),
                    FiyatSonDegisimTarihi = itemdxGrid.FiyatDegisimTarihi == null ? "" : string.Format("{0:dd/MM/yyyy}", (DateTime)itemdxGrid.FiyatDegisimTarihi),
                    Amount = txt_Printer_Adet.Text
                };
                BarkodYazdir.UrunFormatliBarkodYazdir(printer_type, barkodsablon, barkod_string);



            }
            else
            {
                JalmevexMessageBox.Alert("Lütfen Önce Ürün Seçiniz");

            }

        }

        private void btn_sec_my_Click(object sender, EventArgs e)
        {
            try
            {
                // Hands the selected row to the hosting popup and closes it with DialogResult
                // true. Outside a JalmevexPopup the cast throws and nothing happens.
                JalmevexPopup parentwindow = (JalmevexPopup)Window.GetWindow(this);
                parentwindow.SeciliStokKarti = (Vw_Stoklar)grid.SelectedItem;
                parentwindow.DialogResult = true;
                parentwindow.Close();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The same gesture picks the row in popup mode and opens the movements popup otherwise.
        /// </summary>
        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (IsPopup)
            {
                btn_sec_my_Click(sender, e);
            }
            else
            {
                HareketPopupAc();
            }
        }

        /// <summary>
        /// Prints a shelf label for the selected row only. Report type 0 uses RafEtiketiReportYerli
        /// and any other uses RafEtiketiReport; both get the same printer, data and FirmaAdi
        /// parameter. With no receipt printer configured, a preview dialog is shown instead of
        /// printing, and any error is shown as an alert.
        /// </summary>
        private void btn_rafetiketi_yazdır_my_Click(object sender, EventArgs e)
        {
            try
            {
                Vw_Stoklar item = grid.SelectedItem as Vw_Stoklar;
                if (item != null)
                {
                    List<Vw_Stoklar> list = new List<Vw_Stoklar>();

                    list.Add(item);
                    
                    if (cmbRafEtiketiTuru.SelectedIndex == 0)
                    {
                        RafEtiketiReportYerli rafetiketi = new RafEtiketiReportYerli();
                        rafetiketi.PrinterName = TerminalAyar.FisYazici;
                        rafetiketi.DataSource = list;
                        rafetiketi.Parameters["FirmaAdi"].Value = Parametreler.FirmaAdi;
                        rafetiketi.CreateDocument();

                        if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                        {
                            rafetiketi.ShowPreviewDialog();

                        }
                        else
                        {
                            rafetiketi.Print();

                        }
                    }

                    else
                    {
                        RafEtiketiReport rafetiketi = new RafEtiketiReport();
                        rafetiketi.PrinterName = TerminalAyar.FisYazici;
                        rafetiketi.DataSource = list;
                        rafetiketi.Parameters["FirmaAdi"].Value = Parametreler.FirmaAdi;
                        rafetiketi.CreateDocument();

                        if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                        {
                            rafetiketi.ShowPreviewDialog();

                        }
                        else
                        {
                            rafetiketi.Print();

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert(ex.Message);
            }
        }

        /// <summary>
        /// Keeps the focused row in index so the reload returns to it. Also bound to F5.
        /// </summary>
        private void btn_yenile_my_Click(object sender, EventArgs e)
        {

            index = grid.View.FocusedRowHandle;
            ListeDoldur(true);
        }

        /// <summary>
        /// Enter in either search box runs the search; other keys do nothing.
        /// </summary>
        private void txt_barkod_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ListeDoldur(true);
            }

        }

        private void txt_stokadi_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ListeDoldur(true);
            }
        }

        /// <summary>
        /// Exports through the grid's table view, so the file follows the view's columns and holds
        /// the rows currently loaded.
        /// </summary>
        private void btn_excel_kaydet_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.DefaultExt = ".xlsx";
            saveFileDialog1.Filter = "Excel documents (.xlsx)|*.xlsx";

            if (saveFileDialog1.ShowDialog() == true)
            {
                Genel.LoadingPanelOpen();
                table.ExportToXlsx(saveFileDialog1.FileName);
                Genel.LoadingPanelClose();
            }
        }

        /// <summary>
        /// Both radio handlers do the same work, because Checked fires for whichever button becomes
        /// selected. Switching the mode reloads the list.
        /// </summary>
        private void radioButton_Sayfalama_Pasif_Checked(object sender, RoutedEventArgs e)
        {
            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;

            ListeDoldur();
        }

        private void radioButton_Sayfalama_Aktif_Checked(object sender, RoutedEventArgs e)
        {
            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;

            ListeDoldur();
        }

        private void Contex_BarkodEkle_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {

        }

        private void Contex_EkBarkod_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Vw_Stoklar itemdxGrid = grid.SelectedItem as Vw_Stoklar;
                if (itemdxGrid != null)
                {
                    AnaMenu parentwindow = (AnaMenu)Window.GetWindow(this);
                    parentwindow.Opacity = 0.9;
                    JalmevexPopup newwindow = new JalmevexPopup(new EkBarkodTanimlaPopup(itemdxGrid));
                    newwindow.Baslik = itemdxGrid.Name + " Ek Barkod Tanımla";
                    newwindow.Show();
                    parentwindow.Opacity = 1;
                    txt_barkod.Focus();


                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The cast works because getList always assigns a List&lt;Vw_Stoklar&gt;. With paging on,
        /// only the current page is written. TableName ITEM becomes the element name of each row in
        /// the XML.
        /// </summary>
        private void btn_xml_kaydet_my_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.DefaultExt = ".xml";
            saveFileDialog1.Filter = "Xml documents (.xml)|*.xml";

            if (saveFileDialog1.ShowDialog() == true)
            {
                Genel.LoadingPanelOpen();
                List<Vw_Stoklar> vb = (List<Vw_Stoklar>)grid.ItemsSource;
                var dataTable = ToDataTable(vb);
                dataTable.TableName = "ITEM";

                dataTable.WriteXml(saveFileDialog1.FileName);
                Genel.LoadingPanelClose();
            }
        }
        /// <summary>
        /// Builds one column per property found through TypeDescriptor, unwrapping Nullable types
        /// because DataTable columns cannot use them. Null values are stored as DBNull. The values
        /// array is reused, because Rows.Add copies its contents into the new row.
        /// </summary>
        public DataTable ToDataTable<T>(IList<T> data)
        {
            PropertyDescriptorCollection props =
                TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            for (int i = 0; i < props.Count; i++)
            {
                PropertyDescriptor prop = props[i];
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }
            object[] values = new object[props.Count];
            foreach (T item in data)
            {
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = props[i].GetValue(item) ?? DBNull.Value;
                }
                table.Rows.Add(values);
            }
            return table;
        }

        /// <summary>
        /// Same pattern as the movements popup: modeless, needs an AnaMenu host, and swallows
        /// errors.
        /// </summary>
        private void Contex_StokDurum_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Vw_Stoklar itemdxGrid = grid.SelectedItem as Vw_Stoklar;
                if (itemdxGrid != null)
                {
                    AnaMenu parentwindow = (AnaMenu)Window.GetWindow(this);
                    parentwindow.Opacity = 0.9;
                    JalmevexPopup newwindow = new JalmevexPopup(new StokDurumPopup(itemdxGrid));
                    newwindow.Baslik = itemdxGrid.Name + " Durumu";
                    newwindow.Show();
                    parentwindow.Opacity = 1;
                    txt_barkod.Focus();


                }
            }
            catch (Exception)
            {
            }
        }

        private void CheckPLU_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            ListeDoldur(true);
        }

        /// <summary>
        /// Writes only PLU back to the stored card, whichever cell changed, by loading the card by
        /// LogicalRef and saving it on a background task.
        /// </summary>
        private async void table_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var item = grid.GetRow(e.RowHandle) as Vw_Stoklar;
  
            if (item != null)
            {
                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {
                    var stok = new BllStokKartlari().FirstorDefault(a => a.LogicalRef == item.LogicalRef);
                    stok.PLU = item.PLU;
                    new BllStokKartlari().Guncelle(stok);
                });
                Genel.LoadingPanelClose();
            }
        }

        private void CheckStatus_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            ListeDoldur(true);
        }

        /// <summary>
        /// Loads the tracked entity with GetAll rather than the AsNoTracking form and opens the
        /// variant window modelessly. Errors are swallowed.
        /// </summary>
        private void Context_Varyantlar_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Vw_Stoklar item = grid.SelectedItem as Vw_Stoklar;

                if (item != null)
                {
                    var itemx = new BllStokKartlari().GetAll(s => s.LogicalRef == item.LogicalRef).FirstOrDefault();

                    StokKartiVaryantModal window = new StokKartiVaryantModal(itemx);

                    window.Show();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Variants can be added only under a top-level card (ParentId null). The selected row is
        /// passed as the third argument so the new card is created under it.
        /// </summary>
        private void Context_Varyant_Ekle_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            var urun = (Vw_Stoklar)grid.SelectedItem;
            if (urun != null)
            {
                if (urun.ParentId == null)
                {
                    index = grid.View.FocusedRowHandle;

                    this.Opacity = 0.9;
                    JalmevexPopup popup = new JalmevexPopup(new StokKartiTanimlamaPopup(null, false, urun));
                    popup.Baslik = "Varyant ekle";
                    popup.ShowDialog();
                    if (popup.DialogResult == true)
                    {
                        ListeDoldur(true);
                    }
                    this.Opacity = 1;
                }
                else
                {
                    MessageBox.Show("Varyant tanımlamak için ana ürün seçimi yapınız.");
                }
            }
            txt_barkod.Focus();
        }
    }
}
