/*
 * Shows cheque or promissory-note records from the Vw_CekSenet view in a DevExpress grid, filtered
 * by a type code passed to the constructor. The user can add, edit, delete, refresh and export
 * them to Excel or XML. Loading starts in the Loaded handler and goes through ListeDoldur, which
 * resets the shared predicate and works out page numbers. It then calls getList, which adds the
 * type filter, queries on a background task and binds the result. The index field carries the
 * focused row across reloads. A second group of handlers acts only when the selected row is a
 * Vw_Stoklar stock view: movement and status popups, shelf labels and PLU edits.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors.DataPager;
using Microsoft.Win32;
using System.Windows.Input;
using System.Threading.Tasks;
using VelteRel.DAL;
using VelteRel.DAL.MyType;
using VelteRel.BLL.View;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
using LinqKit;
using VelteRel.Wpf.Popup;
using VelteRel.DAL.Enums;
using VelteRel.Report;
using DevExpress.XtraPrinting;
using VelteRel.BLL;
using VelteRel.Wpf;
using DevExpress.Xpf.Grid;

namespace VelteRel.Wpf.Pages
{
    public partial class VerilenCekSenetler : UserControl
    {
        private bool ispoup;

        /// <summary>
        /// In popup mode the stack_btn panel is hidden, and a double-click on the grid picks the
        /// row instead of opening a movement popup.
        /// </summary>
        public bool IsPopup
        {
            get { return ispoup; }
            set
            {
                ispoup = value;
                if (ispoup)
                {
                    stack_btn.Visibility = Visibility.Hidden;
                }
                else
                {
                    stack_btn.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// Parametreler and TerminalAyar stay null until the background copy in the Loaded handler
        /// finishes; shelf-label printing reads them.
        /// </summary>
        MX_Parameters Parametreler;
        TerminalAyar TerminalAyar;
        /// <summary>
        /// Type code compared with CekmiSenetmi in getList; the constructor always overwrites the
        /// default of 3.
        /// </summary>
        private int cekSenetTip = 3;
        /// <summary>
        /// ListeDoldur resets this predicate and getList adds to it, so both methods share it
        /// across calls.
        /// </summary>
        System.Linq.Expressions.Expression<Func<Vw_CekSenet, bool>> predicate = PredicateBuilder.True<Vw_CekSenet>();
        public VerilenCekSenetler(int _cekSenetTip,bool _ispopup)
        {
            InitializeComponent();

            cekSenetTip = _cekSenetTip;
            // IsPopup's setter touches stack_btn, so this assignment has to follow
            // InitializeComponent.
            IsPopup = _ispopup;
            this.Loaded += StokKartlariPage_Loaded;

            // Type 3 gets the cheque caption on the add button; any other value gets the note
            // caption.
            if (_cekSenetTip == 3)
                btn_yeni_ekle.Content = "YENİ ÇEK EKLE";
            else
                btn_yeni_ekle.Content = "YENİ SENET EKLE";

        }

        private async void StokKartlariPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Delete deletes the selected record, ESC and F3 both close the page, and F5 refreshes
            // while keeping the focused row.
            HotKeyPress hotKeyPress = new HotKeyPress();
            this.CommandBindings.AddRange(hotKeyPress.HotKeyPressList());
            hotKeyPress.Delete_Press += btn_sil_Click;
            hotKeyPress.ESC_Press += btn_kapat_Click;
            hotKeyPress.F3_Press += btn_kapat_Click;
            hotKeyPress.F5_Press += btn_yenile_my_Click;

            BarkodFormatDoldur();

            // The pager stays hidden, but ListeDoldur still sets its page count and reads its page
            // index.
            DataPager.Visibility = Visibility.Hidden;
            ListeDoldur();

            Classes.Genel.LoadingPanelOpen();
            // Copies the shared settings on a worker thread while the loading panel is shown.
            await Task.Factory.StartNew(() =>
            {
                Parametreler = Classes.Genel.Parametreler;
                TerminalAyar = Classes.Genel.TerminalAyar;
            });
            Classes.Genel.LoadingPanelClose();
        }

        private void BarkodFormatDoldur()
        {
           
        }

        private async void getList(int top, int skip)
        {
            Classes.Genel.LoadingPanelOpen();

            // This flag is fixed at false here, so the unpaged branch runs: every row matching the
            // predicate is loaded, and top and skip are not used.
            bool SayfalamaDurumu = false;
            List<Vw_CekSenet> liste = new List<Vw_CekSenet>();

            await Task.Factory.StartNew(() =>
            {

                // Runs on each call; ListeDoldur resets predicate to True first, so a call through
                // it filters on the type once. A second identical clause from a direct call does
                // not change the result.
                predicate = PredicateBuilder.And(predicate, a => a.CekmiSenetmi == cekSenetTip);

                if (SayfalamaDurumu)
                {
                    liste = new BllViewCekSenetler().GetAll_AsNoTracking_Top(predicate, top, skip, x => x.OrderBy(a => a.VadeTarihi)).ToList();
                }
                else
                {
                    liste = new BllViewCekSenetler().GetAll_AsNoTracking(predicate).OrderBy(x => x.VadeTarihi).ToList();
                }
            });

            // After the await, execution is back on the UI thread, so the grid can be updated
            // here.
            Classes.Genel.LoadingPanelClose();

            grid.ItemsSource = liste;
            grid.RefreshData();
            // Restores the row handle saved in index by edit or refresh; it is 0 when none was
            // saved.
            grid.View.FocusedRowHandle = index;

        }

        private void DataPager_PageIndexChanged(object sender, DataPagerPageIndexChangedEventArgs e)
        {
            // An OldValue of -1 means the pager has no page yet, so nothing is loaded. Otherwise
            // pages are 100 rows: page 2 gives skip 200.
            if (e.OldValue != -1)
            {
                int _take = 100;
                int _skip = e.NewValue * 100;
                getList(_take, _skip);
            }
        }
        private void ListeDoldur(bool sonsatiragitsinmi = true)
        {
            // Starts from an always-true predicate; Count below therefore counts rows of every
            // type, because the type clause is added later in getList.
            predicate = PredicateBuilder.True<Vw_CekSenet>();

            // Read before ItemCount changes, so the check below can tell whether the pager moved
            // to another page.
            int pageIndex = DataPager.ActualPageIndex;
            int ItemCount = new BllViewCekSenetler().Count(predicate);

            // With PageSize 1, ItemCount is the number of 100-row pages: 250 rows gives 2 + 1 = 3,
            // 200 gives 2, and fewer than 100 (zero included) gives 1.
            DataPager.PageSize = 1;

            if (ItemCount < 100)
            {
                DataPager.ItemCount = 1;
            }
            else
            {
                if (ItemCount % 100 == 0)
                {
                    DataPager.ItemCount = ItemCount / 100;
                }
                else
                {
                    DataPager.ItemCount = (ItemCount / 100) + 1;
                }
            }

            DataPager.NumericButtonCount = 10;

            // When the pager has no page yet or stayed on the same page, this loads directly; a
            // page change goes through DataPager_PageIndexChanged instead.
            if (pageIndex == -1 || pageIndex == DataPager.ActualPageIndex)
            {
                int _skip = pageIndex == -1 ? 0 : pageIndex * 100;
                getList(100, _skip);
            }
            // getList returns at its first await, so MoveLastRow runs on the rows already bound,
            // and getList later sets the focused row to index.
            if (sonsatiragitsinmi)
            {
                grid.View.MoveLastRow();
            }
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Outside a JalmevexPopup the cast or Close throws, and the page is closed as the
                // active tab instead.
                JalmevexPopup win = (JalmevexPopup)Window.GetWindow(this);
                win.Close();
            }
            catch (Exception)
            {
                Classes.Genel.AktifTabKapat();
            }
        }
        /// <summary>
        /// Focused row handle kept across a reload; edit and refresh set it before calling
        /// ListeDoldur.
        /// </summary>
        int index = 0;
        private void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            // The page is dimmed while the modal dialog is open and reloaded after it closes.
            this.Opacity = 0.9;
            // Passing null instead of an entity opens the definition dialog for a new record of
            // this page's type.
            CekSenetTanimlama tanimla = new CekSenetTanimlama(null, cekSenetTip);
            tanimla.ShowDialog();
            ListeDoldur();
            this.Opacity = 1;
        }

        private void ComboKategori_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        private void btn_tumu(object sender, RoutedEventArgs e)
        {
        }
        private void btn_tumunulistele_Click(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }

        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {

            // The entity is loaded by id before the confirmation prompt, so a No answer still
            // costs one query.
            Vw_CekSenet seciliStok = grid.SelectedItem as Vw_CekSenet;
            if (seciliStok != null)
            {

                var cekSenet = new BllCekSenetler().GetAll(a => a.id == seciliStok.id).FirstOrDefault();
                string confirmText = "Kaydı Silmek İstiyormusunuz?";
                MessageBoxResult result =
                DevExpress.Xpf.Core.DXMessageBox.Show(confirmText, "VelteRel", MessageBoxButton.YesNo,
                MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {
                    Classes.Genel.LoadingPanelOpen();
                    await Task.Factory.StartNew(() =>
                    {
                        // The number is captured before deletion because it is the key for finding
                        // the matching account movement.
                        string islemNo = cekSenet.CekSenetNo;
                        MX_001_CLFLINE hareketCL;
                        // The movement type follows CekmiSenetmi as CekSenetTanimlama wrote it:
                        // 13 + CekmiSenetmi (3 gives 16, 4 gives 17).
                        byte islemTuru = (byte)(13 + cekSenet.CekmiSenetmi);



                        // The record is deleted first. Its account movement is then looked up by
                        // number and movement type and deleted as well.
                        new BllCekSenetler().Sil(cekSenet);

                          hareketCL = new BLLCariHareketler().GetAll(a => a.IslemCode == islemNo && a.IslemTuru == islemTuru).FirstOrDefault();

                        new BLLCariHareketler().Sil(hareketCL);
                    });

                    // Only the selected grid row is removed here; the list is not reloaded from
                    // the database.
                    grid.SeciliRowSil();

                    Classes.Genel.LoadingPanelClose();
                }

            }

        }

        private void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
            Vw_CekSenet seciliItem = grid.SelectedItem as Vw_CekSenet;
            if (seciliItem != null)
            {
                // Saved so that the reload after the dialog closes puts focus back on the edited
                // row.
                index = grid.View.FocusedRowHandle;
                this.Opacity = 0.9;
                MX_001_CEKSENETLER entity = new BllCekSenetler().GetAll(a => a.id == seciliItem.id).FirstOrDefault();
                CekSenetTanimlama tanimla = new CekSenetTanimlama(entity, cekSenetTip);
                tanimla.ShowDialog();
                ListeDoldur();
                this.Opacity = 1;
            }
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
        private void ComboMarkalar_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }
        private void ComboKategoriler_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }
        /// <summary>
        /// Works only when the selected row is a Vw_Stoklar and the host window is an AnaMenu. Any
        /// exception is swallowed, so the action then does nothing.
        /// </summary>
        private void HareketPopupAc()
        {
            try
            {
                Vw_Stoklar selected = grid.SelectedItem as Vw_Stoklar;
                if (selected != null)
                {
                    // The parent window is dimmed while the movement popup is shown modally, and
                    // restored afterwards.
                    AnaMenu parent = (AnaMenu)Window.GetWindow(this);
                    parent.Opacity = 0.9;

                    JalmevexPopup detail = new JalmevexPopup(new StokHareketleriPage(selected.LogicalRef));
                    detail.Baslik = selected.Name + " Stok Hareketi";
                    detail.ShowDialog();
                    parent.Opacity = 1;
                }
            }
            catch (Exception)
            {

            }
        }
        private void btn_stok_hareket_my_Click(object sender, EventArgs e)
        {
            this.HareketPopupAc();

        }
        /// <summary>
        /// Inside a JalmevexPopup, hands the selected row back through SeciliStokKarti and closes
        /// with DialogResult true. Outside one, the cast throws and is ignored.
        /// </summary>
        private void btn_sec_my_Click(object sender, EventArgs e)
        {
            try
            {
                JalmevexPopup detail = (JalmevexPopup)Window.GetWindow(this);
                detail.SeciliStokKarti = (Vw_Stoklar)grid.SelectedItem;
                detail.DialogResult = true;
                detail.Close();
            }
            catch (Exception)
            {

            }
        }
        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (this.IsPopup)
            {
                this.btn_sec_my_Click(sender, e);
            }
            else
            {
                this.HareketPopupAc();
            }
        }
        /// <summary>
        /// Builds a one-item list for the shelf label report and stamps it with the company name.
        /// </summary>
        private void btn_rafetiketi_yazdır_my_Click(object sender, EventArgs e)
        {
            try
            {
                Vw_Stoklar selected = grid.SelectedItem as Vw_Stoklar;
                if (selected != null)
                {
                    List<Vw_Stoklar> stok = new List<Vw_Stoklar>();
                    stok.Add(selected);

                    RafEtiketiReport report = new RafEtiketiReport();
                    report.PrinterName = TerminalAyar.FisYazici;
                    report.DataSource = stok;
                    report.Parameters["FirmaAdi"].Value = Parametreler.FirmaAdi;

                    report.CreateDocument();


                    // With no receipt printer configured, a preview is shown; otherwise the report
                    // is sent to that printer. Errors, including unloaded settings, are shown in
                    // an alert.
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
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert(ex.Message);
            }

        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // Keeps the focused row so that getList can restore it after the refresh.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        /// <summary>
        /// Enter in this box reloads the list; the text is not added to the predicate.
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
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = ".xlsx";
            dialog.Filter = "Excel documents (.xlsx)|*.xlsx";
            if (dialog.ShowDialog() == true)
            {
                Classes.Genel.LoadingPanelOpen();
                // Exports through the grid's table view, so the file follows the columns as the
                // grid shows them.
                table.ExportToXlsx(dialog.FileName);
                Classes.Genel.LoadingPanelClose();
            }
        }
        private void Contex_BarkodEkle_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {

        }

        private void Contex_EkBarkod_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {


                Vw_Stoklar selected = grid.SelectedItem as Vw_Stoklar;
                if (selected != null)
                {
                    AnaMenu parent = (AnaMenu)Window.GetWindow(this);
                    parent.Opacity = 0.9;

                    JalmevexPopup detail = new JalmevexPopup(new VelteRel.Wpf.Popup.EkBarkodTanimlaPopup(selected));
                    detail.Baslik = selected.Name + " Ek Barkod Tanımla";
                    detail.ShowDialog();
                    parent.Opacity = 1;
                }
            }
            catch (Exception)
            {

            }
        }

        private void btn_xml_kaydet_my_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.DefaultExt = ".xml";
            dialog.Filter = "Xml documents (.xml)|*.xml";
            if (dialog.ShowDialog() == true)
            {
                Classes.Genel.LoadingPanelOpen();

                // getList always binds a List<Vw_CekSenet>, so this cast yields the rows currently
                // loaded.
                var items = grid.ItemsSource as List<Vw_CekSenet>;
                DataTable table = ToDataTable(items);

                // The table name becomes the element name for each row in the written XML.
                table.TableName = "ITEM";
                table.WriteXml(dialog.FileName);

                Classes.Genel.LoadingPanelClose();
            }
        }
        /// <summary>
        /// Turns a list into a DataTable with one column per public property of T and one row per
        /// item. An empty list gives the columns with no rows.
        /// </summary>
        public DataTable ToDataTable<T>(IList<T> data)
        {
            System.ComponentModel.PropertyDescriptorCollection props =
                System.ComponentModel.TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            foreach (System.ComponentModel.PropertyDescriptor prop in props)
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (System.ComponentModel.PropertyDescriptor prop in props)
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }

        private void Contex_StokDurum_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Vw_Stoklar selected = grid.SelectedItem as Vw_Stoklar;
                if (selected != null)
                {
                    AnaMenu parent = (AnaMenu)Window.GetWindow(this);
                    parent.Opacity = 0.9;

                    JalmevexPopup detail = new JalmevexPopup(new VelteRel.Wpf.Popup.StokDurumPopup(selected));
                    detail.Baslik = selected.Name + " Durumu";
                    detail.ShowDialog();
                    parent.Opacity = 1;
                }
            }
            catch (Exception)
            {

            }
        }
        private void CheckPLU_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            ListeDoldur();
        }
        /// <summary>
        /// Writes a PLU value edited in the grid back to the stock entity with the same LogicalRef,
        /// on a background task. This applies only to Vw_Stoklar rows.
        /// </summary>
        private async void table_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {

            Vw_Stoklar item = grid.GetRow(e.RowHandle) as Vw_Stoklar;
            if (item != null)
            {
                Classes.Genel.LoadingPanelOpen();

                await Task.Factory.StartNew(() =>
                {
                    // The entity is reloaded rather than built from the view row, so only PLU
                    // changes and its other fields are saved as they are.
                    MX_001_ITEMS _item = new BllStokKartlari().FirstorDefault(a => a.LogicalRef == item.LogicalRef);
                    _item.PLU = item.PLU;

                    new BllStokKartlari().Guncelle(_item);
                });
                Classes.Genel.LoadingPanelClose();

            }


        }

        /// <summary>
        /// Any change to the status check box reloads the whole list.
        /// </summary>
        private void CheckStatus_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            ListeDoldur();
        }
    }
}
