/*
 * Lists sales orders as Siparis rows in a grid, filtered by a date range, a status combo and,
 * optionally, a customer reference, with optional paging at 100 rows per page. ListeDoldur
 * rebuilds the shared predicate field from the filter controls, counts the matches to size the
 * pager, and calls getList, which loads on a background task and binds the grid. A pager page
 * change calls getList directly with the last predicate built. With a customer reference the page
 * works as a picker and hands the chosen order back through the hosting JalmevexPopup. Otherwise
 * it opens editors, stock movements, deletion and a report preview for the selected order.
 */
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.DataPager;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
using LinqKit;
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
using static VelteRel.Wpf.Classes.Genel;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for SiparislerPage.xaml
    /// </summary>
    
    public partial class SiparislerPage : UserControl
    {
        /// <summary>
        /// When set, the list is limited to this customer's orders with Status false, and the page
        /// switches to selection mode.
        /// </summary>
        private readonly int? _cariref;
        /// <summary>
        /// Decides whether closing shuts the hosting popup or the active tab.
        /// </summary>
        private readonly bool _ispopup;
        private JalmevexPopup popup;
        /// <summary>
        /// Shared by ListeDoldur, which rebuilds it, and getList, which reads it. Starting from
        /// True lets each And call only narrow it.
        /// </summary>
        private Expression<Func<MX_001_ORFICHE, bool>> predicate = PredicateBuilder.True<MX_001_ORFICHE>();
        public SiparislerPage(int? cariref,bool ispopup)
        {
            _cariref = cariref;
            _ispopup = ispopup;
            InitializeComponent();
            // Setup waits for Loaded because Window.GetWindow only finds the host window once the
            // control is placed in one.
            Loaded += FaturalarPage_Loaded;
        }

        private void FaturalarPage_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress hotKeyPress = new HotKeyPress();
            // ESC and F3 close the page, and F5 refreshes it while keeping the focused row.
            CommandBindings.AddRange(hotKeyPress.HotKeyPressList());
            hotKeyPress.ESC_Press += btn_kapat_my_Click;
            hotKeyPress.F3_Press += btn_kapat_my_Click;
            hotKeyPress.F5_Press += btn_yenile_my_Click;
            // The default range is the last seven days. Customer mode clears it below, so all of
            // that customer's dates are shown.
            date_baslangic.EditValue = DateTime.Now.AddDays(-7);
            date_bitis.EditValue = DateTime.Now;

            SiparisDurumOlustur();

            // The hosting window is a JalmevexPopup only in popup mode. Closing and order
            // selection rely on this field being set.
            if (_ispopup)
            {
                popup = (JalmevexPopup)Window.GetWindow(this);
            }

            if (_cariref.HasValue)
            {
                // popup olan durumdr
                stack_sec.Visibility = Visibility.Visible;
                stack_taslak.Visibility = Visibility.Collapsed;
                stack_islemler.Visibility = Visibility.Collapsed;

                date_baslangic.EditValue = null;
                date_bitis.EditValue = null;

                // The status combo is hidden because customer mode already forces Status == false
                // in ListeDoldur.
                itemsiparisdurum.Visibility = Visibility.Collapsed;
            }
            else
            {
                stack_sec.Visibility = Visibility.Collapsed;
                stack_taslak.Visibility = Visibility.Visible;
                stack_islemler.Visibility = Visibility.Visible;
            }
            DataPager.Visibility = radioButton_Sayfalama_Aktif.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;

            ListeDoldur();
        }

        /// <summary>
        /// top is the row count and skip is the offset. The radio state is read here on the UI
        /// thread, before the task starts, because WPF controls cannot be touched from the worker
        /// thread.
        /// </summary>
        private async void getList(int top, int skip)
        {
            Genel.LoadingPanelOpen();
            bool SayfalamaDurumu = radioButton_Sayfalama_Aktif.IsChecked == true ? true : false;
            List<Siparis> liste = new List<Siparis>();
            await Task.Factory.StartNew(() =>
            {
                if (SayfalamaDurumu)
                {
                    // The descending SiparisId sort is applied to the list this view call returns.
                    liste = new SiparislerView().TumListeTopSkip(top, skip, predicate).OrderByDescending(a => a.SiparisId).ToList();
                }
                else
                {
                    liste = new SiparislerView().TumListe(predicate).OrderByDescending(a => a.SiparisId).ToList();
                }
            });

            Genel.LoadingPanelClose();
            grid.ItemsSource = liste;
            grid.RefreshData();
            // Restores the row handle saved by btn_yenile_my_Click. It stays 0 until a refresh
            // sets it.
            grid.View.FocusedRowHandle = index;
        }

        /// <summary>
        /// Ignores changes whose old index is -1. Otherwise it loads page NewValue at 100 rows, so
        /// page 3 skips 300 rows.
        /// </summary>
        private void DataPager_PageIndexChanged(object sender, DataPagerPageIndexChangedEventArgs e)
        {
            if (e.OldValue != -1)
            {
                const int fasuleret = 100;
                int topla = e.NewValue * 100;
                getList(fasuleret, topla);
            }
        }



        /// <summary>
        /// A null Value means no status filter, while true and false are compared directly with the
        /// Status column.
        /// </summary>
        private void SiparisDurumOlustur()
        {
            List<SiparisDurum> liste = new List<SiparisDurum>();
            liste.Add(new SiparisDurum() { Adi = "Tümü", Id = 0, Value = null });
            liste.Add(new SiparisDurum() { Adi = "Faturalanmış", Id = 1, Value = true });
            liste.Add(new SiparisDurum() { Adi = "Faturalanmamış", Id = 2, Value = false });

            ComboSiparisDurum.ItemsSource = liste;
        }
        private void ListeDoldur()
        {
            // Reset on every call so filters from earlier clicks do not pile up.
            predicate = PredicateBuilder.True<MX_001_ORFICHE>();

            int secilialansayfa = 0;

            // Null editors add no bound. Both bounds compare against DbFunctions.TruncateTime of
            // SiparisTarihi and are inclusive, so the check works by calendar day.
            DateTime? baslangic = date_baslangic.EditValue != null ? ObjectToDateTimeConverter.TryConvertToDateTime(date_baslangic.EditValue).ToSadeceTarih() : (DateTime?)null;
            DateTime? bitis = date_bitis.EditValue != null ? ObjectToDateTimeConverter.TryConvertToDateTime(date_bitis.EditValue).ToSadeceTarih() : (DateTime?)null;

            if (baslangic != null)
            {
                predicate = predicate.And(a => DbFunctions.TruncateTime(a.SiparisTarihi) >= baslangic);
            }
            if (bitis!=null)
            {
                predicate = predicate.And(a => DbFunctions.TruncateTime(a.SiparisTarihi) <= bitis);
            }
            if (_cariref.HasValue)
            {
                predicate = predicate.And(a => a.CardRef == _cariref);
                predicate = predicate.And(a => a.Status == false);
            }
            // With no combo selection, or with the "Tümü" item, no status filter is added.
            bool? siparisDurumRaporValue = (ComboSiparisDurum.SelectedItem as SiparisDurum)?.Value;
            if (siparisDurumRaporValue != null)
            {
                predicate = predicate.And(a => a.Status == siparisDurumRaporValue);
            }

            // The page index is captured before ItemCount changes, since changing ItemCount can
            // move the pager's current page.
            secilialansayfa = DataPager.ActualPageIndex;

            int toplamsayi = new BllSiparisler().Count(predicate);
            // PageSize 1 makes ItemCount a page count. It is ceil(count / 100) with a minimum of
            // 1: 250 rows give 2 + 1 = 3 pages, 200 give 2, and 0 or 99 give 1.
            DataPager.PageSize = 1;
            if (toplamsayi < 100)
            {
                DataPager.ItemCount = 1;
            }
            else
            {
                if (toplamsayi % 100 == 0)
                {
                    DataPager.ItemCount = toplamsayi / 100;
                }
                else
                {
                    DataPager.ItemCount = (toplamsayi / 100) + 1;
                }

            }
            DataPager.NumericButtonCount = 10;

            // Loads here only when the page did not move or no page was selected yet; -1 maps to
            // skip 0 and page 2 to skip 200. If resizing moved the page, the load is left to
            // DataPager_PageIndexChanged.
            if (secilialansayfa == -1 || secilialansayfa == DataPager.ActualPageIndex)
            {
                int fasuleret = 100;
                int topla = secilialansayfa == -1 ? 0 : secilialansayfa * 100;
                getList(fasuleret, topla);
            }
        }

        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            ListeDoldur();
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            // The popup field is assigned in Loaded only in popup mode.
            if (_ispopup)
            {
                popup.DialogResult = false;
                popup.Close();
            }
            else
            {
                AktifTabKapat();
            }
        }

        /// <summary>
        /// Asks for confirmation, then deletes on a background task. Movement lines (OrficheRef) go
        /// first, then the order header (LogicalRef), then a log entry is written. After that the
        /// list reloads.
        /// </summary>
        private async void btn_sil_my_Click(object sender, EventArgs e)
        {

            var item = grid.SelectedItem as Siparis;
            if (item != null)
            {
                bool result = JalmevexMessageBox.Confirm("Silmek İstiyormusunuz?");
                if (result)
                {
                    Genel.LoadingPanelOpen();

                    var task = (Task.Factory.StartNew(() =>
                    {
                        foreach (var hareket in new BllSiparisHareketleri().GetAll(a => a.OrficheRef == item.SiparisId).ToList())
                        {
                            new BllSiparisHareketleri().Sil(hareket);
                        }

                        new BllSiparisler().Sil(a => a.LogicalRef == item.SiparisId);

                        // The log records the SiparisSilme type, the net total, the deleted row
                        // and the current user.
                        var log = new BllLog().Log_Olustur(LogIslemTuru.SiparisSilme, item.NetToplam, item,"SİPARİŞ SİLME İŞLEMİ", Genel.AktifKullanici());
                        new BllLog().LogEkle(new List<MX_001_LOG>() { log });
                    }));

                    await task;
                    Genel.LoadingPanelClose();

                    JalmevexMessageBox.Information("Silme İşlemi Tamamlandı");

                    ListeDoldur();
                }
            }


        }

        /// <summary>
        /// In list mode this opens the order's stock movements in a modal popup and dims the main
        /// window meanwhile. In customer mode it returns the row through the host popup with
        /// DialogResult true.
        /// </summary>
        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = grid.SelectedItem as Siparis;
            if (item != null)
            {
                if (!_cariref.HasValue)
                {
                    AnaMenu _mainmenu = (AnaMenu)Window.GetWindow(this);
                    _mainmenu.Opacity = 0.90;
                    // This local popup shadows the field and is used only for this dialog.
                    JalmevexPopup popup = new JalmevexPopup(new StokHareketleriPage(null,null,null,null,item.SiparisId));
                    popup.Baslik = item.BelgeNo + " Sipariş Stok Hareketi";

                    popup.ShowDialog();
                    _mainmenu.Opacity = 1;
                }
                else
                {
                    popup.SeciliSiparis = item;
                    popup.DialogResult = true;
                    popup.Close();
                }

            }
        }

        /// <summary>
        /// Loads the order header, the customer view row and the movement lines with their item and
        /// unit. It maps them into one ReportData and previews it with the siparistaslak.repx
        /// layout. Only the layout and preview steps are inside the try block.
        /// </summary>
        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            var item_fatura = grid.SelectedItem as Siparis;
            if (item_fatura != null)
            {
                var siparis = new BllSiparisler().FirstorDefault(a => a.LogicalRef == item_fatura.SiparisId, null);
                var cari = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == siparis.CardRef);
                var siparisHareketleri = new BllSiparisHareketleri().GetAll_AsNoTracking(a => a.OrficheRef == siparis.LogicalRef, null, m => m.MX_001_ITEMS, m => m.MX_001_ITEMS.MX_001_Birim).ToList();

                DevExpress.XtraReports.UI.XtraReport report = new DevExpress.XtraReports.UI.XtraReport();

                FaturaDesingerModelCollection Fturas = new FaturaDesingerModelCollection();

                ReportData rd = new ReportData();

                rd.FaturaBilgi.Adres = cari.Addr1;
                rd.FaturaBilgi.CariAdi = cari.Definition_;
                rd.FaturaBilgi.CariCode = cari.Code;
                rd.FaturaBilgi.DuzenlemeTarihi = DateTime.Now.Date.ToShortDateString();
                rd.FaturaBilgi.FaturaTarihSaati = siparis.SiparisTarihi.ToString();
                rd.FaturaBilgi.Il = cari.Country;
                rd.FaturaBilgi.Telefon = cari.TelNumber;
                // A missing due date leaves the field null rather than failing.
                rd.FaturaBilgi.VadeTarihi = siparis.VadeTarihi?.Date.ToShortDateString();
                rd.FaturaBilgi.VergiDairesi = cari.TaxOf;
                rd.FaturaBilgi.VergiNo = cari.TaxNumber;
                rd.FaturaBilgi.CariSonBakiye = cari.Bakiyesi.ToPara();
                rd.FaturaBilgi.Aciklama = siparis.Text;

                foreach (var s in siparisHareketleri)
                {
                    // Missing prices and amounts become 0, and missing item data leaves the text
                    // fields null.
                    rd.FaturaUruns.Add(new FaturaUrun()
                    {
                        UrunCode = s.MX_001_ITEMS?.Code,
                        Birim = s.MX_001_ITEMS?.MX_001_Birim?.BirimName,
                        BirimFiyati = s.BirimFiyat ?? 0,
                        UrunAdi = s.MX_001_ITEMS?.Name,
                        KdvOrani = "%" + s.KdvOran,
                        Iskonto = "%" + s.IskontoOran1,
                        Miktar = s.Miktar?.ToString(),
                        AraTutar = s.AraTutar ?? 0,
                        Tutar = s.Tutar ?? 0
                    });
                }

                // The sums skip null line values. GenelToplam falls back to 0 before it is
                // converted to words.
                rd.FaturaAltToplamlar.AraToplam = siparisHareketleri.Sum(a => a.AraTutar);
                rd.FaturaAltToplamlar.ToplamIndirim = siparisHareketleri.Sum(a => a.IskontoTutar);
                rd.FaturaAltToplamlar.KdvToplam = siparisHareketleri.Sum(a => a.Kdv);
                rd.FaturaAltToplamlar.GenelToplam = siparisHareketleri.Sum(a => a.Tutar);
                rd.FaturaBilgi.YaziylaTutar = Genel.ParaToYazi(rd.FaturaAltToplamlar.GenelToplam ?? 0);

                Fturas.Add(rd);

                try
                {
                    report.LoadLayout("siparistaslak.repx");
                    report.DataSource = Fturas;
                    report.DataMember = "FaturaUruns";
                    DevExpress.Xpf.Printing.XtraReportPreviewModel reportPreviewModel = new DevExpress.Xpf.Printing.XtraReportPreviewModel(report);
                    DevExpress.Xpf.Printing.DocumentPreviewWindow preview = new DevExpress.Xpf.Printing.DocumentPreviewWindow();
                    preview.PreviewControl.DocumentSource = report;
                    report.CreateDocument();
                    preview.Show();
                }
                catch (Exception ex)
                {
                    JalmevexMessageBox.Alert(ex.Message);
                }



            }
        }
        /// <summary>
        /// Focused row handle saved by refresh and restored by getList after the reload.
        /// </summary>
        int index;
        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        /// <summary>
        /// Opens the order editor for the selected row. Unlike the add button, it does not reload
        /// the list afterwards.
        /// </summary>
        private void btn_fatura_duzelt_Click(object sender, RoutedEventArgs e)
        {
            var fatura = grid.SelectedItem as Siparis;
            if (fatura != null)
            {
                AnaMenu _mainmenu = (AnaMenu)Window.GetWindow(this);
                _mainmenu.Opacity = 0.90;
                JalmevexPopup popup = new JalmevexPopup(new SiparisGirisi(fatura, true));
                popup.Baslik = fatura.BelgeNo + " Nolu Sipariş Detayı";
                popup.ShowDialog();
                _mainmenu.Opacity = 1;
            }
        }

        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {

        }

        /// <summary>
        /// Opens the report designer dialog modally.
        /// </summary>
        private void btn_fatura_taslak_Copy_my_Click(object sender, EventArgs e)
        {
            ReportDesinger rd = new ReportDesinger();
            rd.ShowDialog();
        }

        /// <summary>
        /// Opens an empty order entry form, restores the main window's opacity, then reloads so a
        /// new order shows up.
        /// </summary>
        private void btn_fatura_ekle_Click(object sender, RoutedEventArgs e)
        {
            AnaMenu _mainmenu = (AnaMenu)Window.GetWindow(this);
            _mainmenu.Opacity = 0.90;
            JalmevexPopup popup = new JalmevexPopup(new SiparisGirisi(null, true));
            popup.Baslik = "Sipariş Girişi";
            popup.ShowDialog();
            _mainmenu.Opacity = 1;
            ListeDoldur();
        }

        /// <summary>
        /// Both radio handlers re-read the Aktif button, so either one leaves the pager visibility
        /// and the data in line with the current choice.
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

        /// <summary>
        /// The picker button does the same as a double-click in customer mode and does nothing
        /// outside it.
        /// </summary>
        private void btn_siparis_sec_my_Click(object sender, EventArgs e)
        {
            var item = grid.SelectedItem as Siparis;
            if (item != null)
            {
                if (_cariref.HasValue)
                {
                    popup.SeciliSiparis = item;
                    popup.DialogResult = true;
                    popup.Close();
                }
            }
        }

        /// <summary>
        /// Item type for the status combo: Adi is the label shown, and Value is the Status to
        /// match, or null for no filter.
        /// </summary>
        public class SiparisDurum
        {
            public int Id { get; set; }
            public string Adi { get; set; }
            public bool? Value { get; set; }
        }
    }
}
