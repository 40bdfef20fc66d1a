/*
 * Lists current-account movements in a DevExpress grid, either for the one account in
 * CariLogicalRef or for every account when it is null. Loading runs the query on a background
 * task, then puts the result both in the grid and in genelliste. Date filtering works on that
 * in-memory copy without querying again. Edit and delete branch on the movement's IslemTuru code,
 * either to BLL delete calls or to the matching entry page in a popup. The grid's total summaries
 * are computed by hand from whatever list the grid is currently bound to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.DAL.Enums;
using VelteRel.BLL.View;
using VelteRel.DAL.View;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports.UI;
using VelteRel.Report;
using DevExpress.XtraPrinting;
using System.Threading.Tasks;
using DevExpress.Data;
using DevExpress.Xpf.Editors.Helpers;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for CariHareketleriPage.xaml
    /// </summary>
    public partial class CariHareketleriPage : UserControl
    {
        /// <summary>
        /// Focused row handle saved by the refresh handler and restored at the end of ListeDoldur;
        /// it starts at 0, so the first load focuses the first row.
        /// </summary>
        int index = 0;
        /// <summary>
        /// Null loads every account's movements; a value limits the query to movements whose
        /// CLCardRef equals it.
        /// </summary>
        public int? CariLogicalRef { get; set; }
        /// <summary>
        /// Becomes true once a delete has finished and is never set back to false in this class.
        /// </summary>
        public bool SilmeOperasyonuVarmi { get; private set; }
        public bool IsPopup { get; set; }
        /// <summary>
        /// Last unfiltered result of ListeDoldur; every date filter starts again from this list, so
        /// narrowing the dates and then widening them needs no reload.
        /// </summary>
        List<CariHareket> genelliste = new List<CariHareket>();
        public CariHareketleriPage(int? _CariLogicalRef, bool _ispopup)
        {
            InitializeComponent();
            CariLogicalRef = _CariLogicalRef;
            IsPopup = _ispopup;
            SilmeOperasyonuVarmi = false;
            // Hot keys and the first load wait until the control is in the visual tree.
            Loaded += CariHareketleriPage_Loaded;
        }

        private void CariHareketleriPage_Loaded(object sender, RoutedEventArgs e)
        {
            // ESC and F3 both close the page; F5 reloads it and keeps the focused row.
            HotKeyPress hot = new HotKeyPress();
            CommandBindings.AddRange(hot.HotKeyPressList());
            hot.ESC_Press += btn_kapat_my_Click;
            hot.F3_Press += btn_kapat_my_Click;
            hot.F5_Press += btn_yenile_my_Click;

            ListeDoldur();
        }
        /// <summary>
        /// The codes that enable editing are the same ten that DuzenlePopup opens a page for, so
        /// the two lists must be changed together.
        /// </summary>
        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            CariHareket hareket = grid.SelectedItem as CariHareket;
            bool isEditable = false;

            if (hareket != null)
            {
                // Allow editing for specific transaction types
                if (hareket.IslemTuru == 3 ||
                    hareket.IslemTuru == 4 ||
                    hareket.IslemTuru == 1 ||
                    hareket.IslemTuru == 2 ||
                    hareket.IslemTuru == 5 ||
                    hareket.IslemTuru == 6 ||
                    hareket.IslemTuru == 8 ||
                    hareket.IslemTuru == 13 ||
                    hareket.IslemTuru == 11 ||
                    hareket.IslemTuru == 12)
                {
                    isEditable = true;
                }
            }

            // With no selection, or a code outside the list, the edit button is disabled.
            btn_duzenle.IsEnabled = isEditable;
        }


        /// <summary>
        /// The grid shows the full list after a reload, so any date filter shown before it is
        /// dropped; the focused row is put back from index only after the loading panel closes.
        /// </summary>
        async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();
            var liste = new List<VelteRel.DAL.View.CariHareket>();
            if (CariLogicalRef == null)
            {
                // Only the query runs inside the task; liste is reassigned in the lambda, and the
                // grid is bound after the await.
                await Task.Factory.StartNew(new Action(() =>
                {

                    liste = new CariHareketlerView().TumListe();
                }));
                genelliste = liste;
                grid.ItemsSource = liste;
                grid.RefreshData();

            }
            else
            {
                await Task.Factory.StartNew(new Action(() =>
                {
                    // The account filter is passed as a predicate to TumListe.
                    liste = new CariHareketlerView().TumListe(a => a.CLCardRef == CariLogicalRef).ToList();
                }));
                genelliste = liste;
                grid.ItemsSource = liste;
                grid.RefreshData();

            }
            Genel.LoadingPanelClose();
            grid.View.FocusedRowHandle = index;
        }


        private void btn_listele_my_Click(object sender, EventArgs e)
        {

            List<CariHareket> liste = genelliste;
            // An empty editor gives a null bound, and a null bound leaves that side of the range
            // open.
            DateTime? baslangic = date_baslangic.EditValue != null ? (DateTime?)ObjectToDateTimeConverter.TryConvertToDateTime(date_baslangic.EditValue) : null;
            DateTime? bitis = date_bitis.EditValue != null ? (DateTime?)ObjectToDateTimeConverter.TryConvertToDateTime(date_bitis.EditValue) : null;

            //Sadc Baslangic tarihi dolu, bitiş boş
            if (baslangic != null && bitis == null)
            {
                liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= baslangic).ToList();
            }
            //Sade Bitiş Dolu, Baslangic boş
            else if (baslangic == null && bitis != null)
            {
                liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() <= bitis).ToList();
            }
            //Baslangıc dolu bitiş dolu
            if (baslangic != null && bitis != null)
            {
                liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= baslangic && a.IslemTarihi.Value.ToSadeceTarih() <= bitis).ToList();
            }
            //ikiside boşsa tüm liste gelsin   
            if (baslangic == null && bitis == null)
            {
                liste = genelliste;
            }
            // Only the grid gets the filtered list; genelliste stays whole, and the custom
            // summaries total this filtered list.
            grid.ItemsSource = liste;
            grid.RefreshData();


        }

        /// <summary>
        /// Closing depends on IsPopup: in a popup the hosting window is closed, otherwise the
        /// active tab is closed.
        /// </summary>
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            if (IsPopup)
            {
                // In popup mode the hosting window is expected to be a JalmevexPopup.
                JalmevexPopup window = (JalmevexPopup)Window.GetWindow(this);
                window.Close();
            }
            else
            {
                Genel.AktifTabKapat();
            }
        }

        /// <summary>
        /// Asks for confirmation before it checks the type, so for codes 3, 4, 11 and 12 the user
        /// confirms and is then only told to delete from the screen where the record was entered.
        /// </summary>
        private async void btn_sil_my_Click(object sender, EventArgs e)
        {

            CariHareket hareket = grid.SelectedItem as CariHareket;
            if (hareket != null)
            {
                bool result = JalmevexMessageBox.Confirm("Silmek İstiyormusunuz?");
                if (result == true)
                {
                    if (hareket.IslemTuru == 3 ||
                        hareket.IslemTuru == 4 ||
                        hareket.IslemTuru == 12 ||
                        hareket.IslemTuru == 11)
                    {
                        JalmevexMessageBox.Alert("Bu kaydı Giriş Yaptığınız Alandan Silebiliriniz");
                    }
                    else
                    {
                        Genel.LoadingPanelOpen();
                        await Task.Factory.StartNew(new Action(() =>
                        {
                            // Code 8 deletes every cari movement sharing the IslemCode; codes 5
                            // and 6 also delete bank movements whose BelgeNo equals the IslemCode;
                            // every other code deletes the single row whose LogicalRef is the
                            // HareketId.
                            if (hareket.IslemTuru == 8)
                            {
                                new BLLCariHareketler().MultiSil(a => a.IslemCode == hareket.IslemCode);

                            }
                            else if (hareket.IslemTuru == 5 ||
                                hareket.IslemTuru == 6)
                            {
                                new BLLCariHareketler().Sil(a => a.LogicalRef == hareket.HareketId);
                                new BllBankaHareketleri().Sil(a => a.BelgeNo == hareket.IslemCode);
                            }
                            else
                            {
                                new BLLCariHareketler().Sil(a => a.LogicalRef == hareket.HareketId);
                            }

                        }));
                        Genel.LoadingPanelClose();
                        // Set only after the background delete has finished.
                        SilmeOperasyonuVarmi = true;
                        JalmevexMessageBox.Information("Silme İşlemi Tamamlandı");
                        // The reload is not awaited, and index is not updated here, so focus goes
                        // to the row handle saved by the last refresh.
                        ListeDoldur();
                    }

                }
            }



        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
        }

        private void btn_yazdir_my_Click_1(object sender, EventArgs e)
        {
            // Builds a report from the grid under the given title.
            Genel.RaporOlustur(grid, "CARİ HAREKET RAPORU", false);
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // A row handle is a position, so if rows were added or removed meanwhile, a different
            // movement may be focused after the reload.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        private void btn_duzelt_my_Click(object sender, EventArgs e)
        {
            DuzenlePopup();
        }
        /// <summary>
        /// Picks the entry page from IslemTuru. Codes 1, 2 and 8 pass HareketId directly. Cash
        /// codes 3 and 4 and bank codes 5 and 6 look up the cash or bank movement whose BelgeNo
        /// equals IslemCode and pass its LogicalRef. Invoice codes 11, 12 and 13 open the first
        /// invoice with that BelgeNo. If no lookup matches, or the code is not handled, p stays
        /// null and nothing opens.
        /// </summary>
        private void DuzenlePopup()
        {
            CariHareket hareket = grid.SelectedItem as CariHareket;
            if (hareket != null)
            {
                JalmevexPopup p = null;
                if (hareket.IslemTuru == 3)
                {
                    // Cash types open the cash movement found by BelgeNo, so the editor gets that
                    // record's LogicalRef rather than HareketId. If none is found no popup is shown.
                    int? LogicalRef = new BllKasaHareketleri().FirstorDefault(a => a.BelgeNo == hareket.IslemCode)?.LogicalRef;
                    if (LogicalRef != null)
                    {
                        p = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.NakitOdeme, LogicalRef));
                        p.Baslik = hareket.IslemCode + " Nolu Nakit Ödeme";
                    }
                }
                else if (hareket.IslemTuru == 4)
                {
                    int? LogicalRef = new BllKasaHareketleri().FirstorDefault(a => a.BelgeNo == hareket.IslemCode)?.LogicalRef;
                    if (LogicalRef != null)
                    {
                        p = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.NakitTahsilat, LogicalRef));
                        p.Baslik = hareket.IslemCode + " Nolu Nakit Tahsilat";
                    }
                }
                else if (hareket.IslemTuru == 1)
                {
                    p = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.BorcDekontu, hareket.HareketId));
                    p.Baslik = hareket.IslemCode + " Nolu Borç Dekontu";
                }
                else if (hareket.IslemTuru == 2)
                {
                    p = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.AlacakDekontu, hareket.HareketId));
                    p.Baslik = hareket.IslemCode + " Nolu Alacak Dekontu";
                }
                else if (hareket.IslemTuru == 8)
                {
                    p = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.CariVirman, hareket.HareketId));
                    p.Baslik = hareket.IslemCode + " Nolu Cari Virman";
                }
                else if (hareket.IslemTuru == 5)
                {
                    // Same lookup pattern as the cash types, but against bank movements.
                    int? LogicalRef = new BllBankaHareketleri().FirstorDefault(a => a.BelgeNo == hareket.IslemCode)?.LogicalRef;
                    if (LogicalRef != null)
                    {
                        p = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.GelenHavale_EFT, LogicalRef));
                        p.Baslik = hareket.IslemCode + " Nolu Gelen Havale/EFT";
                    }
                }
                else if (hareket.IslemTuru == 6)
                {
                    int? LogicalRef = new BllBankaHareketleri().FirstorDefault(a => a.BelgeNo == hareket.IslemCode)?.LogicalRef;
                    if (LogicalRef != null)
                    {
                        p = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.GidenHavale_EFT, LogicalRef));
                        p.Baslik = hareket.IslemCode + " Nolu Giden Havale/EFT";
                    }
                }
                else if (hareket.IslemTuru == 11 ||
                    hareket.IslemTuru == 13 ||
                    hareket.IslemTuru == 12)
                {
                    // The invoice popup's title uses the invoice's own BelgeNo rather than the
                    // movement's IslemCode.
                    var faturalistesi = new FaturalarView().TumListe(a => a.BelgeNo == hareket.IslemCode).FirstOrDefault();
                    if (faturalistesi != null)
                    {
                        p = new JalmevexPopup(new FaturaGirisiPage(null, faturalistesi, true));
                        p.Baslik = faturalistesi.BelgeNo + " Nolu Fatura Detayı";
                    }
                }
                // The dialog is modal, and the list is not reloaded after it closes, so edits show
                // only after a refresh.
                if (p != null)
                    p.ShowDialog();
            }
        }

        /// <summary>
        /// Sets the three total summaries only at the Finalize step, from grid.ItemsSource rather
        /// than the grid's own rows. For example, with Sign 1 amounts 100 and 50 and a Sign 0
        /// amount of 30, ToplamGiren is 150, ToplamCikan is 30 and Bakiye is 30 - 150 = -120.
        /// </summary>
        private void grid_CustomSummary(object sender, CustomSummaryEventArgs e)
        {

            if (e.IsTotalSummary)
            {
                if (((GridSummaryItem)e.Item).FieldName == "ToplamGiren")
                {
                    if (e.SummaryProcess == CustomSummaryProcess.Finalize)
                    {
                        // If ItemsSource is not a List of CariHareket, TotalValue is left unset;
                        // the nullable Sum skips null amounts and gives 0 for an empty list.
                        List<CariHareket> liste = grid.ItemsSource as List<CariHareket>;
                        if (liste != null)
                        {
                            e.TotalValue = liste.Where(a => a.Sign == 1).Sum(a => a.Tutar);

                        }

                    }
                }
            }


            if (e.IsTotalSummary)
            {
                if (((GridSummaryItem)e.Item).FieldName == "ToplamCikan")
                {
                    if (e.SummaryProcess == CustomSummaryProcess.Finalize)
                    {
                        List<CariHareket> liste = grid.ItemsSource as List<CariHareket>;
                        if (liste != null)
                        {
                            e.TotalValue = liste.Where(a => a.Sign == 0).Sum(a => a.Tutar);

                        }

                    }
                }
            }



            if (e.IsTotalSummary)
            {

                if (((GridSummaryItem)e.Item).FieldName == "Bakiye")
                {
                    if (e.SummaryProcess == CustomSummaryProcess.Finalize)
                    {
                        List<CariHareket> liste = grid.ItemsSource as List<CariHareket>;
                        if (liste != null)
                        {
                            decimal? alacakToplam = liste.Where(a => a.Sign == 0).Sum(a => a.Tutar);
                            decimal? borcToplam = liste.Where(a => a.Sign == 1).Sum(a => a.Tutar);
                            // The balance is the Sign 0 total minus the Sign 1 total, the reverse
                            // of how ToplamGiren and ToplamCikan are labelled.
                            e.TotalValue = alacakToplam -borcToplam;
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Opens the same editor as the edit button, but it does not check whether that button is
        /// enabled; codes DuzenlePopup does not handle simply open nothing.
        /// </summary>
        private void grid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            DuzenlePopup();
        }
    }
}
