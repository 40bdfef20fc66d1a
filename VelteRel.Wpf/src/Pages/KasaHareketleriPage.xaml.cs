/*
 * Shows cash movements in a DevExpress grid, either for every desk or only for the desk whose
 * reference the constructor receives, and lets the user filter them by date, print, refresh, edit
 * or delete. ListeDoldur loads the rows on a worker task and keeps the full result in genelliste,
 * which the date filter narrows without querying again. A delete removes the linked account entry
 * first, then the cash movement or movements, writes a log, sets SilmeOperasyonuVarmi and reloads.
 * Closing returns a dialog result to the hosting popup, true only after a delete, or closes the
 * active tab.
 */
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for KasaHareketleriPage.xaml
    /// </summary>
    public partial class KasaHareketleriPage : UserControl
    {
        /// <summary>
        /// Null selects the unfiltered listing in ListeDoldur; any other value keeps only rows
        /// whose KasaRef equals it.
        /// </summary>
        public Nullable<int> KasaLogicalRef { get; set; }
        public bool IsPopup { get; set; }
        /// <summary>
        /// Becomes true after a successful delete and is handed to the popup as its DialogResult on
        /// close, so the page that opened it can tell whether to reload.
        /// </summary>
        public bool SilmeOperasyonuVarmi { get; set; }
        /// <summary>
        /// Last loaded rows, kept so the date filter can work on the full set without another
        /// query; replaced on every reload.
        /// </summary>
        List<KasaHareket> genelliste = new List<KasaHareket>();
        /// <summary>
        /// Pass null to list every desk's movements, or a desk reference to list only that desk's.
        /// Pass true for ispopup when the page is hosted in a JalmevexPopup.
        /// </summary>
        public KasaHareketleriPage(Nullable<int> _KasaLogicalRef, bool ispopup)
        {
            InitializeComponent();
            KasaLogicalRef = _KasaLogicalRef;
            IsPopup = ispopup;
            SilmeOperasyonuVarmi = false;
            this.Loaded += KasaHareketleriPage_Loaded;
        }
        /// <summary>
        /// Row handle saved by the refresh button and focused again after each reload; it stays 0
        /// until then, so the first load focuses the first row.
        /// </summary>
        int index;
        /// <summary>
        /// Runs the query on a worker task and assigns the grid after the await, back on the UI
        /// thread. It is async void, so callers carry on before the rows arrive.
        /// </summary>
        async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();
            List<KasaHareket> liste = new List<KasaHareket>();
            if (KasaLogicalRef == null)
            {
                await Task.Factory.StartNew(() =>
                {
                    liste = new BLL.View.KasaHareketlerView().TumListe();
                });
                genelliste = liste;
                grid.ItemsSource = liste;
                grid.RefreshData();
                grid.View.FocusedRowHandle = index;
            }
            else
            {
                await Task.Factory.StartNew(() =>
                {
                    // ToList turns the filtered result into the List type that the grid and
                    // genelliste hold, matching the unfiltered branch.
                    liste = new BLL.View.KasaHareketlerView().TumListe(a => a.KasaRef == KasaLogicalRef).ToList();
                });
                genelliste = liste;
                grid.ItemsSource = liste;
                grid.RefreshData();
                grid.View.FocusedRowHandle = index;
            }
            Genel.LoadingPanelClose();
        }
        /// <summary>
        /// ESC and F3 both go to the close handler, and loading starts only once the control has
        /// been loaded.
        /// </summary>
        private void KasaHareketleriPage_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress hotkey = new HotKeyPress();
            this.CommandBindings.AddRange(hotkey.HotKeyPressList());
            hotkey.ESC_Press += btn_kapat_Click;
            hotkey.F3_Press += btn_kapat_Click;
            ListeDoldur();
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            // In popup mode the delete flag becomes the DialogResult so the caller decides whether
            // to refresh; in tab mode the active tab is simply closed.
            if (IsPopup)
            {
                JalmevexPopup pop = (JalmevexPopup)Window.GetWindow(this);
                if (SilmeOperasyonuVarmi)
                {
                    pop.DialogResult = true;
                }
                else
                {
                    pop.DialogResult = false;
                }
                pop.Close();

            }
            else
            {
                Genel.AktifTabKapat();
            }
        }

        private void btn_tumunulistele_my_Click(object sender, EventArgs e)
        {

            // Every branch below filters genelliste rather than the rows currently shown, so a new
            // range always starts from the full load.
            var liste = genelliste;
            DateTime? baslangic = date_baslangic.EditValue == null ? (DateTime?)null : ObjectToDateTimeConverter.TryConvertToDateTime(date_baslangic.EditValue);
            DateTime? bitis = date_bitis.EditValue == null ? (DateTime?)null : ObjectToDateTimeConverter.TryConvertToDateTime(date_bitis.EditValue);

            // Only an end date given: keeps rows on or before it. With both dates null this branch
            // also runs and yields nothing, but the result is replaced by the full list further
            // down.
            if (baslangic == null)
            {
                liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() <= bitis).ToList();
            }
            else if (bitis == null)
            {
                liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= baslangic).ToList();
            }
            // Checked after the single-bound branches and overrides them; for example, 1 March to
            // 31 March keeps rows whose ToSadeceTarih value lies between those two dates, both
            // ends included.
            if (baslangic != null && bitis != null)
            {
                liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= baslangic && a.IslemTarihi.Value.ToSadeceTarih() <= bitis).ToList();
            }
            // No bounds: shows the whole load again, undoing an earlier filter.
            if (baslangic == null && bitis == null)
            {
                liste = genelliste;
            }
            grid.ItemsSource = liste;
            grid.RefreshData();

        }

        private async void btn_sil_my_Click(object sender, EventArgs e)
        {
            // Only the selected row is deleted; with nothing selected the click does nothing.
            KasaHareket item = grid.SelectedItem as KasaHareket;
            if (item != null)
            {

                bool result = JalmevexMessageBox.Confirm("Silmek İstiyormusunuz?");
                if (result)
                {
                    Genel.LoadingPanelOpen();

                    try
                    {
                        // Removes the linked account entry first: the one whose IslemCode equals
                        // this BelgeNo with IslemTuru 3 or 4. Errors here are shown and stop the
                        // cash movement delete below.
                        await Task.Factory.StartNew(() =>
                        {
                            var cariHareket = new BLLCariHareketler().FirstorDefault(a => a.IslemCode == item.BelgeNo && (a.IslemTuru == 4 || a.IslemTuru == 3));
                            if (cariHareket != null)
                            {
                                new BLLCariHareketler().Sil(cariHareket);
                            }
                        });
                    }
                    catch (Exception ee)
                    {
                        MessageBox.Show(ee.Message);
                        Genel.LoadingPanelClose();
                        return;
                    }

                    // Reached only if the account step did not throw, so the account entry is gone
                    // before any cash row is removed.
                    try
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            // Type 12 rows are removed by BelgeNo, so every cash movement sharing
                            // that document number goes in one call; other types remove only the
                            // row whose LogicalRef equals Hareket_LogicalRef. Both paths write one
                            // log entry carrying the amount and the deleted item.
                            if (item.IslemTuru == 12)
                            {
                                new BllKasaHareketleri().MultiSil(a => a.BelgeNo == item.BelgeNo);
                                MX_001_LOG log = new BllLog().Log_Olustur(LogIslemTuru.KasaHareketiSilme, item.Tutar, item, "KASA HAREKET SİLME İŞLEMİ", Genel.AktifKullanici());
                                new BllLog().LogEkle(new List<MX_001_LOG>() { log });
                            }
                            else
                            {
                                new BllKasaHareketleri().Sil(a => a.LogicalRef == item.Hareket_LogicalRef);
                                MX_001_LOG log = new BllLog().Log_Olustur(LogIslemTuru.KasaHareketiSilme, item.Tutar, item, "KASA HAREKET SİLME İŞLEMİ", Genel.AktifKullanici());
                                new BllLog().LogEkle(new List<MX_001_LOG>() { log });
                            }

                        });
                    }
                    catch (Exception ee)
                    {
                        Genel.LoadingPanelClose();
                        MessageBox.Show(ee.Message);
                        return;
                    }
                    // Set only after both delete steps succeeded.
                    this.SilmeOperasyonuVarmi = true;
                    JalmevexMessageBox.Information("Silme İşlemi Tamamlandı");
                    // ListeDoldur returns at its first await, so the next line runs before the
                    // reload has finished.
                    ListeDoldur();
                    Genel.LoadingPanelClose();
                }
            }
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, "KASA HAREKETLERİ RAPORU", false);
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // Remembers the focused row so ListeDoldur can put the focus back on the same handle
            // after reloading.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        /// <summary>
        /// Maps the row's IslemTuru to the JalmevexIslemTurleri value that Tahsilat_OdemeIslemiPage
        /// opens with, and titles the popup with BelgeNo; for example, type 4 opens a cash
        /// collection titled "&lt;BelgeNo&gt; Nolu Nakit Tahsilat". The edit button is enabled only
        /// for the seven types handled here.
        /// </summary>
        private void btn_duzenle_my_Click(object sender, EventArgs e)
        {
            KasaHareket hareket = grid.SelectedItem as KasaHareket;
            if (hareket != null)
            {
                JalmevexPopup tahsilatPopUp = null;
                if (hareket.IslemTuru == 5)
                {
                    tahsilatPopUp = new Classes.JalmevexPopup(new Pages.Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.NakitOdeme, hareket.Hareket_LogicalRef));
                    tahsilatPopUp.Baslik = hareket.BelgeNo + " Nolu Nakit Ödeme";
                }
                else if (hareket.IslemTuru == 4)
                {
                    tahsilatPopUp = new Classes.JalmevexPopup(new Pages.Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.NakitTahsilat, hareket.Hareket_LogicalRef));
                    tahsilatPopUp.Baslik = hareket.BelgeNo + " Nolu Nakit Tahsilat";
                }
                else if (hareket.IslemTuru == 12)
                {
                    tahsilatPopUp = new Classes.JalmevexPopup(new Pages.Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.KasalarArasiVirman, hareket.Hareket_LogicalRef));
                    tahsilatPopUp.Baslik = hareket.BelgeNo + " Nolu Kasalar Arası Virman";
                }
                else if (hareket.IslemTuru == 6)
                {
                    tahsilatPopUp = new Classes.JalmevexPopup(new Pages.Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.BankayaYatan, hareket.Hareket_LogicalRef));
                    tahsilatPopUp.Baslik = hareket.BelgeNo + " Nolu Bankaya Yatan";
                }
                else if (hareket.IslemTuru == 7)
                {
                    tahsilatPopUp = new Classes.JalmevexPopup(new Pages.Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.BankadanCekilen, hareket.Hareket_LogicalRef));
                    tahsilatPopUp.Baslik = hareket.BelgeNo + " Nolu Bankadan Çekilen";
                }
                else if (hareket.IslemTuru == 10)
                {
                    tahsilatPopUp = new Classes.JalmevexPopup(new Pages.Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.GenelGelir, hareket.Hareket_LogicalRef));
                    tahsilatPopUp.Baslik = hareket.BelgeNo + " Nolu Genel Gelir";
                }
                else if (hareket.IslemTuru == 11)
                {
                    tahsilatPopUp = new Classes.JalmevexPopup(new Pages.Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.GenelGider, hareket.Hareket_LogicalRef));
                    tahsilatPopUp.Baslik = hareket.BelgeNo + " Nolu Genel Gider";
                }
                tahsilatPopUp.ShowDialog();
            }
        }

        /// <summary>
        /// Keeps the edit button in step with the seven types btn_duzenle_my_Click can open; any
        /// other type, or no selection, disables it.
        /// </summary>
        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            KasaHareket hareket = grid.SelectedItem as KasaHareket;
            if (hareket != null && (hareket.IslemTuru == 5 ||
                    hareket.IslemTuru == 4 || hareket.IslemTuru == 12 ||
                    hareket.IslemTuru == 6 || hareket.IslemTuru == 7 ||
                    hareket.IslemTuru == 10 || hareket.IslemTuru == 11))
            {
                btn_duzenle.IsEnabled = true;
            }
            else
                btn_duzenle.IsEnabled = false;
        }
    }
}
