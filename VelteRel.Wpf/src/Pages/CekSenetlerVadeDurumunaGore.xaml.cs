/*
 * Lists Vw_CekSenet rows ordered by VadeTarihi, filtered by the constructor's vadeDurumu: 1 keeps
 * rows due from now through seven days ahead, 2 keeps rows whose due date has passed, and any
 * other value adds no date condition. On load, hotkeys are wired and ListeDoldur runs. ListeDoldur
 * resets the shared predicate, sizes the DataPager in pages of 100 rows and calls getList. getList
 * adds the date condition and queries on a background task, fetching one page when paging is on or
 * every row when it is off, then fills the grid. Deleting a row also removes its customer account
 * entry, and the grid can be exported to xlsx or xml.
 */
#region

using DevExpress.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.MyType;
using VelteRel.Report;
using VelteRel.Wpf.Classes;
using LinqKit;
using VelteRel.Wpf.Popup;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.DataPager;
using Microsoft.Win32;
using DAL = VelteRel.DAL;
using Task = System.Threading.Tasks.Task;

#endregion

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// CekSenetlerVadeDurumunaGore.xaml etkileşim mantığı
    /// </summary>
    public partial class CekSenetlerVadeDurumunaGore : UserControl
    {
        private bool ispoup;

        private MX_Parameters Parametreler;

        private TerminalAyar TerminalAyar;

        /// <summary>
        /// Setting this also shows or hides stack_btn. grid_MouseDoubleClick reads it to choose
        /// between handing the row back to the host popup and opening the movement popup.
        /// </summary>
        public bool IsPopup
        {
            get
            {
                return ispoup;
            }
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

        /// <summary>
        /// Row handle that getList focuses after each load. btn_yenile_my_Click stores the current
        /// one here so a refresh lands on the same row.
        /// </summary>
        private int index = 0;
        /// <summary>
        /// Overwritten by the constructor; only 1 and 2 add a date condition in getList.
        /// </summary>
        private int vadeDurumu = 1;
        /// <summary>
        /// Shared by ListeDoldur, which resets it to match-all, and getList, which ANDs the date
        /// condition onto it. A pager page change calls getList without a reset, so the same
        /// condition is ANDed again.
        /// </summary>
        Expression<Func<Vw_CekSenet, bool>> predicate = PredicateBuilder.True<Vw_CekSenet>();
        public CekSenetlerVadeDurumunaGore(int _vadeDurumu, bool _ispopup)
        {
            InitializeComponent();
            this.vadeDurumu = _vadeDurumu;

            IsPopup = _ispopup;
            Loaded += StokKartlariPage_Loaded;
        }

        private async void StokKartlariPage_Loaded(object sender, RoutedEventArgs e)
        {
            var presses = new HotKeyPress();
            // Delete deletes the selected record, ESC and F3 both close the page, and F5 refreshes
            // it.
            CommandBindings.AddRange(presses.HotKeyPressList());
            presses.Delete_Press += btn_sil_Click;
            presses.ESC_Press += btn_kapat_Click;
            presses.F3_Press += btn_kapat_Click;
            presses.F5_Press += btn_yenile_my_Click;
            BarkodFormatDoldur();
            // Pager visibility follows the paging radio button before the first load, so the
            // pager's state matches the query mode ListeDoldur uses.
            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
            ListeDoldur(true);
            Genel.LoadingPanelOpen();
            // Parametreler and TerminalAyar are copied on a background task behind the loading
            // panel. Within this page they are read only when printing the shelf label.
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


        private async void getList(int top, int skip)
        {
            Genel.LoadingPanelOpen();

            // The radio button is read here, on the UI thread, because WPF controls may not be
            // touched from inside the Task below.
            var SayfalamaDurumu = radioButton_Sayfalama_Aktif.IsChecked.Value;

            List<Vw_CekSenet> liste = new List<Vw_CekSenet>();
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // Computed once per load. A row due exactly seven days from now still passes the
                // first filter because the bound is inclusive.
                DateTime gelecekHafta = DateTime.Now.AddDays(7);

                if (this.vadeDurumu == 1)
                    predicate = predicate.And(a => a.VadeTarihi <= gelecekHafta && a.VadeTarihi >= DateTime.Now);
                else if (this.vadeDurumu == 2)
                    predicate = predicate.And(a => a.VadeTarihi <= DateTime.Now);


                // Paged mode lets the data layer apply top, skip and the VadeTarihi order. Unpaged
                // mode fetches every match and orders the rows in memory.
                if (SayfalamaDurumu)
                {
                    liste = new BllViewCekSenetler().GetAll_AsNoTracking_Top(predicate, top, skip, x => x.OrderBy(a => a.VadeTarihi)).ToList();
                }
                else
                {
                    liste = new BllViewCekSenetler().GetAll_AsNoTracking(predicate).OrderBy(x => x.VadeTarihi).ToList();
                }



            });
            Genel.LoadingPanelClose();
            // After the await, execution is back on the UI thread, so the grid can be assigned
            // here. liste is always a List<Vw_CekSenet>, which the xml export relies on.
            grid.ItemsSource = liste;

            grid.RefreshData();
            grid.View.FocusedRowHandle = index;

        }




        private void DataPager_PageIndexChanged(object sender, DataPagerPageIndexChangedEventArgs e)
        {
            // OldValue -1 marks the pager's initial index assignment, so that event is skipped and
            // only real page changes reload. ListeDoldur already loads the first page.
            if (e.OldValue != -1)
            {
                int take = 100;
                // Page indexes are zero-based, so NewValue 3 gives skip 300 and loads rows 300 to
                // 399.
                int skip = e.NewValue * 100;
                getList(take, skip);
            }
        }

        private void ListeDoldur(bool sonsatiragitsinmi = true)
        {
            predicate = PredicateBuilder.True<Vw_CekSenet>();

            int skip = DataPager.ActualPageIndex;
            // The count uses the freshly reset predicate, so it covers every row, without the date
            // condition getList adds later.
            var count = new BllViewCekSenetler().Count(predicate);
            // With PageSize 1, each pager item stands for one 100-row page, and ItemCount is the
            // page count. A count of 250 gives 3 pages, 300 gives exactly 3, and anything under
            // 100, including 0, gives 1.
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
                    DataPager.ItemCount = count / 100 + 1;
                }
            }
            DataPager.NumericButtonCount = 10;
            if (skip == -1 || skip == DataPager.ActualPageIndex)
            {
                // An index of -1 means no page is selected yet and maps to offset 0. Page 2 maps
                // to offset 200.
                int _skip = skip == -1 ? 0 : skip * 100;
                getList(100, _skip);
            }
            if (sonsatiragitsinmi)
            {
                // getList is not awaited and returns at its first await. This move therefore acts
                // on the rows already in the grid, and getList later sets the focused row to
                // index.
                grid.View.MoveLastRow();
            }
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the page is not hosted in a JalmevexPopup the cast throws, and the active
                // tab is closed instead.
                JalmevexPopup page = (JalmevexPopup)Window.GetWindow(this);
                page.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }

        private void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {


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
            Vw_CekSenet cekSenetModel = (Vw_CekSenet)grid.SelectedItem;
            if (cekSenetModel != null)
            {
                // The stored record is looked up by the view row's id before the confirmation,
                // because Sil works on that record and its number and type are needed below.
                var cekSenet = new BllCekSenetler().GetAll(a => a.id == cekSenetModel.id).FirstOrDefault();
                var confirmText = "Kaydı Silmek İstiyormusunuz?";
                MessageBoxResult result = DevExpress.Xpf.Core.DXMessageBox.Show(confirmText, "VelteRel", MessageBoxButton.YesNo, MessageBoxImage.Question);
                if (result == MessageBoxResult.Yes)
                {

                    Genel.LoadingPanelOpen();
                    await Task.Factory.StartNew(() =>
                    {
                        // The number and transaction type are read before Sil, because the
                        // customer account entry is matched on them. The type is 13 + CekmiSenetmi,
                        // as CekSenetTanimlama wrote it (1 gives 14, 4 gives 17).
                        var islemNo = cekSenet.CekSenetNo;
                        MX_001_CLFLINE clFline;
                        var islemTuru = (byte)(13 + cekSenet.CekmiSenetmi);
                        new BllCekSenetler().Sil(cekSenet);
                        clFline = new BLLCariHareketler().GetAll(a => a.IslemCode == islemNo && a.IslemTuru == islemTuru).FirstOrDefault();
                        new BLLCariHareketler().Sil(clFline);
                    });

                    // Only the selected row is removed from the grid; the list is not reloaded, so
                    // the pager count is left as it was.
                    grid.SeciliRowSil();
                    Genel.LoadingPanelClose();
                }
            }
        }

        private void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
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

        private void HareketPopupAc()
        {
            try
            {
                Vw_Stoklar model = grid.SelectedItem as Vw_Stoklar;
                if (model != null)
                {
                    // The main window is dimmed to 0.9 while the modal popup is open and restored
                    // to 1 once ShowDialog returns. Any exception, including a failed cast of the
                    // host window, is swallowed.
                    AnaMenu anamenu = (AnaMenu)Window.GetWindow(this);
                    anamenu.Opacity = 0.9;
                    JalmevexPopup popup = new JalmevexPopup(new StokHareketleriPage(model.LogicalRef, null, null, null, null));
                    popup.Baslik = model.Name + " Stok Hareketi";
                    popup.ShowDialog();
                    anamenu.Opacity = 1;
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

        private void btn_sec_my_Click(object sender, EventArgs e)
        {
            try
            {
                // The selection is passed back through SeciliStokKarti. Setting DialogResult to
                // true lets the caller of ShowDialog see a confirmed choice, and any exception
                // leaves the popup open.
                JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
                popup.SeciliStokKarti = (Vw_Stoklar)grid.SelectedItem;
                popup.DialogResult = true;
                popup.Close();
            }
            catch (Exception)
            {
            }
        }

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

        private void btn_rafetiketi_yazdır_my_Click(object sender, EventArgs e)
        {
            try
            {
                Vw_Stoklar secili = grid.SelectedItem as Vw_Stoklar;
                if (secili != null)
                {
                    List<Vw_Stoklar> liste = new List<Vw_Stoklar>();
                    liste.Add(secili);
                    RafEtiketiReport xr = new RafEtiketiReport();
                    // The report is bound to a one-item list. Printing goes to FisYazici when it
                    // is set, and a preview opens when it is empty or null. Errors are shown in an
                    // alert.
                    xr.PrinterName = TerminalAyar.FisYazici;
                    xr.DataSource = liste;
                    xr.Parameters["FirmaAdi"].Value = Parametreler.FirmaAdi;
                    xr.CreateDocument();

                    if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                    {
                        xr.ShowPreviewDialog();
                    }
                    else
                    {
                        xr.Print();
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
            // The focused handle is saved before reloading, so getList can restore the same row
            // position.
            index = grid.View.FocusedRowHandle;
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

        private void btn_excel_kaydet_Click(object sender, RoutedEventArgs e)
        {
            // Configure save file dialog box 
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = ".xlsx";
            dlg.Filter = "Excel documents (.xlsx)|*.xlsx";

            // Show save file dialog box 
            bool? result = dlg.ShowDialog();

            // Process save file dialog box results 
            if (result == true)
            {
                // Save document 
                Genel.LoadingPanelOpen();
                // The xlsx export is written from the table view, so it follows the view's current
                // columns and rows.
                table.ExportToXlsx(dlg.FileName);
                Genel.LoadingPanelClose();
            }
        }

        private void radioButton_Sayfalama_Pasif_Checked(object sender, RoutedEventArgs e)
        {
            // Both paging radio buttons run the same steps: they set pager visibility from the
            // Aktif button's state and reload, so ListeDoldur picks up the new mode.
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
                Vw_Stoklar model = grid.SelectedItem as Vw_Stoklar;
                if (model != null)
                {
                    AnaMenu anamenu = (AnaMenu)Window.GetWindow(this);
                    anamenu.Opacity = 0.9;
                    JalmevexPopup popup = new JalmevexPopup(new EkBarkodTanimlaPopup(model));
                    popup.Baslik = model.Name + " Ek Barkod Tanımla";
                    popup.ShowDialog();
                    anamenu.Opacity = 1;
                }
            }
            catch (Exception)
            {
            }
        }

        private void btn_xml_kaydet_my_Click(object sender, EventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.DefaultExt = ".xml";
            dlg.Filter = "Xml documents (.xml)|*.xml";

            // Show save file dialog box 
            bool? result = dlg.ShowDialog();

            // Process save file dialog box results 
            if (result == true)
            {
                // Save document 
                Genel.LoadingPanelOpen();
                // The cast holds because getList always assigns a List<Vw_CekSenet> as
                // ItemsSource.
                List<Vw_CekSenet> kardlar = (List<Vw_CekSenet>)grid.ItemsSource;
                DataTable dt = ToDataTable(kardlar);
                // WriteXml uses the table name as the element name, so each row is written as an
                // ITEM element.
                dt.TableName = "ITEM";

                dt.WriteXml(dlg.FileName);
                Genel.LoadingPanelClose();
            }
        }

        /// <summary>
        /// Builds one column per property of T, read through TypeDescriptor, and copies each item
        /// into a row in list order. An empty list gives a table with columns and no rows.
        /// </summary>
        public DataTable ToDataTable<T>(IList<T> data)
        {
            PropertyDescriptorCollection props =
                TypeDescriptor.GetProperties(typeof(T));
            DataTable table = new DataTable();
            for (int i = 0; i < props.Count; i++)
            {
                PropertyDescriptor prop = props[i];
                // Nullable property types are unwrapped to their underlying type, because a
                // DataColumn cannot be typed as Nullable<T>. A DateTime? property becomes a
                // DateTime column.
                table.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);
            }

            foreach (T item in data)
            {
                DataRow row = table.NewRow();
                foreach (PropertyDescriptor prop in props)
                {
                    // A null property value is stored as DBNull.Value, which is how a DataRow
                    // represents a missing value.
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }

                table.Rows.Add(row);
            }
            return table;
        }

        private void Contex_StokDurum_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                Vw_Stoklar model = grid.SelectedItem as Vw_Stoklar;
                if (model != null)
                {
                    AnaMenu anamenu = (AnaMenu)Window.GetWindow(this);
                    anamenu.Opacity = 0.9;
                    JalmevexPopup popup = new JalmevexPopup(new StokDurumPopup(model));
                    popup.Baslik = model.Name + " Durumu";
                    popup.ShowDialog();
                    anamenu.Opacity = 1;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Changing the editor reloads the list through ListeDoldur, which resets the predicate
        /// first.
        /// </summary>
        private void CheckPLU_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            ListeDoldur();
        }

        private async void table_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            Vw_Stoklar model = grid.GetRow(e.RowHandle) as Vw_Stoklar;
            if (model != null)
            {
                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {
                    // The edited PLU is written back to the stock card found by LogicalRef, on a
                    // background task behind the loading panel.
                    var item = new BllStokKartlari().FirstorDefault(a => a.LogicalRef == model.LogicalRef);
                    item.PLU = model.PLU;
                    new BllStokKartlari().Guncelle(item);
                });
                Genel.LoadingPanelClose();
            }
        }

        /// <summary>
        /// Reloads the list the same way as the PLU editor does.
        /// </summary>
        private void CheckStatus_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            ListeDoldur();
        }
    }
}
