/*
 * Lists the invoices of the document kinds given to the constructor, filtered by a sale-date
 * range, and lets the user add, edit, delete, print and inspect them. On load the page sets
 * default dates, chooses which add or receipt button to show, and calls ListeDoldur. ListeDoldur
 * rebuilds the shared predicate, counts the matching records to size the DataPager, then calls
 * getList. getList loads either one page of 100 rows or the whole list on a background task and
 * binds the result to the grid. The predicate and index fields carry state between these calls, so
 * the filter must be rebuilt before getList reads it.
 */
using DevExpress.XtraReports.UI;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.MyType;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
using LinqKit;
using VelteRel.Wpf.Popup;
using VelteRel.Wpf.ReportDesingerClass;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Pages
{
    public partial class FaturalarPage : UserControl
    {
        /// <summary>
        /// Document kinds the list is restricted to; on load the first of sales, purchase or retail
        /// found here decides which extra button is shown.
        /// </summary>
        public List<FaturaBelgeTurleri> FaturaBelgeTurleris { get; set; }

        /// <summary>
        /// Kind passed to the new-invoice page; it stays null unless the kinds include sales or
        /// purchase invoices, and then the add handler does nothing.
        /// </summary>
        FaturaBelgeTurleri? tur = null;

        List<Fatura> genelliste = new List<Fatura>();
        /// <summary>
        /// Captured from Genel on load and passed on to receipt printing together with
        /// TerminalAyar.
        /// </summary>
        MX_Parameters parameters = null;
        public Sign Sign { get; set; }
        TerminalAyar TerminalAyar;

        public FaturalarPage(List<FaturaBelgeTurleri> _faturaBelgeTurleris)
        {
            FaturaBelgeTurleris = _faturaBelgeTurleris;
            InitializeComponent();
            // Setup waits for Loaded, so hot keys, default dates and the first query run when the
            // control is loaded, not when it is constructed.
            this.Loaded += FaturalarPage_Loaded;
        }

        private void FaturalarPage_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress hotkeypress = new HotKeyPress();
            this.CommandBindings.AddRange(hotkeypress.HotKeyPressList());
            // ESC and F3 both close the page, and F5 refreshes while keeping the focused row.
            hotkeypress.ESC_Press += btn_kapat_my_Click;
            hotkeypress.F3_Press += btn_kapat_my_Click;
            hotkeypress.F5_Press += btn_yenile_my_Click;
            // The default range is the last seven days up to now; the filter compares the sale
            // date with its time removed against both bounds.
            date_baslangic.EditValue = DateTime.Now.AddDays(-7);
            date_bitis.EditValue = DateTime.Now;
            btn_fatura_ekle.Visibility = Visibility.Collapsed;
            btn_fis_bas.Visibility = Visibility.Collapsed;

            parameters = Genel.Parametreler;
            TerminalAyar = Genel.TerminalAyar;
            // The checks run in order: sales, then purchase, then retail. If the kinds hold both
            // sales and retail receipts, only the add button shows and tur becomes sales.
            if (FaturaBelgeTurleris.Contains(FaturaBelgeTurleri.SatisFaturasi))//Satış Faturaları
            {
                tur = FaturaBelgeTurleri.SatisFaturasi;// 2;
                btn_fatura_ekle.Visibility = Visibility.Visible;
            }
            else if (FaturaBelgeTurleris.Contains(FaturaBelgeTurleri.MalAlimFaturasi))  //Alış Faturaları
            {
                tur = FaturaBelgeTurleri.MalAlimFaturasi;//4;
                btn_fatura_ekle.Visibility = Visibility.Visible;
            }
            else if (FaturaBelgeTurleris.Contains(FaturaBelgeTurleri.PerakendeSatisFisi))  //Fiş
            {
                btn_fis_bas.Visibility = Visibility.Visible;
            }
            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;

            ListeDoldur();
        }
        /// <summary>
        /// top is the page size and skip the number of rows before the page; when paging is off
        /// both are ignored and every matching invoice is loaded.
        /// </summary>
        private async void getList(int top, int skip)
        {
            Genel.LoadingPanelOpen();
            // The radio state is read here on the UI thread because WPF controls cannot be read
            // from the worker task below; the predicate field is read inside the task as
            // ListeDoldur last left it.
            bool SayfalamaDurumu = radioButton_Sayfalama_Aktif.IsChecked.Value;
            List<Fatura> liste = new List<Fatura>();
            await Task.Factory.StartNew(() =>
            {
                if (SayfalamaDurumu)
                {
                    liste = new FaturalarView().TumListeTopSkip(top, skip, predicate)
                    .OrderByDescending(a => a.FaturaId).ToList();
                }
                else
                {
                    liste = new FaturalarView().TumListe(predicate)
                    .OrderByDescending(a => a.FaturaId).ToList();

                }
            });

            // After the await the method is back on the UI thread, so the grid can be bound here.
            // The focused row is restored from the index field, which stays -1 until a refresh
            // stores the current row.
            Genel.LoadingPanelClose();
            grid.ItemsSource = liste;
            grid.RefreshData();
            grid.View.FocusedRowHandle = index;
        }



        private void DataPager_PageIndexChanged(object sender, DevExpress.Xpf.Editors.DataPager.DataPagerPageIndexChangedEventArgs e)
        {
            // An OldValue of -1 means the pager had no page before, and ListeDoldur loads the
            // first page itself in that case. Otherwise page n skips n*100 rows; for example
            // NewValue 2 skips 200.
            if (e.OldValue != -1)
            {
                int Top = 100;
                int Skip = e.NewValue * 100;
                getList(Top, Skip);
            }
        }

        /// <summary>
        /// Starts as an always-true filter; ListeDoldur replaces it before each load and getList
        /// reads it from the background task.
        /// </summary>
        Expression<Func<MX_001_INVOICE, bool>> predicate = PredicateBuilder.True<MX_001_INVOICE>();
        private void ListeDoldur()
        {
            // Reset first so conditions from an earlier search do not pile up on the new ones.
            predicate = PredicateBuilder.True<MX_001_INVOICE>();

            DateTime? baslangic = date_baslangic.EditValue == null ? (DateTime?)null : ((DateTime)date_baslangic.EditValue).ToSadeceTarih();
            DateTime? bitis = date_bitis.EditValue == null ? (DateTime?)null : ((DateTime)date_bitis.EditValue).ToSadeceTarih();
            // Keeps only invoices whose stored document kind, cast to the enum, is one of the
            // page's kinds.
            predicate = predicate.And(a => FaturaBelgeTurleris.Contains((FaturaBelgeTurleri)a.BelgeTuru));
            if (baslangic != null)
            {
                // A null bound adds no condition, so that side of the range stays open.
                predicate = predicate.And(a => DbFunctions.TruncateTime(a.SatisTarihi.Value) >= baslangic);
            }
            if (bitis != null)
            {
                predicate = predicate.And(a => DbFunctions.TruncateTime(a.SatisTarihi.Value) <= bitis);
            }
            // This local shadows the index field: it is the pager's current page (-1 when none),
            // while the field holds the grid's focused row.
            int index = DataPager.ActualPageIndex;
            int count = new BllFaturalar().Count(predicate);
            // With PageSize 1, each pager item stands for one page of 100 rows. For example, 250
            // records give 3 pages, 300 give 3, and 0 or 40 give 1.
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
            // The page is loaded here only when there was no page yet or the page index stayed the
            // same after ItemCount was set. Any other change is left to
            // DataPager_PageIndexChanged, so each search loads once.
            if (index == -1 || index == DataPager.ActualPageIndex)
            {
                // For example, page index 2 skips the first 200 rows.
                int Skip = index == -1 ? 0 : index * 100;
                getList(100, Skip);
            }
        }
        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            ListeDoldur();
        }
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                // When the page is hosted in a JalmevexPopup, the popup is closed. Otherwise the
                // cast or Close throws, and the active tab is closed instead.
                var pop = (JalmevexPopup)Window.GetWindow(this);
                pop.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }
        /// <summary>
        /// Deletion runs in this order on a background task: stock movements of the invoice,
        /// matching account movements, the invoice row, then a log entry.
        /// </summary>
        private async void btn_sil_my_Click(object sender, EventArgs e)
        {
            // Nothing happens when no row is selected or the user declines the confirmation.
            var item = grid.SelectedItem as Fatura;
            if (item != null)
            {
                bool result = JalmevexMessageBox.Confirm("Silmek İstiyormusunuz?");
                if (result)
                {
                    Genel.LoadingPanelOpen();
                    Task Sil = Task.Factory.StartNew(() =>
                    {
                        // Stock movements are tied to the invoice by InvoiceRef equal to the grid
                        // row's FaturaId.
                        foreach (var Stlines in new BllStokHareketleri().GetAll(a => a.InvoiceRef == item.FaturaId))
                        {
                            new BllStokHareketleri().Sil(Stlines);
                        }
                        // Account movements are matched by document number and by the movement
                        // type for this document kind. Sales uses ToptanSatis, purchase uses
                        // MalAlis, and retail uses PerakendeSatis.
                        if (item.BelgeTuru == (int)FaturaBelgeTurleri.SatisFaturasi)
                        {
                            //musteri((Satış Faturasi => alacak) )
                            foreach (var cariline in new BLLCariHareketler().GetAll(a => a.IslemCode == item.BelgeNo && a.IslemTuru == (int)CariHareketIslemTuru.ToptanSatis))
                            {
                                new BLLCariHareketler().Sil(cariline);
                            }
                        }
                        else if (item.BelgeTuru == (int)FaturaBelgeTurleri.MalAlimFaturasi)
                        {
                            //Tedarikci(Alış Faturasi => borçlandırma) 
                            foreach (var cariline in new BLLCariHareketler().GetAll(a => a.IslemCode == item.BelgeNo && a.IslemTuru == (int)CariHareketIslemTuru.MalAlis))
                            {
                                new BLLCariHareketler().Sil(cariline);
                            }
                        }
                        else if (item.BelgeTuru == (int)FaturaBelgeTurleri.PerakendeSatisFisi)
                        {
                            //Kasa(Satış Faturasi => Giris)
                            foreach (var cariline in new BLLCariHareketler().GetAll(a =>
                            a.IslemCode == item.BelgeNo && a.IslemTuru == (int)CariHareketIslemTuru.PerakendeSatis))
                            {
                                new BLLCariHareketler().Sil(cariline);
                            }
                        }
                        // The grid's FaturaId is the invoice's LogicalRef, so this removes the
                        // invoice itself after its dependent rows are gone.
                        new BllFaturalar().Sil(a => a.LogicalRef == item.FaturaId);
                        // The log stores the net total, the deleted row and the current user.
                        var log = new BllLog().Log_Olustur(LogIslemTuru.FaturaSilme, item.NetToplam, item, "FATURA SİLME İŞLEMİ", Genel.AktifKullanici());
                        new BllLog().LogEkle(new List<MX_001_LOG>() { log });
                    });
                    try
                    {
                        // Awaiting inside the try brings any exception from the task back here,
                        // where it is shown as an alert.
                        await Sil;
                    }
                    catch (Exception ex)
                    {
                        Genel.LoadingPanelClose();
                        JalmevexMessageBox.Alert(ex.Message);
                        // The list is reloaded on failure too, so the grid shows whatever rows
                        // remain.
                        ListeDoldur();
                        return;
                    }
                    Genel.LoadingPanelClose();
                    JalmevexMessageBox.Information("Silme İşlemi Tamamlandı");
                    ListeDoldur();
                }
            }
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = grid.SelectedItem as Fatura;
            if (item != null)
            {
                // The main window is dimmed to 0.9 while the modal popup is open and restored when
                // ShowDialog returns.
                var parent = (AnaMenu)Window.GetWindow(this);
                parent.Opacity = 0.9;
                // Opens the stock movements filtered to this invoice's id.
                JalmevexPopup a = new JalmevexPopup(new StokHareketleriPage(null, null, item.FaturaId))
                { Baslik = item.BelgeNo + " Faturalı Stok Hareketi" };
                a.ShowDialog();
                parent.Opacity = 1;
            }
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            var item_fatura = grid.SelectedItem as Fatura;
            if (item_fatura != null)
            {
                // The invoice is read again from the database by LogicalRef for the fields the
                // report needs beyond the grid row.
                var invoice = new BllFaturalar().FirstorDefault(a => a.LogicalRef == item_fatura.FaturaId);

                var cari = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == invoice.CardRef);
                // Lines are read untracked with their item and unit included, so the report can
                // read item code, name, barcode and unit name.
                var fatura_satirlari = new BllStokHareketleri()
                                       .GetAll_AsNoTracking(a => a.InvoiceRef == invoice.LogicalRef,
                                                            null,
                                                            a => a.MX_001_ITEMS,
                                                            a => a.MX_001_ITEMS.MX_001_Birim)
                                       .ToList();

                XtraReport fa = new XtraReport();
                FaturaDesingerModelCollection FaturaDesingerModelCollection = new FaturaDesingerModelCollection();
                ReportData ReportData = new ReportData();
                // When no account matches, the null-conditional reads leave the account fields
                // null.
                ReportData.FaturaBilgi.Adres = cari?.Addr1;
                ReportData.FaturaBilgi.CariAdi = cari?.Definition_;
                ReportData.FaturaBilgi.CariCode = cari?.Code;
                // The issue date is the day of printing, not the invoice date.
                ReportData.FaturaBilgi.DuzenlemeTarihi = (DateTime.Now).Date.ToShortDateString();
                ReportData.FaturaBilgi.FaturaTarihSaati = invoice.SatisTarihi.ToString();
                ReportData.FaturaBilgi.Il = cari?.Country;
                ReportData.FaturaBilgi.Telefon = cari?.TelNumber;
                ReportData.FaturaBilgi.VadeTarihi = invoice.VadeTarihi == null ? null : ((DateTime)invoice.VadeTarihi).Date.ToShortDateString();
                ReportData.FaturaBilgi.VergiDairesi = cari?.TaxOf;
                ReportData.FaturaBilgi.VergiNo = cari?.TaxNumber;
                // The balance is set only when an account was found.
                if (cari != null)
                    ReportData.FaturaBilgi.CariSonBakiye = cari.Bakiyesi.ToPara();
                ReportData.FaturaBilgi.Aciklama = invoice.Text;

                foreach (var satir in fatura_satirlari)
                {
                    ReportData.FaturaUruns.Add(new FaturaUrun()
                    {
                        UrunCode = satir.MX_001_ITEMS?.Code,
                        Birim = satir.MX_001_ITEMS?.MX_001_Birim?.BirimName,
                        BirimFiyati = satir.BirimFiyat.GetValueOrDefault(),
                        UrunAdi = satir.MX_001_ITEMS?.Name,
                        KdvOrani = "%" + satir.KdvOran.ToString(),
                        Iskonto = "%" + satir.IskontoOran1.ToString(),
                        Miktar = satir.Miktar.HasValue ? satir.Miktar.Value.ToString() : null,
                        AraTutar = satir.AraTutar.GetValueOrDefault(),
                        Tutar = satir.Tutar.GetValueOrDefault(),
                        Barkod1 = satir.MX_001_ITEMS?.Barcode1
                    });
                }
                ReportData.FaturaAltToplamlar.AraToplam = invoice.AraToplam;
                // Total discount is the sum of the line discounts plus the invoice-level discount;
                // for example lines of 5 and 10 with 15 on the invoice give 30.
                ReportData.FaturaAltToplamlar.ToplamIndirim = fatura_satirlari.Sum(a => a.IskontoTutar) + invoice.FaturaIskontoTutar;
                ReportData.FaturaAltToplamlar.KdvToplam = invoice.Kdv;
                ReportData.FaturaAltToplamlar.GenelToplam = invoice.NetToplam;
                // The amount in words is built from the grand total, using zero when that total is
                // null.
                ReportData.FaturaBilgi.YaziylaTutar = Genel.ParaToYazi(ReportData.FaturaAltToplamlar.GenelToplam.GetValueOrDefault());

                // The report's data source holds this single invoice, and its FaturaUruns list
                // feeds the detail rows.
                FaturaDesingerModelCollection.Add(ReportData);

                try
                {
                    // The layout file is loaded by relative path; a failure in loading or in the
                    // preview is shown as an alert.
                    fa.LoadLayout("faturataslak.repx");
                    fa.DataSource = FaturaDesingerModelCollection;
                    fa.DataMember = "FaturaUruns";
                    ReportPrintTool printTool = new ReportPrintTool(fa);
                    printTool.ShowPreviewDialog();
                }
                catch (Exception ex)
                {
                    JalmevexMessageBox.Alert(ex.Message);
                }
            }
        }

        /// <summary>
        /// Focused row handle stored by refresh and applied by getList after the next load; it is
        /// not reset afterward.
        /// </summary>
        int index = -1;
        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // Reached from the refresh button and from F5, so the same row is refocused after
            // reloading.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        private void btn_fatura_duzelt_Click(object sender, RoutedEventArgs e)
        {
            var item = grid.SelectedItem as Fatura;
            if (item != null)
            {
                var parent = (AnaMenu)Window.GetWindow(this);
                parent.Opacity = 0.9;

                // Opens the entry page on the selected invoice in a modal popup titled with its
                // document number.
                JalmevexPopup a = new JalmevexPopup(new FaturaGirisiPage(null, item, true)) { Baslik = item.BelgeNo + " Nolu Fatura Detayı" };
                a.ShowDialog();
                parent.Opacity = 1;
            }
        }

        private void grid_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {

        }

        private void btn_fatura_taslak_Copy_my_Click(object sender, EventArgs e)
        {
            // Opens the report designer as a separate, non-modal window.
            ReportDesinger pgs = new ReportDesinger();
            pgs.Show();
        }

        private void btn_fatura_ekle_Click(object sender, RoutedEventArgs e)
        {
            // Only sales or purchase lists set tur; for other kinds this button stays hidden and
            // the handler does nothing.
            if (tur.HasValue)
            {
                var parent = (AnaMenu)Window.GetWindow(this);
                parent.Opacity = 0.9;

                JalmevexPopup a = new JalmevexPopup(new FaturaGirisiPage(tur, null, true)) { Baslik = "Fatura Girişi" };
                a.ShowDialog();
                parent.Opacity = 1;
                // The list is reloaded after the popup closes so a newly entered invoice appears.
                ListeDoldur();
            }
        }

        private void radioButton_Sayfalama_Pasif_Checked(object sender, RoutedEventArgs e)
        {
            // Both radio handlers do the same: show the pager only when paging is on, then reload
            // from the pager's current page.
            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
            ListeDoldur();
        }

        private void radioButton_Sayfalama_Aktif_Checked(object sender, RoutedEventArgs e)
        {
            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked.Value ? Visibility.Visible : Visibility.Collapsed;
            ListeDoldur();
        }

        private void Contex_KarlilikDurumu_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            var item = grid.SelectedItem as Fatura;
            if (item != null)
            {
                var parent = (AnaMenu)Window.GetWindow(this);
                parent.Opacity = 0.9;

                // Shows the profitability popup for the selected invoice.
                JalmevexPopup a = new JalmevexPopup(new FaturaKarlilikDurumuPopup(item)) { Baslik = "Fatura Karlılık Durumu" };
                a.ShowDialog();
                parent.Opacity = 1;
            }
        }

        private void btn_fis_bas_my_Click(object sender, EventArgs e)
        {
            var item_fatura = grid.SelectedItem as Fatura;
            if (item_fatura != null)
            {
                // Prints a receipt for the selected invoice with the parameters and terminal
                // settings captured on load.
                Genel.FisBas(item_fatura.FaturaId, parameters, false, TerminalAyar);
            }
        }
    }
}
