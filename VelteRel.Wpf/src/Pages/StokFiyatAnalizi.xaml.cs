/*
 * Shows stock items with their price analysis data in a DevExpress grid, filtered by barcode,
 * name, brand, category and status, and lets the user add, edit, delete, label-print and export
 * them. ListeDoldur rebuilds the shared predicate from the filter controls, counts matches to size
 * the pager, and hands a page request to getList, which queries on a worker task and binds the
 * grid. Filter controls, the refresh hotkey, the pager and edit dialogs all funnel into
 * ListeDoldur. Parametreler and TerminalAyar are copied in the Loaded handler, so the print
 * actions depend on that handler having finished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.DataPager;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using Microsoft.Win32;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.MyType;
using VelteRel.DAL.View;
using VelteRel.Report;
using VelteRel.Wpf.Classes;
using LinqKit;
using VelteRel.Wpf.Popup;

namespace VelteRel.Wpf.Pages
{
    public partial class StokFiyatAnalizi : UserControl
    {
        bool ispoup;
        /// <summary>
        /// In both modes stack_btn is shown and btn_yeni_ekle2 is collapsed; only the select button
        /// btn_sec differs, appearing only in popup mode.
        /// </summary>
        public bool IsPopup
        {
            get { return ispoup; }
            set
            {
                ispoup = value;

                if (ispoup == true)
                {
                    stack_btn.Visibility = System.Windows.Visibility.Visible;
                    btn_sec.Visibility = System.Windows.Visibility.Visible;
                    btn_yeni_ekle2.Visibility = System.Windows.Visibility.Collapsed;

                }
                else
                {
                    stack_btn.Visibility = System.Windows.Visibility.Visible;
                    btn_sec.Visibility = System.Windows.Visibility.Collapsed;
                    btn_yeni_ekle2.Visibility = System.Windows.Visibility.Collapsed;

                }
            }
        }

        /// <summary>
        /// Rebuilt from PredicateBuilder.True on every ListeDoldur call, so the And clauses start
        /// from an always-true filter; getList copies it before going to the worker task.
        /// </summary>
        Expression<Func<Vw_Stoklar_Fiyat_Analizi, bool>> predicate = PredicateBuilder.True<Vw_Stoklar_Fiyat_Analizi>();
        MX_Parameters Parametreler;
        TerminalAyar TerminalAyar;
        /// <summary>
        /// Grid row handle that getList focuses after each load; edit, refresh and add set it
        /// before reloading so the user's place is kept.
        /// </summary>
        int index = 0;
        /// <summary>
        /// Load counter; each getList call takes the next number and drops its result if a newer
        /// call has started meanwhile.
        /// </summary>
        int yuklemeNo = 0;
        /// <summary>
        /// Brand and category lists are filled before IsPopup is set; hotkeys, printer formats and
        /// the first list load wait for the Loaded event.
        /// </summary>
        public StokFiyatAnalizi(bool _ispopup)
        {
            InitializeComponent();
            MarkaDoldur();
            KategoriDoldur();
            IsPopup = _ispopup;
            Loaded += StokKartlariPage_Loaded;


            if (_ispopup == true)
            {
                // In popup mode the control takes the full primary screen size so the host popup
                // window opens at that size.
                Width = SystemParameters.PrimaryScreenWidth;
                Height = SystemParameters.PrimaryScreenHeight;
            }

        }

       
        /// <summary>
        /// Delete, ESC, F3 and F5 are routed through HotKeyPress to delete, close and refresh.
        /// ListeDoldur runs before Parametreler and TerminalAyar are copied on the worker task, so
        /// a print clicked during that wait sees them still unset.
        /// </summary>
        private async void StokKartlariPage_Loaded(object sender, RoutedEventArgs e)
        {
            txt_barkod.Focus();
            HotKeyPress hotKeyPress = new HotKeyPress();
            this.CommandBindings.AddRange(hotKeyPress.HotKeyPressList());
            hotKeyPress.Delete_Press += btn_sil_Click;
            hotKeyPress.ESC_Press += btn_kapat_Click;
            hotKeyPress.F3_Press += btn_kapat_Click;
            hotKeyPress.F5_Press += btn_yenile_my_Click;
            BarkodFormatDoldur();
            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
            ListeDoldur();

            Classes.Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                Parametreler = Classes.Genel.Parametreler;
                TerminalAyar = Classes.Genel.TerminalAyar;
            });
            Classes.Genel.LoadingPanelClose();

            // For these application types the barcode label controls are hidden, leaving
            // shelf-label printing as the only print option.
            if (Classes.Genel.UygulamaID == (long)UygulamaTur.IdaSira || Classes.Genel.UygulamaID == (long)UygulamaTur.IdaSiraModern || Classes.Genel.UygulamaID == (long)UygulamaTur.DiyerKasa)
            {
                btn_barkod_yazdır.Visibility = Visibility.Collapsed;
                txt_Printer_Adet.Visibility = Visibility.Collapsed;
                item_format.Visibility = Visibility.Collapsed;
            }

        }

        private void BarkodFormatDoldur()
        {
            ComboPrinterFormat.ItemsSource = new BllBarkodSablon().GetAll_AsNoTracking().ToList();

        }

        private void KategoriDoldur()
        {
            ComboKategoriler.ItemsSource =   new BllKategoriler().TumListe(true);
        }

        private void MarkaDoldur()
        {
            ComboMarkalar.ItemsSource =   new BllMarkalar().TumListe(true);

        }
        /// <summary>
        /// With paging on, the query takes top rows after skip ordered by Name; with paging off,
        /// top and skip are ignored and the whole filtered set is loaded and sorted. The loading
        /// panel closes before the staleness check, so a superseded call still closes it.
        /// </summary>
        private async void getList(int top, int skip)
        {
            Classes.Genel.LoadingPanelOpen();
            bool SayfalamaDurumu = radioButton_Sayfalama_Aktif.IsChecked.Value;
            // Captured before the await so a ListeDoldur that rebuilds predicate during the query
            // does not change this request.
            var filtre = predicate;
            int buYukleme = ++yuklemeNo;
            List<Vw_Stoklar_Fiyat_Analizi> liste = new List<Vw_Stoklar_Fiyat_Analizi>();
            await Task.Factory.StartNew(() =>
            {
                if (SayfalamaDurumu)
                {
                    liste = new Bll_Vw_Stok_Fiyat_Analizi().GetAll_AsNoTracking_Top(filtre, top, skip, a => a.OrderBy(x => x.Name)).ToList();
                }
                else
                {
                    liste = new Bll_Vw_Stok_Fiyat_Analizi().GetAll_AsNoTracking(filtre).OrderBy(x => x.Name).ToList();
                }


            });
            Classes.Genel.LoadingPanelClose();
            // Example: two quick filter changes give calls 1 and 2; if call 1 finishes after call
            // 2 started, 1 != 2 and its older rows are not bound.
            if (buYukleme != yuklemeNo)
            {
                return;
            }

            grid.ItemsSource = liste;
            grid.RefreshData();



            grid.View.FocusedRowHandle = index;

        }
        private void DataPager_PageIndexChanged(object sender, DataPagerPageIndexChangedEventArgs e)
        {


            // An OldValue of -1 is skipped, so only real page moves load here; page 2 gives skip
            // 200 and loads rows 201 to 300.
            if (e.OldValue != -1)
            {
                int pageCount = 100;
                int skip = (e.NewValue * 100);
                getList(pageCount, skip);
            }


        }
        #region ListeDoldur
        /// <summary>
        /// Order matters: the predicate must be complete before Count, the pager must be sized from
        /// that count, and only then is a page requested. The count runs synchronously on the UI
        /// thread.
        /// </summary>
        void ListeDoldur(bool sonsatiragitsinmi = true)
        {
            predicate = PredicateBuilder.True<Vw_Stoklar_Fiyat_Analizi>();


            // The barcode branch matches Barcode1 or Barcode2 by substring, or the item whose
            // LogicalRef equals the ItemsRef of an exact match in the separate barcode table.
            if (txt_barkod.Text.NullorEmtyCheck())
            {
                string barkod = txt_barkod.Text;
                predicate = predicate.And(a => a.Barcode1.Contains(barkod));
                predicate = predicate.Or(a => a.Barcode2.Contains(barkod));
                var urun_id = new BllBarcode().FirstorDefault(a => a.Barcode == barkod)?.ItemsRef;
                if (urun_id != null)
                {
                    predicate = predicate.Or(a => a.LogicalRef == urun_id);
                }


            }
            if (txt_stokadi.Text.NullorEmtyCheck())
            {
                string name = txt_stokadi.Text;
                predicate = predicate.And(a => a.Name.Contains(name));

            }
            // A brand or category with LogicalRef 0 adds no clause, so selecting that entry leaves
            // the filter open; otherwise the match is by name substring.
            MX_001_Mark marka = (MX_001_Mark)ComboMarkalar.SelectedItem;
            if (marka?.LogicalRef != 0 && marka != null)
            {
                string value = marka.MarkName;
                predicate = predicate.And(a => a.MarkaAdi.Contains(value));

            }

            MX_001_Categories kategori = (MX_001_Categories)ComboKategoriler.SelectedItem;
            if (kategori?.LogicalRef != 0 && kategori != null)
            {
                string value = kategori.CategoriName;
                predicate = predicate.And(a => a.KategoriAdi.Contains(value));

            }

            // Status is always part of the filter, so the list shows only rows whose Status equals
            // the checkbox value.
            var status = CheckStatus.IsChecked;
            predicate = predicate.And(a => a.Status == status);
            var seciliSayfa = DataPager.ActualPageIndex;
            var kayitsayisi = new Bll_Vw_Stok_Fiyat_Analizi().Count(predicate);

            // Each pager item stands for one page of 100 rows, so ItemCount is the page count: 250
            // records give 250 / 100 = 2 with remainder 50, so 3 pages; fewer than 100, including
            // zero, give 1.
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
                    DataPager.ItemCount = (kayitsayisi / 100) + 1;
                }
            }

            DataPager.NumericButtonCount = 10;
            // If the page index is unset or was not moved by the new ItemCount, the page is
            // requested here; -1 maps to skip 0, page 3 to skip 300. If the index moved, no list
            // is requested here.
            if (seciliSayfa == -1 || seciliSayfa == DataPager.ActualPageIndex)
            {
                int skip = (seciliSayfa == -1) ? 0 : (seciliSayfa * 100);

                getList(100, skip);
            }
            // getList returns at its first await, so MoveLastRow acts on the rows already in the
            // grid, before the new list is bound and index focused.
            if (sonsatiragitsinmi)
            {
                grid.View.MoveLastRow();
            }

        }
        #endregion


        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only a JalmevexPopup host can be closed this way. Otherwise the cast throws and
                // the active tab is closed instead.
                JalmevexPopup window = (JalmevexPopup)Window.GetWindow(this);
                window.Close();

            }
            catch (Exception)
            {
                Classes.Genel.AktifTabKapat();
            }

        }

        /// <summary>
        /// The page is dimmed while the modal editor is open. On success index becomes the row
        /// after the focused one and the reload skips the jump to the last row.
        /// </summary>
        private void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            this.Opacity = 0.9;
            JalmevexPopup window = new JalmevexPopup(new StokKartiTanimlamaPopup(null, true));
            window.Baslik = "Stok Karti Ekle";
            window.ShowDialog();
            if (window.DialogResult == true)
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
        /// Resets every filter to its default state before one reload; the checkbox reset to false
        /// means inactive items are listed.
        /// </summary>
        private void btn_tumunulistele_Click(object sender, RoutedEventArgs e)
        {
            ComboKategoriler.SelectedIndex = 0;
            ComboMarkalar.SelectedIndex = 0;
            txt_barkod.Text = "";
            txt_stokadi.Text = "";
            CheckStatus.IsChecked = false;
            txt_barkod.Focus();

            ListeDoldur();
        }


        /// <summary>
        /// Deletion is refused while any stock movement references the item; otherwise the stock
        /// card is deleted on a worker task and grid.SeciliRowSil is called instead of reloading
        /// the list.
        /// </summary>
        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            var urun = (Vw_Stoklar_Fiyat_Analizi)grid.SelectedItem;
            if (urun != null)
            {

                string confirmText = "Stok Kartını Silmek İstiyormusunuz?";
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show(confirmText, "VelteRel",
                         MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {

                    Classes.Genel.LoadingPanelOpen();
                    int stokhareketicount = 0;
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
                        grid.SeciliRowSil();
                    }

                    Classes.Genel.LoadingPanelClose();
                    txt_barkod.Focus();
                }
            }
            
        }
        /// <summary>
        /// The full stock card is loaded by LogicalRef and passed to the editor; on success the
        /// list reloads and, by the default argument, moves to the last row.
        /// </summary>
        private void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
            var urun = (Vw_Stoklar_Fiyat_Analizi)grid.SelectedItem;
            if (urun != null)
            {
                index = grid.View.FocusedRowHandle;
                this.Opacity = 0.9;
                var stok = new BllStokKartlari().GetAll_AsNoTracking(a => a.LogicalRef == urun.LogicalRef).FirstOrDefault();
                JalmevexPopup window = new JalmevexPopup(new StokKartiTanimlamaPopup(stok));
                window.Baslik = "Stok Karti Düzenle";
                window.ShowDialog();
                if (window.DialogResult == true)
                {

                    ListeDoldur();

                }
                this.Opacity = 1;

            }
            txt_barkod.Focus();
        }

        private void txt_barkod_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {

        }

        private void txt_stokadi_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {

        }

        private void combodeneme_PopupOpened(object sender, RoutedEventArgs e)
        {
            MessageBox.Show("sdads");
        }

        /// <summary>
        /// Brand and category lists are reloaded each time their dropdown opens, so entries added
        /// elsewhere appear without restarting the page.
        /// </summary>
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

        private void ComboKategoriler_PopupOpened(object sender, RoutedEventArgs e)
        {
            KategoriDoldur();
        }

        /// <summary>
        /// The host window is cast to AnaMenu; if it is another window type the cast throws and the
        /// empty catch leaves the action with no effect.
        /// </summary>
        private void HareketPopupAc()
        {
            try
            {
                var item = grid.SelectedItem as Vw_Stoklar_Fiyat_Analizi;
                if (item != null)
                {
                    AnaMenu ana = (AnaMenu)Window.GetWindow(this);
                    ana.Opacity = 0.9;
                    JalmevexPopup window = new JalmevexPopup(new StokHareketleriPage(item.LogicalRef));
                    window.Baslik = item.Name + " Stok Hareketi";

                    window.ShowDialog();
                    ana.Opacity = 1;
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
        /// <summary>
        /// Uses TerminalAyar.BarkodYazici, copied in the Loaded handler, and the template chosen in
        /// ComboPrinterFormat. The name goes through ReplaceTurksihEnglishCharacter, prices are
        /// formatted with ToString, and the copy count is passed as the raw text of
        /// txt_Printer_Adet.
        /// </summary>
        private void btn_barkod_yazdır_my_Click(object sender, EventArgs e)
        {
            var urun = grid.SelectedItem as Vw_Stoklar_Fiyat_Analizi;
            if (urun != null)
            {
                Classes.BarkodYazdir.UrunFormatliBarkodYazdir(TerminalAyar.BarkodYazici, (MX_BarkodSablon)ComboPrinterFormat.SelectedItem, new Classes.BarkodYazdir.BarkodTanimlari()
                {
                    Name = urun.Name.ReplaceTurksihEnglishCharacter(),
                    Code = urun.Code,
                    Barcode1 = urun.Barcode1,
                    Kdv = urun.Vat.ToString(),
                    Price1 = urun.Price1.ToString(),
                    Price2 = urun.Price2.ToString(),
                    Price3 = urun.Price3.ToString(),
                    Price4 = urun.Price4.ToString(),
                    Amount = txt_Printer_Adet.Text

                });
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
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// In popup mode a double click acts as the select button; otherwise it opens the stock
        /// movement popup for the row.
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
        /// The selected row is wrapped in a one-item list as the report data source. Index 0 of
        /// cmbRafEtiketiTuru picks RafEtiketiReportYerli, any other index picks RafEtiketiReport.
        /// Any exception is shown to the user as an alert.
        /// </summary>
        private void btn_rafetiketi_yazdır_my_Click(object sender, EventArgs e)
        {
            try
            {
                var urun = grid.SelectedItem as Vw_Stoklar_Fiyat_Analizi;
                if (urun != null)
                {
                    List<Vw_Stoklar_Fiyat_Analizi> liste = new List<Vw_Stoklar_Fiyat_Analizi>();
                    liste.Add(urun);


                    if (cmbRafEtiketiTuru.SelectedIndex == 0)
                    {
                        RafEtiketiReportYerli report = new RafEtiketiReportYerli();
                        report.PrinterName = TerminalAyar.FisYazici;
                        report.DataSource = liste;
                        report.Parameters["FirmaAdi"].Value = Parametreler.FirmaAdi;

                        report.CreateDocument();

                        // With no receipt printer configured the label opens in a preview dialog
                        // instead of printing directly.
                        if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                        {
                            report.ShowPreviewDialog();
                        }
                        else
                        {
                            report.Print();

                        }
                    }
                    else
                    {
                        RafEtiketiReport report = new RafEtiketiReport();
                        report.PrinterName = TerminalAyar.FisYazici;
                        report.DataSource = liste;
                        report.Parameters["FirmaAdi"].Value = Parametreler.FirmaAdi;

                        report.CreateDocument();

                        if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                        {
                            report.ShowPreviewDialog();
                        }
                        else
                        {
                            report.Print();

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
        /// Keeps the focused row handle so getList can focus the same position after the reload.
        /// </summary>
        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        /// <summary>
        /// Barcode and name filters apply only when Return is released, not on every edit.
        /// </summary>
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
        private void btn_excel_kaydet_Click(object sender, RoutedEventArgs e)
        {

            SaveFileDialog dlg = new SaveFileDialog();

            dlg.DefaultExt = ".xlsx";
            dlg.Filter = "Excel documents (.xlsx)|*.xlsx";

            Nullable<bool> result = dlg.ShowDialog();
            if (result == true)
            {
                Classes.Genel.LoadingPanelOpen();
                // Exports through the grid's table view, so the file follows the view's columns
                // rather than the raw list.
                table.ExportToXlsx(dlg.FileName);
                Classes.Genel.LoadingPanelClose();
            }

        }
        /// <summary>
        /// Both radio handlers do the same work: show the pager only when paging is active, then
        /// reload so getList picks the matching query form.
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

        private void Contex_BarkodEkle_ItemClick(object sender, ItemClickEventArgs e)
        {

        }

        private void Contex_EkBarkod_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
            }
            catch (Exception)
            {

            }

        }

        private void btn_xml_kaydet_my_Click(object sender, EventArgs e)
        {

            SaveFileDialog dlg = new SaveFileDialog();

            dlg.DefaultExt = ".xml";
            dlg.Filter = "Xml documents (.xml)|*.xml";

            Nullable<bool> result = dlg.ShowDialog();
            if (result == true)
            {
                Classes.Genel.LoadingPanelOpen();
                // The cast relies on getList having bound a List of Vw_Stoklar_Fiyat_Analizi, so
                // it exports the rows of the last load, that is the current page when paging is
                // on.
                var liste = (List<Vw_Stoklar_Fiyat_Analizi>)grid.ItemsSource;
                var data = ToDataTable(liste);
                // The table name becomes the element name, so each row is written as an ITEM
                // element.
                data.TableName = "ITEM";
                data.WriteXml(dlg.FileName);

                Classes.Genel.LoadingPanelClose();

            }
        }
        /// <summary>
        /// Builds one column per public property via TypeDescriptor and copies each item into a
        /// row. Nullable types are unwrapped because DataTable columns cannot be Nullable; for
        /// example a decimal? property becomes a decimal column, and a null value is stored as
        /// DBNull.Value.
        /// </summary>
        public DataTable ToDataTable<T>(IList<T> data)
        {
            PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            foreach (PropertyDescriptor prop in props)
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in props)
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }

        private void Contex_StokDurum_ItemClick(object sender, ItemClickEventArgs e)
        {

            try
            {
            }
            catch (Exception)
            {

            }

        }

        private void CheckPLU_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            ListeDoldur();

        }

        /// <summary>
        /// Only PLU is written back: the stock card is reloaded by LogicalRef, its PLU replaced
        /// with the grid row's value and saved, so edits to other cells are not persisted here.
        /// </summary>
        private async void table_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var item = grid.GetRow(e.RowHandle) as Vw_Stoklar_Fiyat_Analizi;
            if (item != null)
            {
                Classes.Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {
                    var olandata = new BllStokKartlari().FirstorDefault(a => a.LogicalRef == item.LogicalRef);
                    olandata.PLU = item.PLU;

                    new BllStokKartlari().Guncelle(olandata);
                });
                Classes.Genel.LoadingPanelClose();

            }
        }

        private void CheckStatus_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            ListeDoldur();
        }

        /// <summary>
        /// Loads the stock card for the selected row and opens the variant dialog modally; any
        /// exception is swallowed by the empty catch.
        /// </summary>
        private void Context_Varyantlar_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var item = grid.SelectedItem as Vw_Stoklar_Fiyat_Analizi;
                if (item != null)
                {
                    var stok = new BllStokKartlari().GetAll(a => a.LogicalRef == item.LogicalRef).FirstOrDefault();
                    StokKartiVaryantModal popup = new StokKartiVaryantModal(stok);
                    popup.ShowDialog();
                }
            }
            catch (Exception)
            {

            }


        }

        private void Context_Varyant_Ekle_ItemClick(object sender, ItemClickEventArgs e)
        {
        }
    }
}
