/*
 * Builds a list of stock items for shelf labels and prints the rows the user has selected. Rows
 * come either from the stored shelf-label list (barcode mode) or from a price-change date range
 * (date mode). ListeDoldur runs the database query on a background task, wraps each Vw_Stoklar row
 * in a StokListesiTemp with a Secili flag, and binds the result as genelliste to the grid. Adding,
 * deleting and printing all work on genelliste. The add and delete handlers also write to the
 * shelf-label table through BllRafEtiketListesi. Parametreler and TerminalAyar are filled in the
 * Loaded handler, and the print handlers read them. Text, brand and category filtering is done
 * only in the grid, through FilterCriteria, and never triggers a reload.
 */
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.XtraReports.UI;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.MyType;
using VelteRel.Report;
using VelteRel.Wpf.Classes;
using LinqKit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for TopluRafEtiketiBas.xaml
    /// </summary>
    public partial class TopluRafEtiketiBas : UserControl
    {
        public int? CariLogicalRef { get; set; }

        /// <summary>
        /// Focused row handle that ListeDoldur restores after a reload. btn_yenile_my_Click stores
        /// it first, and it starts at 0.
        /// </summary>
        int index;
        /// <summary>
        /// Grid item source. ListeDoldur replaces the whole list on each load. The Secili flag on
        /// each entry decides which rows the delete-selected and print handlers act on.
        /// </summary>
        List<StokListesiTemp> genelliste = new List<StokListesiTemp>();
        List<StokListesiTemp> genelliste_temp = new List<StokListesiTemp>();
        /// <summary>
        /// Date-mode filter. ListeDoldur resets it to True on every date load, so conditions never
        /// build up across loads. When no date editor adds a condition, it matches every row.
        /// </summary>
        System.Linq.Expressions.Expression<Func<Vw_Stoklar, bool>> predicate = PredicateBuilder.True<Vw_Stoklar>();

        /// <summary>
        /// Null until the Loaded handler copies it from Genel. Printing before then would
        /// dereference null.
        /// </summary>
        private MX_Parameters Parametreler;
        private TerminalAyar TerminalAyar;

        /// <summary>
        /// While this holds entries, GuncellemeListeKontrol disables the top filter panel. The
        /// cancel button clears it.
        /// </summary>
        List<Vw_Stoklar> GuncellenenListe = new List<Vw_Stoklar>();


        public TopluRafEtiketiBas()
        {
            InitializeComponent();
            // The brand and category combos are filled synchronously here. The list itself loads
            // later, in Loaded.
            MarkaDoldur();
            KategoriDoldur();
            tarihfilterele_panel.Visibility = Visibility.Hidden;


            Loaded += TopluRafEtiketiBas_Loaded;
            // The list is still empty at this point, so the top filter panel starts enabled.
            GuncellemeListeKontrol();
        }

        /// <summary>
        /// Wires hotkeys to the page handlers: Delete deletes the focused row, ESC and F3 close the
        /// tab, F5 refreshes. It then loads parameters off the UI thread, fills the barcode
        /// templates and finally loads the list.
        /// </summary>
        private async void TopluRafEtiketiBas_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress press = new HotKeyPress();
            CommandBindings.AddRange(press.HotKeyPressList());
            press.Delete_Press += btn_sil_my_Click;
            press.ESC_Press += btn_kapat_Click;
            press.F3_Press += btn_kapat_Click;
            press.F5_Press += btn_yenile_my_Click;

            Genel.LoadingPanelOpen();
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                Parametreler = Genel.Parametreler; TerminalAyar = Genel.TerminalAyar;
            });
            Genel.LoadingPanelClose();

            BarkodFormatDoldur();

            ListeDoldur(true);
        }
        private void BarkodFormatDoldur()
        {
            ComboPrinterFormat.ItemsSource = new BllBarkodSablon().GetAll_AsNoTracking().ToList();
        }

        private void KategoriDoldur()
        {
            ComboKategoriler.ItemsSource = new BllKategoriler().TumListe(true);
        }

        private void MarkaDoldur()
        {
            ComboMarkalar.ItemsSource = new BllMarkalar().TumListe(true);
        }

        /// <summary>
        /// Both branches query on a background task and then replace genelliste. Any grid-side
        /// filter in FilterCriteria stays in place and is applied to the new list.
        /// </summary>
        private async void ListeDoldur(bool sonsatiragitsinmi = true)
        {
            Genel.LoadingPanelOpen();
            List<Vw_Stoklar> stokListesiVt = new List<Vw_Stoklar>();

            if (radioButton_Barkod.IsChecked.HasValue && radioButton_Barkod.IsChecked.Value)// barkoda göre
            {
                await System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    List<int?> etiketlistesi = new List<int?>();
                    // Reads the stored label entries newest-first and keeps only their ItemsRef
                    // values. The Contains filter below does not carry that order into the stock
                    // rows it returns.
                    etiketlistesi = new BllRafEtiketListesi().GetAll_AsNoTracking().OrderByDescending(x => x.Id).Select(a => a.ItemsRef).ToList();

                    stokListesiVt = new Bll_Vw_Stoklar().GetAll_AsNoTracking(a => etiketlistesi.Contains(a.LogicalRef)).ToList();


                });
            }
            else //fiyat değişim tarihlerine göre
            {
                predicate = PredicateBuilder.True<Vw_Stoklar>();

                DateTime tarih1 = date_baslangic.EditValue.TryConvertToDateTime().ToSadeceTarih();
                DateTime tarih2 = date_bitis.EditValue.TryConvertToDateTime().ToSadeceTarih();

                // A bound is added only when NullorEmtyCheck reports true for the editor. With
                // neither bound added, every stock row is loaded.
                if (date_baslangic.NullorEmtyCheck())
                {
                    // TruncateTime drops the time of day from the stored value. That way, a price
                    // change at any hour of the end day still passes the <= tarih2 test.
                    predicate = predicate.And(a => System.Data.Entity.DbFunctions.TruncateTime(a.FiyatDegisimTarihi) >= tarih1);
                }
                if (date_bitis.NullorEmtyCheck())
                {
                    predicate = predicate.And(a => System.Data.Entity.DbFunctions.TruncateTime(a.FiyatDegisimTarihi) <= tarih2);
                }

                await System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    stokListesiVt = new Bll_Vw_Stoklar().GetAll_AsNoTracking(predicate).ToList();
                });

            }

            genelliste = new List<StokListesiTemp>();

            foreach (var item in stokListesiVt)
            {
                StokListesiTemp tmp = new StokListesiTemp();
                // Every loaded row starts selected, so print and delete-selected cover the whole
                // list until the user unticks rows.
                tmp.Secili = true;
                tmp.StokKartiView = item;
                genelliste.Add(tmp);
            }
            Genel.LoadingPanelClose();
            grid.ItemsSource = genelliste;
            grid.RefreshData();

            // Restores the focus saved before a refresh. On the first load this is row 0.
            grid.View.FocusedRowHandle = index;
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            Genel.AktifTabKapat();
        }
        /// <summary>
        /// Index 0 in either combo counts as "no filter" in gridFiltrele, which only uses
        /// SelectedIndex &gt; 0. Resetting the combos and text boxes therefore clears the whole
        /// grid filter.
        /// </summary>
        private void btn_tumunulistele_my_Click(object sender, EventArgs e)
        {
            ComboKategoriler.SelectedIndex = 0;
            ComboMarkalar.SelectedIndex = 0;
            txt_barkod_ara.Text = "";
            txt_stokadi.Text = "";
            txt_barkod.Focus();
            gridFiltrele();
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // Keeps the focused row so the reload can return to the same position.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        private void btn_ara1_my_Click(object sender, EventArgs e)
        {
            ListeDoldur();
        }
        private void ComboMarkalar_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {

        }

        private void ComboKategoriler_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {

        }

        private void btn_ara_my_Click(object sender, EventArgs e)
        {
            gridFiltrele();
        }
        private void btn_ekle_my_Click(object sender, EventArgs e)
        {
            UrunAra();
        }

        /// <summary>
        /// Looks a product up by either barcode field. If it is not already in genelliste by
        /// LogicalRef, the handler stores a shelf-label entry for it and appends it to the grid. If
        /// it is missing or already listed, the user is alerted instead.
        /// </summary>
        private async void UrunAra()
        {
            Genel.LoadingPanelOpen();
            // The barcode is read before the await, so the lookup uses the text as it was at that
            // moment. The alert messages read the box again afterwards.
            string barkod = txt_barkod.Text;
            Vw_Stoklar urun = null;
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                urun = new Bll_Vw_Stoklar().FirstorDefault(a => a.Barcode1 == barkod || a.Barcode2 == barkod);
            });
            Genel.LoadingPanelClose();

            if (urun != null)
            {

                if (genelliste.Any(a => a.StokKartiView.LogicalRef == urun.LogicalRef) == false)
                {
                    var etiket = new MX_RafEtiketiListesi();
                    etiket.ItemsRef = urun.LogicalRef;
                    Genel.LoadingPanelOpen();
                    await System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        new BllRafEtiketListesi().Ekle(etiket);
                    });
                    Genel.LoadingPanelClose();
                    // Rows added this way start unselected, unlike rows from ListeDoldur. The user
                    // must tick them before they are printed or deleted.
                    genelliste.Add(new StokListesiTemp() { Secili = false, StokKartiView = urun });

                    grid.RefreshData();
                    grid.View.MoveLastRow();
                }
                else
                {
                    JalmevexMessageBox.Alert(txt_barkod.Text + " Barkodlu Ürün Zaten Listede Ekli");
                }
            }
            else
            {
                Genel.BeepPlay();
                JalmevexMessageBox.Alert(txt_barkod.Text + " Barkodlu Ürün Bulunamadı");
            }
            // Runs on every outcome, so the box is ready for the next scan.
            txt_barkod.Text = null;

        }

        private void txt_barkod_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // A search starts only when NullorEmtyCheck reports true for the typed text.
                if (txt_barkod.Text.NullorEmtyCheck())
                {
                    UrunAra();
                    e.Handled = false;
                }
            }
        }

        /// <summary>
        /// Combines up to four grid-side conditions with &amp;. A condition whose input is unset is
        /// passed as null, which leaves it out of the combined criteria. The name is wrapped in %
        /// for a contains match, so empty name text matches every row. The barcode match is exact
        /// and checks Barcode1 only, unlike UrunAra, which checks both barcode fields. The brand
        /// and category LogicalRef values are concatenated into the criteria text.
        /// </summary>
        public void gridFiltrele()
        {

            grid.FilterCriteria = DevExpress.Data.Filtering.CriteriaOperator.Parse(@"[Name] LIKE ?", "%" + txt_stokadi.Text + "%") &
                              ((txt_barkod_ara.Text != "") ? DevExpress.Data.Filtering.CriteriaOperator.Parse(@"[Barcode1] = ?", txt_barkod_ara.Text) : null) &
                              ((ComboMarkalar.SelectedIndex > 0) ? DevExpress.Data.Filtering.CriteriaOperator.Parse(string.Format(@"[MarkaId] =" + (ComboMarkalar.SelectedItem as MX_001_Mark).LogicalRef)) : null) &
                              ((ComboKategoriler.SelectedIndex > 0) ? DevExpress.Data.Filtering.CriteriaOperator.Parse(string.Format(@"[CategoriId] =" + (ComboKategoriler.SelectedItem as MX_001_Categories).LogicalRef)) : null);
        }

        private void txt_barkod_ara_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                gridFiltrele();
            }
        }

        private void txt_stokadi_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                gridFiltrele();
            }
        }



        private void btn_yenile_Click(object sender, RoutedEventArgs e)
        {
        }

        private void GuncellemeListeKontrol()
        {
            // Blocks the top filters while GuncellenenListe has entries, so the list cannot be
            // reloaded under them.
            if (GuncellenenListe.Count > 0)
            {
                ust_filter.IsEnabled = false;
            }
            else
            {
                ust_filter.IsEnabled = true;
            }
        }
        private void btn_guncelle_iptal_my_Click(object sender, EventArgs e)
        {
            // Clears the list, re-enables the filters and then reloads from the database.
            GuncellenenListe.Clear();
            GuncellemeListeKontrol();
            ListeDoldur();
        }

        /// <summary>
        /// Asks for confirmation first. Each stored shelf-label entry whose ItemsRef matches a
        /// selected row's LogicalRef is then removed from the table, and the selected rows are
        /// dropped from genelliste. The radio handler disables this button in date mode.
        /// </summary>
        private async void btn_tumunutemizle_my_Click(object sender, EventArgs e)
        {
            bool sonuc = JalmevexMessageBox.Confirm("Seçilenleri Silmek İstiyormusunuz?");
            if (sonuc)
            {
                Genel.LoadingPanelOpen();
                List<MX_RafEtiketiListesi> liste = new List<MX_RafEtiketiListesi>();
                await System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    liste = new BllRafEtiketListesi().GetAll_AsNoTracking().ToList();
                    liste = liste.Where(a => genelliste.Where(b => b.Secili).Select(c => c.StokKartiView.LogicalRef).Contains(a.ItemsRef.Value)).ToList();
                    foreach (var item in liste)
                    {
                        new BllRafEtiketListesi().Remove(item);
                    }
                });
                genelliste.RemoveAll(a => a.Secili);
                grid.RefreshData();
                Genel.LoadingPanelClose();
            }

        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty list does nothing. A non-empty list with nothing selected still builds
                // a composite report that has no added pages.
                if (genelliste.Count > 0)
                {
                    // Combo index 0 selects the RafEtiketiReportYerli layout; any other index uses
                    // RafEtiketiReport. Apart from the report type, both branches run the same
                    // steps.
                    if (cmbRafEtiketiTuru.SelectedIndex == 0)
                    {
                        RafEtiketiReportYerli composite = new RafEtiketiReportYerli();

                        // Each selected row is rendered as a separate report with a one-item data
                        // source. Its pages are appended to the composite, so three selected rows
                        // give the pages of three rendered reports in grid order.
                        foreach (var item in genelliste.Where(a => a.Secili))
                        {
                            System.Collections.Generic.List<Vw_Stoklar> dt = new List<Vw_Stoklar>();
                            dt.Add(item.StokKartiView);

                            RafEtiketiReportYerli report = new RafEtiketiReportYerli();
                            report.PrinterName = TerminalAyar.FisYazici;

                            report.DataSource = dt;
                            report.Parameters["FirmaAdi"].Value = Parametreler.FirmaAdi;
                            report.CreateDocument();
                            composite.Pages.AddRange(report.Pages);
                        }
                        composite.PrintingSystem.ContinuousPageNumbering = true;
                        ReportPrintTool printReport = new ReportPrintTool(composite);

                        // With no receipt printer configured, a preview dialog opens. Otherwise
                        // the composite goes straight to FisYazici.
                        if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                        {
                            printReport.ShowPreviewDialog();
                        }
                        else
                        {
                            printReport.Print();
                        }
                    }
                    else
                    {
                        RafEtiketiReport composite = new RafEtiketiReport();

                        foreach (var item in genelliste.Where(a => a.Secili))
                        {
                            System.Collections.Generic.List<Vw_Stoklar> dt = new List<Vw_Stoklar>();
                            dt.Add(item.StokKartiView);

                            RafEtiketiReport report = new RafEtiketiReport();
                            report.PrinterName = TerminalAyar.FisYazici;

                            report.DataSource = dt;
                            report.Parameters["FirmaAdi"].Value = Parametreler.FirmaAdi;
                            report.CreateDocument();
                            composite.Pages.AddRange(report.Pages);
                        }
                        composite.PrintingSystem.ContinuousPageNumbering = true;
                        ReportPrintTool printReport = new ReportPrintTool(composite);

                        if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                        {
                            printReport.ShowPreviewDialog();
                        }
                        else
                        {
                            printReport.Print();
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
        /// Acts on the grid's selected item, not on the Secili flags. It removes every stored
        /// shelf-label entry with that item's LogicalRef, then removes the row from the grid.
        /// </summary>
        private async void btn_sil_my_Click(object sender, EventArgs e)
        {
            StokListesiTemp seciliSatir = grid.SelectedItem as StokListesiTemp;
            Vw_Stoklar urun = seciliSatir != null ? seciliSatir.StokKartiView : null;
            if (urun != null)
            {
                bool result = JalmevexMessageBox.Confirm(urun.Name + " Silmek İstiyormusunuz?");
                if (result)
                {
                    Genel.LoadingPanelOpen();
                    await System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        new BllRafEtiketListesi().Sil(a => a.ItemsRef == urun.LogicalRef);
                    });
                    grid.SeciliRowSil();
                    Genel.LoadingPanelClose();
                    // Returns focus to the barcode box so the next scan can follow at once.
                    txt_barkod.Focus();
                }

            }
        }

        private void radioButton_Barkod_Checked(object sender, RoutedEventArgs e)
        {
            // Barcode mode shows the scan panel and enables delete-selected. Date mode shows the
            // date panel and disables delete-selected.
            if (radioButton_Barkod.IsChecked.HasValue && radioButton_Barkod.IsChecked.Value)// barkoda göre
            {
                barkodekle_panel.Visibility = Visibility.Visible;
                tarihfilterele_panel.Visibility = Visibility.Hidden;
                btn_tumunutemizle.IsEnabled = true;
            }
            else
            {
                barkodekle_panel.Visibility = Visibility.Hidden;
                tarihfilterele_panel.Visibility = Visibility.Visible;
                btn_tumunutemizle.IsEnabled = false;
            }
        }

        /// <summary>
        /// Sends one print call per selected row to the configured barcode printer using the chosen
        /// template. With an empty list, nothing is sent.
        /// </summary>
        private void btn_barkod_yazdır_my_Click(object sender, EventArgs e)
        {
            if (genelliste.Count > 0)
            {
                foreach (var item in genelliste.Where(a => a.Secili))
                {
                    if (item is StokListesiTemp)
                    {
                        StokListesiTemp sl = item;


                        string yaziciAdi = TerminalAyar.BarkodYazici;
                        MX_BarkodSablon secili_format = ComboPrinterFormat.SelectedItem as MX_BarkodSablon;

                        // Turkish characters in the name are replaced before printing. Prices and
                        // VAT are passed as their default ToString text.
                        BarkodYazdir.BarkodTanimlari barkod = new BarkodYazdir.BarkodTanimlari
                        {
                            Name = TurkceKarakter.ReplaceTurksihEnglishCharacter(sl.StokKartiView.Name),
                            Code = sl.StokKartiView.Code,
                            Barcode1 = sl.StokKartiView.Barcode1,
                            Kdv = sl.StokKartiView.Vat.ToString(),
                            Price1 = sl.StokKartiView.Price1.ToString(),
                            Price2 = sl.StokKartiView.Price2.ToString(),
                            Price3 = sl.StokKartiView.Price3.ToString(),
                            Price4 = sl.StokKartiView.Price4.ToString(),
                        };

                        // Null text fields become empty strings, so the template always receives a
                        // value.
                        barkod.AltBirim1 = sl.StokKartiView.altBirim1 == null ? "" : sl.StokKartiView.altBirim1;
                        barkod.AltBirim2 = sl.StokKartiView.altBirim2 == null ? "" : sl.StokKartiView.altBirim2;
                        barkod.AltBirim3 = sl.StokKartiView.altBirim3 == null ? "" : sl.StokKartiView.altBirim3;
                        barkod.Mensei = sl.StokKartiView.Mensei == null ? "" : sl.StokKartiView.Mensei;

                        barkod.AnaBirimFiyat = sl.StokKartiView.AnaBirimFiyat.HasValue ? sl.StokKartiView.AnaBirimFiyat.ToString() : "";
                        // An unset price-change date becomes an empty string. A set date is
                        // formatted as day/month/year.
                        barkod.FiyatSonDegisimTarihi = sl.StokKartiView.FiyatDegisimTarihi.HasValue ? string.Format("{0:dd/MM/yyyy}", sl.StokKartiView.FiyatDegisimTarihi.Value) : "";

                        // The copy count is passed as the raw text of the box, without any
                        // conversion.
                        barkod.Amount = txt_Printer_Adet.Text;

                        BarkodYazdir.UrunFormatliBarkodYazdir(yaziciAdi, secili_format, barkod);

                    }
                }
            }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {

        }

        private void chbTumunuSec_Checked(object sender, RoutedEventArgs e)
        {
            // Ticks every row in genelliste, including rows hidden by the grid filter. RefreshData
            // makes the grid redraw the checkboxes.
            foreach (var item in genelliste)
            {
                item.Secili = true;
            }
            grid.RefreshData();
        }

        private void chbTumunuSec_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unticks every row in genelliste, filtered rows included, so print and
            // delete-selected will skip them all.
            foreach (var item in genelliste)
            {
                item.Secili = false;
            }
            grid.RefreshData();
        }
    }
}
