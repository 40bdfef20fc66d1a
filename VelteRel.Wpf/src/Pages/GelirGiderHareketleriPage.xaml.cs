/*
 * Lists cash movements of one kind, general income or general expense, fixed by the constructor
 * argument, and lets the user filter, print, refresh and delete them. On Loaded the page wires
 * hotkeys, sets the description label and report title for that kind, then calls ListeDoldur.
 * ListeDoldur loads the cash-box and description combos on a worker thread, builds an Entity
 * Framework predicate from the filter controls, queries on a worker thread and binds the grid.
 * Refresh and delete both end by reloading through ListeDoldur, and refresh first saves the
 * focused row in index.
 */
using DevExpress.XtraReports.UI;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
using LinqKit;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for GelirGiderHareketleriPage.xaml
    /// </summary>
    public partial class GelirGiderHareketleriPage : UserControl
    {
        List<StokHareket> genelliste = new List<StokHareket>();
        /// <summary>
        /// Set only in the constructor; it selects the label, the report title, the description
        /// Type code and the IslemTuru condition in the query.
        /// </summary>
        KasaHareketiIslemTuru KasaHareketiIslemTuru;
        /// <summary>
        /// Grid row handle to focus after each reload; it stays 0 until the refresh button stores
        /// the focused row, so the first load focuses row 0.
        /// </summary>
        int index;
        /// <summary>
        /// Title passed to the print button; it stays empty when the movement kind is neither
        /// general income nor general expense.
        /// </summary>
        string rapor_text = "";
        public GelirGiderHareketleriPage(KasaHareketiIslemTuru hareketturu)
        {
            InitializeComponent();
            KasaHareketiIslemTuru = hareketturu;
            Loaded += GelirGiderHareketleriPage_Loaded;
        }

        private void GelirGiderHareketleriPage_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress hotKeyPress = new HotKeyPress();
            CommandBindings.AddRange(hotKeyPress.HotKeyPressList());
            hotKeyPress.ESC_Press += btn_kapat_my_Click;
            hotKeyPress.F3_Press += btn_kapat_my_Click;

            if (KasaHareketiIslemTuru == KasaHareketiIslemTuru.GenelGelir)
            {
                item_aciklama.Label = "Gelir Türü";
                rapor_text = "GELİR HAREKETLERİ RAPORU";
            }
            else if (KasaHareketiIslemTuru == KasaHareketiIslemTuru.GenelGider)
            {
                item_aciklama.Label = "Gider Türü";
                rapor_text = "GİDER HAREKETLERİ RAPORU";
            }
            ListeDoldur();
        }

        private async void ListeDoldur()
        {
            List<KasaHareket> liste = new List<KasaHareket>();
            Genel.LoadingPanelOpen();
            List<MX_001_Aciklamalar> aciklamalistesi = new List<MX_001_Aciklamalar>();
            List<MX_001_Kasa> kasalistesi = new List<MX_001_Kasa>();
            // Combo data is fetched off the UI thread; the ItemsSource assignments come after the
            // await, back on the calling UI context.
            await Task.Factory.StartNew(() =>
            {
                kasalistesi = new BllKasalar().TumListe(true);

                // Descriptions with Type 2 are offered for income and Type 1 for expense; any
                // other kind leaves the description list empty.
                if (KasaHareketiIslemTuru == KasaHareketiIslemTuru.GenelGelir)
                {
                    aciklamalistesi = new BllAciklamalar().TumuGetir(a => a.Type == 2);

                }
                else if (KasaHareketiIslemTuru == KasaHareketiIslemTuru.GenelGider)
                {
                    aciklamalistesi = new BllAciklamalar().TumuGetir(a => a.Type == 1);
                }
            });

            ComboAciklama.ItemsSource = aciklamalistesi;
            ComboKasa.ItemsSource = kasalistesi;

            // Starting from an always-true predicate lets each filter be appended with And; with
            // no filter set, only the IslemTuru condition remains.
            System.Linq.Expressions.Expression<Func<MX_001_KSLINES, bool>> predicate = PredicateBuilder.True<MX_001_KSLINES>();
            predicate = predicate.And(a => a.IslemTuru == (int)this.KasaHareketiIslemTuru);

            DateTime? baslangic = date_baslangic.EditValue.ToDatetime();
            DateTime? bitis = date_bitis.EditValue.ToDatetime();

            if (baslangic.HasValue)
            {
                var altsinir = baslangic;
                // TruncateTime drops the time part inside the query, so both bounds are inclusive
                // whole days: with an end bound of day D, a movement at 18:30 on day D truncates
                // to D and still passes the <= test.
                predicate = predicate.And(a => DbFunctions.TruncateTime(a.IslemTarihi.Value) >= altsinir);

            }
            if (bitis.HasValue)
            {
                var ustsinir = bitis;
                predicate = predicate.And(a => DbFunctions.TruncateTime(a.IslemTarihi.Value) <= ustsinir);

            }
            // A filter is added only when SelectedIndex is above 0, so both the item at index 0
            // and no selection (-1) leave cash boxes unfiltered; descriptions below follow the
            // same rule.
            if (ComboKasa.SelectedIndex > 0)
            {
                var secilikasa = (MX_001_Kasa)ComboKasa.SelectedItem;
                predicate = predicate.And(a => a.KasaRef == secilikasa.LogicalRef);
            }
            if (ComboAciklama.SelectedIndex > 0)
            {
                var seciliaciklama = (MX_001_Aciklamalar)ComboAciklama.SelectedItem;
                predicate = predicate.And(a => a.AciklamaRef == seciliaciklama.LogicalRef);
            }

            // The query runs on a worker thread, and ToList builds the list there before the grid
            // is bound on the UI thread.
            await Task.Factory.StartNew(() =>
            {
                liste = new KasaHareketlerView().TumListe(predicate).ToList();
            });

            Genel.LoadingPanelClose();
            grid.ItemsSource = liste;

            grid.RefreshData();
            // Puts focus back on the row saved by the refresh button, or row 0 if refresh was
            // never used.
            grid.View.FocusedRowHandle = index;
        }


        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            ListeDoldur();
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            // When the page is not inside a JalmevexPopup, the cast or Close throws and the page
            // is closed as the active tab instead.
            try
            {
                var sss = (JalmevexPopup)Window.GetWindow(this);
                sss.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, rapor_text,false);
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // The focused row is saved before the data is replaced so that ListeDoldur can focus
            // the same row handle again.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        private async void btn_sil_my_Click(object sender, EventArgs e)
        {
            // Only a KasaHareket row can be deleted; with nothing selected the click does nothing.
            var secili = grid.SelectedItem as KasaHareket;
            if (secili != null)
            {
                bool result = JalmevexMessageBox.Confirm("Silmek İstiyormusunuz?");
                if (result == true)
                {
                    Genel.LoadingPanelOpen();
                    try
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            // The movement is deleted by matching Hareket_LogicalRef, then a log
                            // entry records the amount, the deleted row and the current user; both
                            // run on the worker, so an exception from either surfaces at the await
                            // and is shown by the catch.
                            new BllKasaHareketleri().Sil(a => a.LogicalRef == secili.Hareket_LogicalRef);
                            var log = new BllLog().Log_Olustur(LogIslemTuru.KasaHareketiSilme,secili.Tutar, secili, "KASA HAREKET SİLME İŞLEMİ", Genel.AktifKullanici());
                            new BllLog().LogEkle(new List<MX_001_LOG> { log });
                        });
                        JalmevexMessageBox.Information("Silme İşlemi Tamamlandı");
                        ListeDoldur();
                    }
                    catch (Exception ee)
                    {
                        JalmevexMessageBox.Alert(ee.Message);
                    }
                    // Runs after both the success path and the catch, so the panel is closed
                    // either way.
                    Genel.LoadingPanelClose();

                }
            }
        }
    }
}
