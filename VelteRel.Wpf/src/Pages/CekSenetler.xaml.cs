/*
 * Lists records from the BllViewCekSenetler view in a DevExpress grid, filtered by the type code
 * given to the constructor (1 puts the ÇEK caption on the add button, any other value the SENET
 * caption). The Loaded handler wires hotkeys and calls ListeDoldur. ListeDoldur resets the shared
 * predicate, sizes the pager from a record count and calls getList, which queries on a worker
 * thread and then binds the grid. The add and edit buttons open the CekSenetTanimlama dialog and
 * reload afterwards, while delete removes the record and its matching cari hareket. The field
 * index carries the focused row across reloads, and the grid can be exported to xlsx or xml.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using VelteRel.Wpf.Classes;
using LinqKit;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.DataPager;
using Microsoft.Win32;
using System.Data.Entity;
using VelteRel.DAL;
using VelteRel.DAL.MyType;
using VelteRel.DAL.Enums;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.Report;
using DevExpress.XtraReports.UI;
using VelteRel.Wpf.Popup;
using System.ComponentModel;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for CekSenetler.xaml
    /// </summary>
    public partial class CekSenetler : UserControl
    {
        /// <summary>
        /// Toggles stack_btn: hidden when the page is hosted as a popup, visible otherwise. The
        /// constructor sets it after InitializeComponent, so stack_btn already exists when the
        /// setter runs.
        /// </summary>
        public bool IsPopup
        {
            get { return ispoup; }
            set
            {
                ispoup = value;
                if (ispoup)
                {
                    stack_btn.Visibility = Visibility.Collapsed;
                }
                else
                {
                    stack_btn.Visibility = Visibility.Visible;
                }
            }
        }

        bool ispoup = false;

        /// <summary>
        /// Compared with CekmiSenetmi in getList and passed on to CekSenetTanimlama. The default of
        /// 1 is always replaced by the constructor argument.
        /// </summary>
        int cekSenetTip = 1;

        /// <summary>
        /// Copied from Genel on a background task in the Loaded handler and read by label printing;
        /// it stays null until that task finishes.
        /// </summary>
        MX_Parameters Parametreler;

        VelteRel.DAL.MyType.TerminalAyar TerminalAyar;

        /// <summary>
        /// Focused row handle saved before an edit or refresh and reapplied at the end of getList,
        /// so the cursor returns to the same position after reloading; it starts at the first row.
        /// </summary>
        int index = 0;

        public CekSenetler(int _cekSenetTip, bool _ispopup)
        {
            InitializeComponent();
            cekSenetTip = _cekSenetTip;
            IsPopup = _ispopup;
            this.Loaded += StokKartlariPage_Loaded;
            if(_cekSenetTip == 1)
                btn_yeni_ekle.Content = "YENİ ÇEK EKLE";
            else
                btn_yeni_ekle.Content = "YENİ SENET EKLE";
        }
        /// <summary>
        /// Starts as an always-true filter. ListeDoldur resets it before each load, and getList
        /// ANDs the type filter onto whatever it holds at that moment.
        /// </summary>
        Expression<Func<Vw_CekSenet, bool>> predicate = PredicateBuilder.True<Vw_CekSenet>();
        /// <summary>
        /// Registers Delete, ESC, F3 and F5 as shortcuts for delete, close, close and refresh. It
        /// then hides the pager and loads the list, and finally copies the global parameters and
        /// terminal settings while the loading panel is shown.
        /// </summary>
        private async void StokKartlariPage_Loaded(object sender, RoutedEventArgs e)
        {

            HotKeyPress pressDeleteChar = new HotKeyPress();
            CommandBindings.AddRange(pressDeleteChar.HotKeyPressList());
            pressDeleteChar.Delete_Press += btn_sil_Click;
            pressDeleteChar.ESC_Press += btn_kapat_Click;
            pressDeleteChar.F3_Press += btn_kapat_Click;
            pressDeleteChar.F5_Press += btn_yenile_my_Click;


            BarkodFormatDoldur();
            DataPager.Visibility = Visibility.Collapsed;
            ListeDoldur();

            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                Parametreler = Genel.Parametreler;
                TerminalAyar = Genel.TerminalAyar;
            });
            Genel.LoadingPanelClose();
        }

        private void BarkodFormatDoldur()
        {
        }

        /// <summary>
        /// Runs the query inside Task.Factory.StartNew so the UI thread stays free. With
        /// SayfalamaDurumu false, the else branch loads the whole filtered set and sorts it by
        /// VadeTarihi in memory, and top and skip are used only by the other branch.
        /// </summary>
        async void getList(int top, int skip)
        {
            Genel.LoadingPanelOpen();
            bool SayfalamaDurumu = false;
            List<Vw_CekSenet> liste = new List<Vw_CekSenet>();
            await Task.Factory.StartNew(() =>
            {
                // Restricts rows to the page's type, for example CekmiSenetmi == 1 when the page
                // was opened with type 1.
                predicate = predicate.And(a => a.CekmiSenetmi == cekSenetTip);
                if (SayfalamaDurumu)
                {
                    liste = new BllViewCekSenetler().GetAll_AsNoTracking_Top(predicate,top,skip, a=>a.OrderBy(x=>x.VadeTarihi)).ToList();
                }
                else
                {
                    liste = new BllViewCekSenetler().GetAll_AsNoTracking(predicate).OrderBy(x=>x.VadeTarihi).ToList();
                }
            });
     
            Genel.LoadingPanelClose();
            // These lines run after the await, back on the captured UI context, so setting the
            // grid's ItemsSource and focus is done on the thread that owns the grid.
            grid.ItemsSource = liste;
            grid.RefreshData();
            // Restores the row saved in index, so after an edit at row 7, row 7 is focused again
            // once the new list is bound.
            grid.View.FocusedRowHandle = index;


        }

        /// <summary>
        /// Ignores the initial change whose old value is -1. Pages hold 100 rows, so moving to page
        /// 2 requests 100 rows skipping 200.
        /// </summary>
        private void DataPager_PageIndexChanged(object sender, DataPagerPageIndexChangedEventArgs e)
        {
            if (e.OldValue != -1)
            {
                int PageSize = 100;
                int Skip = e.NewValue * 100;

                getList(PageSize, Skip);
            }
        }
        /// <summary>
        /// With PageSize fixed at 1, ItemCount equals the number of 100-row pages. For example, 250
        /// records give 250 / 100 + 1 = 3 pages, 200 records give exactly 2, and anything under 100
        /// gives 1.
        /// </summary>
        private void ListeDoldur(bool sonsatiragitsinmi = true)
        {
            // Resets the filter so conditions added by earlier getList calls do not pile up before
            // the count and the load.
            predicate = PredicateBuilder.True<Vw_CekSenet>();

            int before = DataPager.ActualPageIndex;
            int count = new BllViewCekSenetler().Count(predicate);
            DataPager.PageSize = 1;
            if (count < 100)
            {
                DataPager.ItemCount = 1;
            }
            else
            {
                if (count % 100 == 0)
                {
                    DataPager.ItemCount = count / 100;
                }
                else
                {
                    DataPager.ItemCount = (count / 100) + 1;
                }
            }

            DataPager.NumericButtonCount = 10;

            // Loads here only when the pager had no page yet (-1) or its page index did not move
            // while ItemCount was being set.
            if (before == -1 || before == DataPager.ActualPageIndex)
            {
                // The row offset is 0 on first use; otherwise it is the previous page index times
                // 100, so page 3 skips 300 rows.
                int PageIndex = before == -1 ? 0 : before * 100;
                getList(100, PageIndex);
            }
            // getList returns at its first await, so this move runs against the rows the grid held
            // before the new list is bound.
            if (sonsatiragitsinmi)
            {
                grid.View.MoveLastRow();
            }
        }
      
        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closes the host window when this page is shown inside a JalmevexPopup. Otherwise
                // the cast throws, and the active tab is closed instead.
                JalmevexPopup window = (JalmevexPopup)Window.GetWindow(this);
                window.Close();
            }
            catch (Exception ex)
            {

                Genel.AktifTabKapat();
            }

        }

        /// <summary>
        /// Dims the page while the modal dialog is open. Passing null asks the dialog for a new
        /// record of the page's type, and the list is reloaded once the dialog closes.
        /// </summary>
        private void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            this.Opacity = 0.9d;
            CekSenetTanimlama cekSenetTanimlama = new CekSenetTanimlama(null, cekSenetTip);
            cekSenetTanimlama.ShowDialog();
            ListeDoldur();
            this.Opacity = 1d;
        }



        private void ComboKategori_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

     
        private void btn_tumu(object sender, RoutedEventArgs e)
        {
            return;
        }

        private void btn_tumunulistele_Click(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }

        /// <summary>
        /// Asks for confirmation, then deletes on a worker thread the stored record matching the
        /// selected view row by id, followed by the cari hareket linked to it. The row is then
        /// removed from the grid directly instead of reloading.
        /// </summary>
        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            Vw_CekSenet item =grid.SelectedItem as Vw_CekSenet ;
            if (item != null)
            {
                // The entity is fetched on the UI thread before the question, so its number and
                // type can be read inside the background task.
                var cekSenet = new BllCekSenetler().GetAll(a => a.id == item.id).FirstOrDefault();


                string confirmText = "Kaydı Silmek İstiyormusunuz?";

                var result = DXMessageBox.Show(confirmText, "VelteRel", MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    Genel.LoadingPanelOpen();
                    await Task.Factory.StartNew(() =>
                    {
                        // The hareket is matched by IslemCode equal to the record number and by
                        // IslemTuru 14 when CekmiSenetmi is 1 and 15 otherwise; both values are
                        // captured before the record is deleted.
                        string islemNo = cekSenet.CekSenetNo;
                        byte islemTuru = cekSenet.CekmiSenetmi == 1 ? byte.Parse("14") : byte.Parse("15");

                      
                        new BllCekSenetler().Sil(cekSenet);
                        var Hareket = new BLLCariHareketler().GetAll(a => a.IslemCode == islemNo && a.IslemTuru == islemTuru).FirstOrDefault();
                        new BLLCariHareketler().Sil(Hareket);
                    });
                    grid.SeciliRowSil();
                    Genel.LoadingPanelClose();
                }


            }

        }

        /// <summary>
        /// Saves the focused row into index so the reload in ListeDoldur refocuses it. It also
        /// loads the full stored entity by id for the edit dialog, because the grid holds view
        /// rows.
        /// </summary>
        private void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
            Vw_CekSenet item =grid.SelectedItem as Vw_CekSenet;
            if (item != null)
            {
                index = grid.View.FocusedRowHandle;
                this.Opacity = 0.9d;

                MX_001_CEKSENETLER vWCekSenet =
                    new BllCekSenetler().GetAll(a => a.id == item.id).FirstOrDefault();
                CekSenetTanimlama cekSenetTanimlama = new CekSenetTanimlama(vWCekSenet, cekSenetTip);
                cekSenetTanimlama.ShowDialog();
                ListeDoldur();
                this.Opacity = 1d;
            }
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

        private void ComboMarkalar_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }

        private void ComboKategoriler_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }
        /// <summary>
        /// Acts only when the selected row is a Vw_Stoklar. It dims the main window, opens
        /// StokHareketleriPage in a JalmevexPopup titled with the item name and restores opacity
        /// afterwards; any exception, including a failed AnaMenu cast, is swallowed.
        /// </summary>
        void HareketPopupAc()
        {
            try
            {
                Vw_Stoklar item =grid.SelectedItem as Vw_Stoklar;
                if (item != null)
                {
                    AnaMenu anaMenu = (AnaMenu)Window.GetWindow(this);
                    anaMenu.Opacity = 0.9d;


                    JalmevexPopup popup = new JalmevexPopup(new StokHareketleriPage(item.LogicalRef));
                    popup.Baslik = item.Name + " Stok Hareketi";
                    popup.ShowDialog();
                    anaMenu.Opacity = 1d;
                }
            }
            catch (Exception ex)
            {
            }

        }

        private void btn_stok_hareket_my_Click(object sender, EventArgs e)
        {
            HareketPopupAc();
        }

        /// <summary>
        /// Hands the selected row back to the host JalmevexPopup through SeciliStokKarti and closes
        /// it with DialogResult true. If the host is not a JalmevexPopup, the cast throws and
        /// nothing happens.
        /// </summary>
        private void btn_sec_my_Click(object sender, EventArgs e)
        {
            try
            {
                JalmevexPopup window = (JalmevexPopup)Window.GetWindow(this);
                window.SeciliStokKarti = (Vw_Stoklar)grid.SelectedItem;
                window.DialogResult = true;
                window.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// In popup mode a double click picks the row for the host window; otherwise it opens the
        /// movement popup.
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
        /// Prints a single-item label report using the load-time settings. An empty FisYazici shows
        /// a preview dialog instead of printing, and errors such as settings not yet loaded are
        /// shown in a message box.
        /// </summary>
        private void btn_rafetiketi_yazdır_my_Click(object sender, EventArgs e)
        {
            try
            {
                Vw_Stoklar item =grid.SelectedItem as Vw_Stoklar;
                if (item != null)
                {
                    List<Vw_Stoklar> brkmdr = new List<Vw_Stoklar>();
                    brkmdr.Add(item);
                    RafEtiketiReport etiketrapor = new RafEtiketiReport();
                    etiketrapor.PrinterName = TerminalAyar.FisYazici;
                    etiketrapor.DataSource = brkmdr;
                    etiketrapor.Parameters["FirmaAdi"].Value = Parametreler.FirmaAdi;
                    etiketrapor.CreateDocument();

                    if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                    {
                        etiketrapor.ShowPreviewDialog();
                    }
                    else
                    {
                        etiketrapor.Print();
                    }

                }
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert(ex.Message);
            }


        }

        /// <summary>
        /// Keeps the current row focused across the reload by storing it in index first.
        /// </summary>
        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        /// <summary>
        /// Enter in the search box triggers a full reload.
        /// </summary>
        private void txt_barkod_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ListeDoldur();
            }
        }

        private void txt_stokadi_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                ListeDoldur();
            }
        }

        /// <summary>
        /// Exports the table view exactly as it is displayed, so the current sorting and grouping
        /// of the view go into the xlsx file.
        /// </summary>
        private void btn_excel_kaydet_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog sf = new SaveFileDialog();
            sf.DefaultExt = ".xlsx";
            sf.Filter = "Excel documents (.xlsx)|*.xlsx";
            if (sf.ShowDialog() == true)
            {
                Genel.LoadingPanelOpen();
                table.ExportToXlsx(sf.FileName);
                Genel.LoadingPanelClose();
            }
        }

        private void Contex_BarkodEkle_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {

        }

        private void Contex_EkBarkod_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Vw_Stoklar item =grid.SelectedItem as Vw_Stoklar;
                if (item != null)
                {
                    AnaMenu anaMenu = (AnaMenu)Window.GetWindow(this);
                    anaMenu.Opacity = 0.9d;
                    JalmevexPopup popup = new JalmevexPopup(new Popup.EkBarkodTanimlaPopup(item));
                    popup.Baslik = item.Name + " Ek Barkod Tanımla";
                    popup.ShowDialog();
                    anaMenu.Opacity = 1d;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The cast works because getList always binds a List&lt;Vw_CekSenet&gt;. Each grid row is
        /// written as an XML element named ITEM.
        /// </summary>
        private void btn_xml_kaydet_my_Click(object sender, EventArgs e)
        {
            SaveFileDialog sf = new SaveFileDialog();
            sf.DefaultExt = ".xml";
            sf.Filter = "Xml documents (.xml)|*.xml";
            if (sf.ShowDialog() == true)
            {
                Genel.LoadingPanelOpen();
                var data = (List<Vw_CekSenet>)grid.ItemsSource;
                DataTable table = ToDataTable(data);
                table.TableName = "ITEM";
                table.WriteXml(sf.FileName);
                Genel.LoadingPanelClose();
            }
        }

        /// <summary>
        /// Builds one column per property found by TypeDescriptor and one row per item. Nullable
        /// types are unwrapped because DataTable columns cannot be Nullable&lt;T&gt;, so an int?
        /// property becomes an int column, and null values are stored as DBNull.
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
            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in props)
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// Opens the stock status popup for a selected Vw_Stoklar row in the same way as the
        /// movement popup, swallowing any exception.
        /// </summary>
        private void Contex_StokDurum_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            try
            {
                Vw_Stoklar item =grid.SelectedItem as Vw_Stoklar;
                if (item != null)
                {
                    AnaMenu anaMenu = (AnaMenu)Window.GetWindow(this);
                    anaMenu.Opacity = 0.9d;
                    JalmevexPopup popup = new JalmevexPopup(new Popup.StokDurumPopup(item));
                    popup.Baslik = item.Name + " Durumu";
                    popup.ShowDialog();
                    anaMenu.Opacity = 1d;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void CheckPLU_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            ListeDoldur();
        }

        /// <summary>
        /// Writes an edited PLU value back to the stored item, which is loaded by LogicalRef and
        /// updated on a worker thread; rows that are not Vw_Stoklar are ignored.
        /// </summary>
        private async void table_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            Vw_Stoklar item;
            item = grid.GetRow(e.RowHandle) as Vw_Stoklar;
            if(item != null)
            {
                Genel.LoadingPanelOpen();
               await Task.Factory.StartNew( () => { 
                  
                MX_001_ITEMS mX_001_ITEMS =  new BllStokKartlari().FirstorDefault(a=>a.LogicalRef == item.LogicalRef);
                mX_001_ITEMS.PLU = item.PLU;
                    new BllStokKartlari().Guncelle(mX_001_ITEMS);

                });
                Genel.LoadingPanelClose();
            }
        }

        /// <summary>
        /// Any change of the status check box reloads the list through ListeDoldur.
        /// </summary>
        private void CheckStatus_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            ListeDoldur();
        }
    }
}
