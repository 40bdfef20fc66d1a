/*
 * Lists customer account rows from the Vw_Cariler view in a DevExpress grid and lets the user
 * search them, narrow them by group and balance sign, add, edit or delete cards, open movement,
 * stock, points and statement popups, send a balance SMS, and export to Excel. Reloads run their
 * query on a background task between Genel.LoadingPanelOpen and LoadingPanelClose, then bind the
 * result to the grid on the UI thread. The index field carries the focused row handle from the
 * edit and refresh handlers into ListeDoldur, which puts focus back there after reloading. In
 * picker mode the page sits inside a JalmevexPopup and hands the chosen row back through its
 * SeciliVeresiye property and DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Microsoft.Win32;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Popup;
using VelteRel.Wpf.Rapor;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    ///     Interaction logic for CariKartlariPage.xaml
    /// </summary>
    public partial class CariKartlariPage : UserControl
    {
        /// <summary>
        /// When true, ListeDoldur loads only rows whose PuanCardNumber is set; the text, group,
        /// balance and export queries do not read it.
        /// </summary>
        private readonly bool _isPuanKartListesi;
        /// <summary>
        /// Grid row handle saved before an edit or refresh so ListeDoldur(true) can refocus the
        /// same row; it starts at 0, so the first load focuses the first row.
        /// </summary>
        private int index;

        /// <summary>
        /// IsVeresiyeSecPopup switches on picker mode, and filter_cari_adi, when given, is placed
        /// in the search box; both flags are stored before InitializeComponent so they are already
        /// set when the XAML is built.
        /// </summary>
        public CariKartlariPage(bool IsVeresiyeSecPopup, bool isPuanKartListesi = false, string filter_cari_adi = null)
        {
            _isPuanKartListesi = isPuanKartListesi;
            IsCariSecPopup = IsVeresiyeSecPopup;
            InitializeComponent();

            if (filter_cari_adi != null)
                txt_cariadi.Text = filter_cari_adi;

            // The group list for the group combo is read synchronously here, while the customer
            // rows are loaded later by the Loaded handler.
            var clGrup = new BllCariGruplari().GetAll().ToList();
            cmbCariGrup.ItemsSource = clGrup;
            // Focus, hotkey bindings and the first data load wait for Loaded, so the grid is empty
            // until the page is shown.
            Loaded += CariKartlariPage_Loaded;
            if (IsVeresiyeSecPopup)
            {
                btn_veresiye_sec.Visibility = Visibility.Visible;
            }
            else
            {
                btn_veresiye_sec.Visibility = Visibility.Collapsed;
            }

            // IsCariSecPopup holds the same value as IsVeresiyeSecPopup; in picker mode the page
            // is sized from the primary screen, e.g. 1920x1080 gives 1670x830.
            if (IsCariSecPopup)
            {
                Width = SystemParameters.PrimaryScreenWidth - 250;
                Height = SystemParameters.PrimaryScreenHeight - 250;
            }
        }

        public bool IsCariSecPopup { get; set; }

        private void CariKartlariPage_Loaded(object sender, RoutedEventArgs e)
        {
            txt_cariadi.Focus();

            // HotKeyPress supplies the command bindings, and its events are routed to the page
            // handlers: Delete to delete, ESC and F3 both to close, F5 to refresh.
            var hotkeypress = new HotKeyPress();
            CommandBindings.AddRange(hotkeypress.HotKeyPressList());
            hotkeypress.Delete_Press += btn_sil_Click;
            hotkeypress.ESC_Press += btn_kapat_Click;
            hotkeypress.F3_Press += btn_kapat_Click;
            hotkeypress.F5_Press += btn_yenile_my_Click;
            ListeDoldur();
        }

        /// <summary>
        /// kontrol true refocuses the row saved in index; false moves to the last row, which the
        /// add handler uses after a new card is saved.
        /// </summary>
        private async void ListeDoldur(bool kontrol = true)
        {
            Genel.LoadingPanelOpen();

            // The view query runs on a thread-pool task so the UI stays responsive; await resumes
            // on the UI thread, which the grid assignment below needs.
            var slowTask = await Task<List<Vw_Cariler>>.Factory.StartNew(() =>
            {
                if (!_isPuanKartListesi)
                {
                    return new Bll_Vw_Cariler().GetAll_AsNoTracking().ToList();
                }
                else
                    return new Bll_Vw_Cariler().GetAll_AsNoTracking(a => a.PuanCardNumber != null).ToList();
            });

            // The whole list replaces the grid source, so any text, group or balance filter shown
            // earlier is dropped by a reload.
            grid.ItemsSource = slowTask;
            grid.RefreshData();

            if (kontrol)
            {
                // The handle comes from the grid before the reload, so it points to the same
                // position and not necessarily the same customer if rows were added or removed.
                grid.View.FocusedRowHandle = index;
            }
            else
            {
                grid.View.MoveLastRow();
            }

            Genel.LoadingPanelClose();
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // When the page is not hosted in a JalmevexPopup, the cast or the Close call
                // throws and the catch closes the active tab instead, so one button serves both
                // hosting modes.
                var Parent = (JalmevexPopup) Window.GetWindow(this);
                Parent.Close();
            }
            catch
            (Exception exception)
            {
                Genel.AktifTabKapat();
            }
        }

        /// <summary>
        /// Opacity is dimmed while the modal dialog is open and set back after ShowDialog returns.
        /// </summary>
        private void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            Opacity = 0.9;
            // Passing null and true opens the card editor for a new card.
            var popup = new JalmevexPopup(new CariKartiTanimlamaPopup(null, true))
            {
                Baslik = "Cari Kartı Ekle"
            };

            popup.ShowDialog();

            // Only a saved dialog reloads the list; a cancelled one leaves the grid untouched.
            if (popup.DialogResult is true)
            {
                ListeDoldur(false);
            }

            Opacity = 1;

            txt_cariadi.Focus();
        }

        /// <summary>
        /// This handler runs no query itself; it only empties the search text and returns focus to
        /// it.
        /// </summary>
        private void btn_tumunulistele_Click(object sender, RoutedEventArgs e)
        {
            txt_cariadi.Text = "";
            txt_cariadi.Focus();
        }

        /// <summary>
        /// The IsEnabled check matters because the Delete hotkey calls this handler directly,
        /// bypassing the button, and grid_SelectedItemChanged disables the button for the row with
        /// LogicalRef 1.
        /// </summary>
        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            var ss = (Vw_Cariler) grid.SelectedItem;
            if (ss != null && btn_sil.IsEnabled)
            {
                var confirmText = "Cari Kartını Silmek İstiyormusunuz?";
                var result = DevExpress.Xpf.Core.DXMessageBox.Show(confirmText, "VelteRel", MessageBoxButton.YesNo,
                    MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    Genel.LoadingPanelOpen();
                    // The movement check runs off the UI thread; a card is removed only if no
                    // BLLCariHareketler row has its LogicalRef as CLCardRef.
                    var varmi = await Task<bool>.Factory.StartNew(() =>
                    {
                        return new BLLCariHareketler().Any(a => a.CLCardRef == ss.LogicalRef);
                    });

                    if (!varmi)
                    {
                        // Deletion goes through BllCariKartlar by LogicalRef, and the selected
                        // grid row is then removed locally so no full reload is needed.
                        new BllCariKartlar().Sil(a => a.LogicalRef == ss.LogicalRef);
                        grid.SeciliRowSil();
                        txt_cariadi.Focus();
                    }
                    else
                    {
                        JalmevexMessageBox.Alert("Cari Hareketi Olan Bir Kaydı Silemezsiniz!");
                    }

                    Genel.LoadingPanelClose();
                }
            }
        }

        /// <summary>
        /// The focused handle is saved first so that ListeDoldur() after a successful edit
        /// refocuses the same position.
        /// </summary>
        private void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
            var ss = (Vw_Cariler) grid.SelectedItem;
            if (ss != null)
            {
                index = grid.View.FocusedRowHandle;
                Opacity = 0.9;
                // The grid row is a Vw_Cariler view object, so the card entity the editor needs is
                // read again from BllCariKartlar by LogicalRef.
                var cl_oku = new BllCariKartlar().GetAll_AsNoTracking(a => a.LogicalRef == ss.LogicalRef).FirstOrDefault();

                var popup = new JalmevexPopup(new CariKartiTanimlamaPopup(cl_oku, false))
                {
                    Baslik = "Cari Kartı Düzenle"
                };

                popup.ShowDialog();

                if (popup.DialogResult is true)
                {
                    ListeDoldur();
                }

                Opacity = 1;
            }

            txt_cariadi.Focus();
        }

        /// <summary>
        /// Runs a synchronous query on each edit, matching rows whose name, points card number or
        /// code contains the typed text; typing "12" keeps a row with code "C0120". Group, balance
        /// and points-card-only settings are not applied.
        /// </summary>
        private void txt_cariadi_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            var ss = new Bll_Vw_Cariler().GetAll_AsNoTracking(p =>
                p.Definition_.Contains(txt_cariadi.Text)
                || p.PuanCardNumber.Contains(txt_cariadi.Text)
                || p.Code.Contains(txt_cariadi.Text)).ToList();
            grid.ItemsSource = ss;
            grid.RefreshData();
        }

        private void txt_cari_code_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
        }

        private void btn_veresiye_sec_my_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting SeciliVeresiye and DialogResult = true is how the code that called
                // ShowDialog receives the chosen customer. Outside a modal JalmevexPopup, the cast
                // or the DialogResult setter throws and the catch leaves the page as it was.
                var Parent = (JalmevexPopup) Window.GetWindow(this);
                Parent.SeciliVeresiye = (Vw_Cariler) grid.SelectedItem;
                Parent.DialogResult = true;
                Parent.Close();
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// In picker mode a double-click returns the row to the hosting popup; otherwise it opens
        /// the account movements popup.
        /// </summary>
        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (IsCariSecPopup)
            {
                btn_veresiye_sec_my_Click(sender, e);
            }
            else
            {
                HareketPopupAc();
            }
        }

        /// <summary>
        /// Returns the selected row to the hosting popup whatever the page mode; outside a
        /// JalmevexPopup the cast throws and the empty catch leaves everything as it was.
        /// </summary>
        private void table_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var Parent = (JalmevexPopup) Window.GetWindow(this);
                Parent.SeciliVeresiye = (Vw_Cariler) grid.SelectedItem;
                Parent.DialogResult = true;
                Parent.Close();
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// The row with LogicalRef 1 cannot be edited or deleted: selecting it disables both
        /// buttons, and selecting e.g. LogicalRef 7 enables them again. A null selection leaves the
        /// buttons in their last state.
        /// </summary>
        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            var ss = grid.SelectedItem as Vw_Cariler;
            
            if (ss != null)
            {
                try
                {
                    if (ss.LogicalRef == 1)
                    {
                        btn_sil.IsEnabled = false;
                        btn_duzelt.IsEnabled = false;
                    }
                    else
                    {
                        btn_sil.IsEnabled = true;
                        btn_duzelt.IsEnabled = true;
                    }
                }
                catch
                (Exception exception)
                {
                }
            }
        }

        /// <summary>
        /// Enter in the search box hands focus to the grid so arrow keys and Enter then act on the
        /// rows.
        /// </summary>
        private void txt_cariadi_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                grid.Focus();
            }
        }

        /// <summary>
        /// Enter on the table returns the selected row like a picker double-click; when the window
        /// is not a JalmevexPopup the cast throws and the catch ignores the key.
        /// </summary>
        private void table_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                try
                {
                    var Parent = (JalmevexPopup) Window.GetWindow(this);
                    Parent.SeciliVeresiye = (Vw_Cariler) grid.SelectedItem;
                    Parent.DialogResult = true;
                    Parent.Close();
                }
                catch (Exception exception)
                {
                }
            }
        }

        /// <summary>
        /// The code box shares the search box's Enter behaviour.
        /// </summary>
        private void txt_cari_code_KeyDown(object sender, KeyEventArgs e)
        {
            txt_cariadi_KeyDown(sender, e);
        }

        /// <summary>
        /// The window cast requires the page to be hosted in AnaMenu; inside a JalmevexPopup the
        /// cast throws before any popup is built and the catch swallows it, so nothing opens.
        /// </summary>
        private void HareketPopupAc()
        {
            try
            {
                var ss = grid.SelectedItem as Vw_Cariler;
                if (ss != null)
                {
                    var parent = (AnaMenu) Window.GetWindow(this);
                    parent.Opacity = 0.9;
                    // The movements page is opened for this customer's LogicalRef with its second
                    // argument true.
                    var popup = new JalmevexPopup(new CariHareketleriPage(ss.LogicalRef, true))
                    {
                        Baslik = ss.Definition_ + " Hareketi"
                    };

                    popup.ShowDialog();
                    parent.Opacity = 1;
                    txt_cariadi.Focus();
                }
            }
            catch
            (Exception exception)
            {
            }
        }

        /// <summary>
        /// Same hosting rule as HareketPopupAc; the stock movements page gets only the customer
        /// reference, with its other filter arguments null.
        /// </summary>
        private void StokHareketPopupAc()
        {
            try
            {
                var ss = grid.SelectedItem as Vw_Cariler;
                if (ss != null)
                {
                    var parent = (AnaMenu) Window.GetWindow(this);
                    parent.Opacity = 0.9;
                    var popup = new JalmevexPopup(new StokHareketleriPage(null, ss.LogicalRef, null, null, null))
                    {
                        Baslik = ss.Definition_ + " Stok Hareketi"
                    };

                    popup.ShowDialog();
                    parent.Opacity = 1;
                    txt_cariadi.Focus();
                }
            }
            catch
            (Exception exception)
            {
            }
        }

        /// <summary>
        /// Same hosting rule as HareketPopupAc, opening the points movements page for the selected
        /// customer.
        /// </summary>
        private void PuanHareketPopupAc()
        {
            try
            {
                var ss = grid.SelectedItem as Vw_Cariler;
                if (ss != null)
                {
                    var parent = (AnaMenu) Window.GetWindow(this);
                    parent.Opacity = 0.9;
                    var popup = new JalmevexPopup(new PuanHareketleriPage(ss.LogicalRef, true))
                    {
                        Baslik = ss.Definition_ + " Puan Hareketi"
                    };

                    popup.ShowDialog();
                    parent.Opacity = 1;
                    txt_cariadi.Focus();
                }
            }
            catch
            (Exception exception)
            {
            }
        }

        /// <summary>
        /// These three button handlers only forward to the popup helpers, which check the selection
        /// themselves.
        /// </summary>
        private void btn_cari_hareketi_my_Click(object sender, EventArgs e)
        {
            HareketPopupAc();
        }

        private void btn_cari_stk_hareket_my_Click(object sender, EventArgs e)
        {
            StokHareketPopupAc();
        }

        private void btn_puan_hareketleri_my_Click(object sender, EventArgs e)
        {
            PuanHareketPopupAc();
        }

        /// <summary>
        /// Also raised by F5; storing the handle first keeps focus on the same row position after
        /// reloading.
        /// </summary>
        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        private async void Contex_BakiyeSmsGonder_ItemClick(object sender, ItemClickEventArgs e)
        {
            
        }

        /// <summary>
        /// Nothing happens if the save dialog is cancelled.
        /// </summary>
        private async void btn_excel_kaydet_Click(object sender, RoutedEventArgs e)
        {
            var fileName = new SaveFileDialog();
            fileName.DefaultExt = ".xlsx";
            fileName.Filter = "Excel documents (.xlsx)|*.xlsx";
            if (fileName.ShowDialog() == true)
            {
                Genel.LoadingPanelOpen();

                // deneme is the same grid instance, so the export temporarily replaces what the
                // user sees.
                var deneme = this.grid;
                var liste = new List<Vw_Cariler>();
                // The list is filled inside the task, and the await makes sure it is assigned
                // before it is bound below.
                await Task.Factory.StartNew(() =>
                {
                    liste = new Bll_Vw_Cariler().GetAll_AsNoTracking().ToList();
                });

                deneme.ItemsSource = liste;
                deneme.RefreshData();

                TableView resultView = this.table;
                // The table view is attached to the grid before ExportToXlsx so the file is
                // written from the full, unfiltered customer list.
                deneme.View = resultView;
                resultView.ExportToXlsx(fileName.FileName);

                Genel.LoadingPanelClose();

                // Reloading restores the normal list, including the points-card-only restriction,
                // and refocuses the row last saved in index; this handler does not update index.
                ListeDoldur(true);
            }
        }

        /// <summary>
        /// Public so it can be called from outside as well as from the button and context menu; it
        /// has the same AnaMenu hosting requirement as the other popup helpers.
        /// </summary>
        public void CariEkstreAc()
        {
            try
            {
                var ss = grid.SelectedItem as Vw_Cariler;
                if (ss != null)
                {
                    var parent = (AnaMenu) Window.GetWindow(this);
                    parent.Opacity = 0.9;
                    // The report page receives the statement report type and the whole selected
                    // row, not only its reference.
                    var popup = new JalmevexPopup(new RaporlamaPage(RaporlamaEkranlari.CariExtreRaporu, ss))
                    {
                        Baslik = ss.Definition_ + " Extre Raporu"
                    };

                    popup.ShowDialog();
                    parent.Opacity = 1;
                    txt_cariadi.Focus();
                }
            }
            catch (Exception)
            {
            }
        }

        private void btn_extre_Click(object sender, RoutedEventArgs e)
        {
            CariEkstreAc();
        }

        private void Contex_CariEkxtre_ItemClick(object sender, ItemClickEventArgs e)
        {
            CariEkstreAc();
        }

        /// <summary>
        /// Checks run in order: a selected row, a GSM number, then the three SMS settings; only
        /// when all pass is the balance SMS sent.
        /// </summary>
        private async void Contex_Sms_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                var selectedRow = grid.SelectedItem as Vw_Cariler;
                if (selectedRow != null)
                {
                    if (string.IsNullOrEmpty(selectedRow.GsmNumber))
                    {
                        JalmevexMessageBox.Alert("Müşteri GSM Numarası Tanımlı Değil.");
                    }
                    else
                    {
                        var str = new StringBuilder();

                        // Missing settings are collected into one message so the user sees every
                        // gap at once; with only the password unset, a single line is shown.
                        if (string.IsNullOrEmpty(Genel.Parametreler.SmsGorunenAd))
                            str.Append("Lütfen SMS32 Gönderen Adı Tanımlayınız \n");

                        if (string.IsNullOrEmpty(Genel.Parametreler.SmsKullaniciAdi))
                            str.Append("Lütfen SMS32 Kullanici Adı Tanımlayınız \n");

                        if (string.IsNullOrEmpty(Genel.Parametreler.SmsSifre))
                            str.Append("Lütfen SMS32 Şifre Tanımlayınız \n");

                        if (str.Length > 0)
                        {
                            JalmevexMessageBox.Alert(str.ToString());
                        }
                        else
                        {
                            Genel.LoadingPanelOpen();
                            Sms32.SmsResult sonuc = null;
                            // The send runs off the UI thread; sonuc is read only after the await,
                            // so the assignment inside the task is complete.
                            await Task.Factory.StartNew(() => { sonuc = Sms32.MusteriBakiyeSmsGonder(selectedRow); });
                            Genel.LoadingPanelClose();
                            // Only the code "OK" counts as success; any other code is shown to the
                            // user together with the returned ID.
                            if (sonuc.Code == "OK")
                            {
                                JalmevexMessageBox.Information("SMS Gönderildi");
                            }
                            else
                            {
                                JalmevexMessageBox.Alert("SMS Gönderme İşlemi Başarısız \n" + sonuc.Code + "-" +
                                                      sonuc.ID);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A null result also ends up here, since sonuc.Code then throws; the panel is
                // closed because the normal close call above may have been skipped.
                Genel.LoadingPanelClose();
                JalmevexMessageBox.Alert("SMS Gönderme İşlemi Başarısız");
            }
        }

        private void cmbCariGrup_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// A chosen group takes precedence and lists all of its rows, ignoring the balance combo;
        /// with no group, balance value "1" lists negative, "2" positive and "3" zero balances, and
        /// any other value, including "0" or none, leaves the grid unchanged.
        /// </summary>
        private void cmbCariGrup_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            // Only the first selected group is used when several are selected.
            var ss = cmbCariGrup.SelectedItems.Cast<object>().FirstOrDefault() as MX_CLCARDGRUP;

            // The balance value is compared as text, so it is converted with ToString and may be
            // null.
            var value = cmbCariGrupBakiye.SelectedValue?.ToString();
            if (ss !=null)
            {
              
                grid.ItemsSource = new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.GrupRef == ss.LogicalRef).ToList();
                grid.RefreshData();
            }
            else
            {
                switch (value)
                {
                    case "1":
                        grid.ItemsSource =
                            new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi < 0).ToList();
                        grid.RefreshData();
                        break;
                    case "2":
                        grid.ItemsSource =
                            new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi > 0).ToList();
                        grid.RefreshData();
                        break;
                    case "3":
                        grid.ItemsSource =
                            new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi == 0).ToList();
                        grid.RefreshData();
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the same group-first filter as cmbCariGrup_SelectedIndexChanged on every key press
        /// in the balance combo.
        /// </summary>
        private void cmbCariGrupBakiye_KeyDown(object sender, KeyEventArgs e)
        {
   var ss = cmbCariGrup.SelectedItems.Cast<object>().FirstOrDefault() as MX_CLCARDGRUP;

            var value = cmbCariGrupBakiye.SelectedValue?.ToString();
            if (ss != null)
            {
              
                grid.ItemsSource = new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.GrupRef == ss.LogicalRef).ToList();
                grid.RefreshData();
            }
            else
            {
                switch (value)
                {
                    case "1":
                        grid.ItemsSource =
                            new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi < 0).ToList();
                        grid.RefreshData();
                        break;
                    case "2":
                        grid.ItemsSource =
                            new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi > 0).ToList();
                        grid.RefreshData();
                        break;
                    case "3":
                        grid.ItemsSource =
                            new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi == 0).ToList();
                        grid.RefreshData();
                        break;
                }
            }
        }

        /// <summary>
        /// Combines both combos: with group 5 and value 2 the grid shows rows with GrupRef 5 and a
        /// positive balance, and value 0 means no balance restriction. With no group and no value,
        /// the grid is left unchanged.
        /// </summary>
        private void cmbCariGrupBakiye_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var ss = cmbCariGrup.SelectedItems.Cast<object>().FirstOrDefault() as MX_CLCARDGRUP;
            var value = cmbCariGrupBakiye.SelectedValue;
           
            
            if (ss != null)
            {
                if (value != null)
                {
                    // The balance value must be integer text; int.Parse throws on anything else,
                    // and values outside 0 to 3 change nothing.
                    var pos = int.Parse(value.ToString());
                    if (pos == 0)
                    {
                        grid.ItemsSource = new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.GrupRef == ss.LogicalRef).ToList();
                        grid.RefreshData();
                    }
                    else if (pos == 1)
                    {
                        grid.ItemsSource =
                            new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi < 0 && p.GrupRef == ss.LogicalRef).ToList();
                        grid.RefreshData();
                    }
                    else if (pos == 2)
                    {
                        grid.ItemsSource =
                            new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi > 0 && p.GrupRef == ss.LogicalRef).ToList();
                        grid.RefreshData();
                    }
                    else if (pos == 3)
                    {
                        grid.ItemsSource =
                            new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi == 0 && p.GrupRef == ss.LogicalRef).ToList();
                        grid.RefreshData();
                    }
                }
                else
                {
                    grid.ItemsSource = new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.GrupRef == ss.LogicalRef).ToList();
                    grid.RefreshData();
                }
            }
            else if (value != null)
            {
                // Same parsing as above, but with no group chosen, value 0 reloads every row of
                // the view.
                var pos = int.Parse(value.ToString());
                if (pos == 0)
                {
                    grid.ItemsSource = new Bll_Vw_Cariler().GetAll_AsNoTracking().ToList();
                    grid.RefreshData();
                }
                else if (pos == 1)
                {
                    grid.ItemsSource =
                        new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi < 0 ).ToList();
                    grid.RefreshData();
                }
                else if (pos == 2)
                {
                    grid.ItemsSource =
                        new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi > 0).ToList();
                    grid.RefreshData();
                }
                else if (pos == 3)
                {
                    grid.ItemsSource =
                        new Bll_Vw_Cariler().GetAll_AsNoTracking(p => p.Bakiyesi == 0).ToList();
                    grid.RefreshData();
                }
            }
        }
    }
}
