/*
 * Shows stock movement rows, or the lines of one order, in a grid; loads them on a background
 * task, filters them by date in memory, deletes some row types and fills the grid's footer totals.
 * The constructor arguments choose which rows are loaded. Loaded binds the hotkeys and starts the
 * first load. ListeDoldur stores the loaded rows in both liste and genelliste and binds the grid.
 * The date filter always starts again from genelliste. Refresh and delete both reload through
 * ListeDoldur, and the footer totals are computed from whatever list the grid is bound to at that
 * moment.
 */
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using VelteRel.Wpf;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Pages
{
    public partial class StokHareketleriPage : UserControl
    {
        /// <summary>
        /// Limits the rows to one stock card when set; when null, the constructor hides the footer
        /// totals.
        /// </summary>
        public int? StokLogicalRef { get; set; }
        public int? CariLogicalRef { get; set; }
        /// <summary>
        /// Filters by invoice when set; it is fixed when the page is built.
        /// </summary>
        private readonly int? InvoiceRef;
        private readonly StokHareketIslemTuru? _stokHareketIslemTuru;
        /// <summary>
        /// When set, the page lists and deletes the order's lines instead of stock movements, and
        /// every other filter is ignored.
        /// </summary>
        private readonly int? _siparisId;
        /// <summary>
        /// Focused row handle saved by refresh and restored after each load; it is 0 on the first
        /// load.
        /// </summary>
        private int index;
        public StokHareketleriPage(int? _StokLogicalRef,int? _CariLogiclaref = null, int? _invoiceRef = null, StokHareketIslemTuru? stokHareketIslemTuru = null, int? siparisId = null)
        {
            InitializeComponent();
            this.StokLogicalRef = _StokLogicalRef;
            this.CariLogicalRef = _CariLogiclaref;
            this.InvoiceRef = _invoiceRef;
            _stokHareketIslemTuru = stokHareketIslemTuru;
            _siparisId = siparisId;
            Loaded += StokHareketleriPage_Loaded;
            // Each FindIndex must find its summary item in the grid, because ElementAt(-1) throws
            // ArgumentOutOfRangeException.
            if (StokLogicalRef == null)
            {
                grid.TotalSummary.ElementAt(grid.TotalSummary.FindIndex(a => a.FieldName == "ToplamCikan")).Visible = false;
                grid.TotalSummary.ElementAt(grid.TotalSummary.FindIndex(a => a.FieldName == "ToplamGiren")).Visible = false;
                grid.TotalSummary.ElementAt(grid.TotalSummary.FindIndex(a => a.FieldName == "Kalan")).Visible = false;
                grid.TotalSummary.ElementAt(grid.TotalSummary.FindIndex(a => a.FieldName == "ToplamSatinAlmaTutari")).Visible = false;
                grid.TotalSummary.ElementAt(grid.TotalSummary.FindIndex(a => a.FieldName == "ToplamSatisTutari")).Visible = false;
                grid.TotalSummary.ElementAt(grid.TotalSummary.FindIndex(a => a.FieldName == "KalanOrtalamaDeger")).Visible = false;
            }
        }

        /// <summary>
        /// Full result of the last load, kept so the date filter can start again without reloading.
        /// </summary>
        private List<StokHareket> genelliste = new List<StokHareket>();
        private List<StokHareket> liste = new List<StokHareket>();
        private void StokHareketleriPage_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress hotkey = new HotKeyPress();

            // ESC and F3 close the page and F5 refreshes it, through the handlers attached below.
            CommandBindings.AddRange(hotkey.HotKeyPressList());

            hotkey.ESC_Press += btn_kapat_my_Click;
            hotkey.F3_Press += btn_kapat_my_Click;
            hotkey.F5_Press += btn_yenile_my_Click;

            ListeDoldur();
        }

        private async void ListeDoldur()
        {
            VelteRel.Wpf.Classes.Genel.LoadingPanelOpen();
            // Only the fetch runs off the UI thread. All grid access happens after the await, back
            // on the UI thread.
            await System.Threading.Tasks.Task.Factory.StartNew
            (() =>
        {
            liste = ListeGetir();
            });
            VelteRel.Wpf.Classes.Genel.LoadingPanelClose();

            // Both fields now point to the same list instance.
            genelliste = liste;

            grid.ItemsSource = liste;
            grid.RefreshData();
            // Restores the row that was focused before a refresh.
            grid.View.FocusedRowHandle = index;

        }
        /// <summary>
        /// An order's lines when the page was opened for an order; otherwise the stock lines that
        /// match every ref and type the page was given (a null one does not filter).
        /// </summary>
        private List<StokHareket> ListeGetir()
        {
            if (_siparisId != null)
            {
                // Copied into a local so the predicate captures a plain int rather than the field.
                int siparisId = _siparisId.Value;
                // Each order line is converted into a StokHareket so the grid, the totals and the
                // delete code can work with one row type.
                return new BLL.View.SiparisHareketView().TumListe(a => a.OrficheRef == siparisId).Select(a => Prosess.EntityCopyToEntity2<StokHareket>(a)).ToList();
            }
            // Each null value means that filter is skipped. For example, stokRef 5 with the others
            // null returns every movement of item 5 for any card, invoice or type. The enum is
            // cast to int? so it can be compared with IslemTuru.
            int? stokRef = StokLogicalRef, cariRef = CariLogicalRef, faturaRef = InvoiceRef, islemTuru = (int?)_stokHareketIslemTuru;
            return new BLL.View.StokHareketView().TumListe(a => (stokRef == null || a.ItemsRef == stokRef) && (cariRef == null || a.CLCardRef == cariRef)
                && (faturaRef == null || a.InvoiceRef == faturaRef) && (islemTuru == null || a.IslemTuru == islemTuru));
        }
        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            // Each click filters genelliste again, so an earlier date filter does not narrow the
            // next one.
            List<StokHareket> result = genelliste;
            var baslangic = date_baslangic.EditValue == null ? (DateTime?)null : DevExpress.Xpf.Editors.Helpers.ObjectToDateTimeConverter.TryConvertToDateTime(date_baslangic.EditValue);
            var bitis = date_bitis.EditValue == null ? (DateTime?)null : DevExpress.Xpf.Editors.Helpers.ObjectToDateTimeConverter.TryConvertToDateTime(date_bitis.EditValue);
            // Both bounds are inclusive and are compared with ToSadeceTarih of each row's date.
            // Example: start null and end 31 March keeps rows up to and including 31 March.
            if (baslangic == null)
            {
                // When both dates are null this still runs, and the lifted comparison with null
                // matches no row; the block further down then restores the full list.
                result = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() <= bitis).ToList();
            }
            else if (bitis == null)
            {
                result = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= baslangic).ToList();
            }
            // Covers the case where both bounds are set; the if/else above handles only the cases
            // where one of them is missing.
            if (baslangic != null && bitis != null)
            {
                result = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= baslangic && a.IslemTarihi.Value.ToSadeceTarih() <= bitis).ToList();
            }
            if (baslangic == null && bitis == null)
            {
                result = genelliste;
            }
            grid.ItemsSource = result;
            grid.RefreshData();
        }

        /// <summary>
        /// Bound to ESC, F3 and the close button.
        /// </summary>
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                // The cast throws when the host is not a JalmevexPopup, and Close throws when
                // there is no window. In both cases the active tab is closed instead.
                JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
                popup.Close();
            }
            catch (Exception)
            {

                VelteRel.Wpf.Classes.Genel.AktifTabKapat();
            }

        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            // Builds the titled report from the grid.
            Classes.Genel.RaporOlustur(grid, "STOK HAREKETLERİ RAPORU", true);
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // Saves the focused row before the reload so ListeDoldur can restore it.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();

        }

        private async void btn_sil_my_Click(object sender, EventArgs e)
        {
            // Does nothing when no StokHareket row is selected.
            var item = grid.SelectedItem as StokHareket;
            if (item != null)
            {
                VelteRel.Wpf.Classes.Genel.LoadingPanelOpen();
                await System.Threading.Tasks.Task.Factory.StartNew
                    (() =>
                    {
                        // Hareket_LogicalRef is used as the key for both tables. Order lines are
                        // deleted without a log entry.
                        if (_siparisId != null)
                        {
                            new BllSiparisHareketleri().Sil(a => a.LogicalRef == item.Hareket_LogicalRef);
                        }
                        else
                        {
                            new BllStokHareketleri().Sil(a => a.LogicalRef == item.Hareket_LogicalRef);
                            // Only these three movement types get a log entry. The entry records
                            // the row and its Tutar under the current user.
                            if (item.IslemTuru == (int)StokHareketIslemTuru.SayimSonucuGiren)
                            {
                                MX_001_LOG log = new BllLog().Log_Olustur(LogIslemTuru.SayimSonucuGirilenSilme, item.Tutar, item, "SAYIM SONUCU GİREN SİLME İŞLEMİ", Genel.AktifKullanici());
                                new BllLog().LogEkle(new List<MX_001_LOG>() { log });
                            }
                            if (item.IslemTuru == (int)StokHareketIslemTuru.SayimSonucuCikan)
                            {
                                MX_001_LOG log = new BllLog().Log_Olustur(LogIslemTuru.SayimSonucuCikanSilme, item.Tutar, item, "SAYIM SONUCU ÇIKAN SİLME İŞLEMİ", Genel.AktifKullanici());
                                new BllLog().LogEkle(new List<MX_001_LOG>() { log });
                            }
                            if (item.IslemTuru == (int)StokHareketIslemTuru.DogrudanGiris)
                            {
                                MX_001_LOG log = new BllLog().Log_Olustur(LogIslemTuru.DogrudanGirilenSilme, item.Tutar, item, "DOĞRUDAN STOK GİRİŞİ SİLME İŞLEMİ", Genel.AktifKullanici());
                                new BllLog().LogEkle(new List<MX_001_LOG>() { log });
                            }
                        }
                    });
                // The panel is closed and the message is shown only after the background delete
                // has finished.
                VelteRel.Wpf.Classes.Genel.LoadingPanelClose();
                JalmevexMessageBox.Information("İşlem Tamamlandı");

                // Reloads through refresh, so the focused row index is kept.
                this.btn_yenile_my_Click(sender, e);
            }
        }

        /// <summary>
        /// Keeps the delete button in step with the types handled in the delete handler: every line
        /// in order mode, and only the three logged types otherwise. When the selection becomes
        /// null, the button keeps its previous state.
        /// </summary>
        private void grid_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
            var item = grid.SelectedItem as StokHareket;
            if (item != null)
            {
                if (_siparisId != null)
                {
                    btn_sil.IsEnabled = true;

                }
                else
                {

                    if (item.IslemTuru == (int)StokHareketIslemTuru.SayimSonucuCikan || item.IslemTuru == (int)StokHareketIslemTuru.SayimSonucuGiren || item.IslemTuru == (int)StokHareketIslemTuru.DogrudanGiris)
                    {
                        btn_sil.IsEnabled = true;
                    }
                    else
                    {


                        btn_sil.IsEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// The grid calls this for each custom total item and each processing stage, and every call
        /// recomputes all six values from the list currently bound. After a date filter, the totals
        /// therefore describe only the filtered rows.
        /// </summary>
        private void grid_CustomSummary(object sender, DevExpress.Data.CustomSummaryEventArgs e)
        {
            decimal ToplamGiren = 0, ToplamCikan = 0, Kalan = 0, ToplamSatinAlmaTutari = 0, ToplamSatisTutari = 0, KalanOrtalamaDeger = 0;
            var items = grid.ItemsSource as List<StokHareket>;
            if (items != null)
            {
                // Sign 1 marks incoming rows and Sign 0 outgoing ones. Null quantities add
                // nothing, and an empty list gives 0.
                ToplamGiren = items.Where(a => a.Sign == 1).Sum(a => a.Miktar) ?? 0;
                ToplamCikan = items.Where(a => a.Sign == 0).Sum(a => a.Miktar) ?? 0;
                Kalan = ToplamGiren - ToplamCikan;
                ToplamSatinAlmaTutari = Math.Round(items.Where(a => a.Sign == 1).Sum(a => a.Tutar), 4, MidpointRounding.AwayFromZero);
                ToplamSatisTutari = Math.Round(items.Where(a => a.Sign == 0).Sum(a => a.Tutar), 4, MidpointRounding.AwayFromZero);
                // Values what is left at the average outgoing price. Example: outgoing quantity 10
                // for an amount of 250 and a remainder of 4 gives 250 / 10 * 4 = 100. It is 0 when
                // nothing has gone out, so the division is never by zero.
                KalanOrtalamaDeger = ToplamCikan != 0 ? Math.Round((ToplamSatisTutari / ToplamCikan) * Kalan, 2, MidpointRounding.AwayFromZero) : 0;
            }
            // A value is given only at the Finalize stage. If the bound source is not a
            // List<StokHareket>, no total is set.
            if (e.IsTotalSummary && ((DevExpress.Xpf.Grid.GridSummaryItem)e.Item).FieldName == "ToplamGiren")
            {
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                {
                    if (items != null)
                        e.TotalValue = ToplamGiren;
                }
            }
            if (e.IsTotalSummary && ((DevExpress.Xpf.Grid.GridSummaryItem)e.Item).FieldName == "ToplamCikan")
            {
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                {
                    if (items != null)
                        e.TotalValue = ToplamCikan;
                }
            }
            if (e.IsTotalSummary && ((DevExpress.Xpf.Grid.GridSummaryItem)e.Item).FieldName == "Kalan")
            {
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                {
                    if (items != null)
                        e.TotalValue = Kalan;
                }
            }
            if (e.IsTotalSummary && ((DevExpress.Xpf.Grid.GridSummaryItem)e.Item).FieldName == "ToplamSatinAlmaTutari")
            {
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                {
                    if (items != null)
                        e.TotalValue = ToplamSatinAlmaTutari;
                }
            }
            if (e.IsTotalSummary && ((DevExpress.Xpf.Grid.GridSummaryItem)e.Item).FieldName == "ToplamSatisTutari")
            {
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                {
                    if (items != null)
                        e.TotalValue = ToplamSatisTutari;
                }
            }
            if (e.IsTotalSummary && ((DevExpress.Xpf.Grid.GridSummaryItem)e.Item).FieldName == "KalanOrtalamaDeger")
            {
                if (e.SummaryProcess == DevExpress.Data.CustomSummaryProcess.Finalize)
                {
                    if (items != null)
                        e.TotalValue = KalanOrtalamaDeger;
                }
            }

        }
    }

}
