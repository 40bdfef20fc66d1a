/*
 * Shows stock movements that carry a salesperson, optionally restricted to one salesperson, and
 * filters them in memory by date range and consultant. On load it binds hotkeys, fetches rows on a
 * background task through ListeDoldur, keeps the full result in genelliste and binds the grid. The
 * list button derives filtered lists from genelliste without reloading. Refresh stores the focused
 * row in index so the next load refocuses it. Closing works both inside a JalmevexPopup and inside
 * a tab.
 */
using DevExpress.Xpf.Editors.Helpers;
using VelteRel.DAL;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for SatisDanismaniHareketleriPage.xaml
    /// </summary>
    public partial class SatisDanismaniHareketleriPage : UserControl
    {

        /// <summary>
        /// Set from the constructor. When it is not null, ListeDoldur loads only this salesperson's
        /// movements and the consultant combo is hidden.
        /// </summary>
        public Nullable<int> SaticiRef { get; set; }

        /// <summary>
        /// Row handle refocused after each load. It starts at 0 and is updated only by the refresh
        /// button.
        /// </summary>
        int index = 0;
        public SatisDanismaniHareketleriPage(Nullable<int> _saticiref)
        {
            InitializeComponent();
            SaticiRef = _saticiref;
            this.Loaded += SatisDanismaniHareketleriPage_Loaded;
        }

        private void SatisDanismaniHareketleriPage_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress HotKey = new HotKeyPress();
            this.CommandBindings.AddRange(HotKey.HotKeyPressList());
            HotKey.ESC_Press += btn_kapat_my_Click;
            HotKey.F3_Press += btn_kapat_my_Click;

            ListeDoldur();
            ComboDanisman.ItemsSource = new BLL.BllSaticilar().TumListe(true);

            // The list is already restricted to one salesperson, so the consultant combo is
            // collapsed.
            if (SaticiRef != null)
            {
                item_combo_satisdanismani.Visibility = Visibility.Collapsed;
            }



        }


        List<StokHareket> genelliste = new List<StokHareket>();
        private async void ListeDoldur()
        {
            List<StokHareket> liste = new List<StokHareket>();
            Genel.LoadingPanelOpen();

            await System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                // When SaticiRef is null this keeps every row that has any salesperson; otherwise
                // it keeps only rows whose SaticiRef matches it.
                liste = new BLL.View.StokHareketView().TumListe(a => a.SaticiRef != null && (SaticiRef == null || a.SaticiRef == SaticiRef));
            });



            Genel.LoadingPanelClose();

            // genelliste is the unfiltered source that every later date and consultant filter
            // starts from.
            genelliste = liste;
            grid.ItemsSource = liste;
            grid.RefreshData();
            grid.View.FocusedRowHandle = index;

        }
        //Listele Buttonu

        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            List<StokHareket> _liste = genelliste;


            DateTime? Baslangic = date_baslangic.EditValue != null ? new DateTime?(ObjectToDateTimeConverter.TryConvertToDateTime(date_baslangic.EditValue)) : null;
            DateTime? Bitis = date_bitis.EditValue != null ? new DateTime?(ObjectToDateTimeConverter.TryConvertToDateTime(date_bitis.EditValue)) : null;

            if (Baslangic == null)
            {
                // With only an end date of 10 March, a row dated 10 March is kept and one dated 11
                // March is dropped. When both dates are null this branch also runs, and its
                // comparison against null matches nothing, so the both-null check below restores
                // the full list.
                _liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() <= Bitis).ToList();
            }
            else if (Bitis == null)
            {
                _liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= Baslangic).ToList();
            }

            if (Baslangic != null && Bitis != null)
            {
                // With both dates set, the range is inclusive at both ends and replaces whatever
                // the branches above produced.
                _liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= Baslangic && a.IslemTarihi.Value.ToSadeceTarih() <= Bitis).ToList();
            }



            if (Baslangic == null && Bitis == null)
            {
                _liste = genelliste;
            }



            // Index 0, or no selection, means no consultant filter; any other selection keeps only
            // rows whose SaticiRef equals its LogicalRef, applied to the date-filtered list.
            if (ComboDanisman.SelectedIndex > 0)
            {
                MX_001_Saticilar secilidanisman = (MX_001_Saticilar)ComboDanisman.SelectedItem;
                _liste = _liste.Where(a => a.SaticiRef == secilidanisman.LogicalRef).ToList();

            }




            grid.ItemsSource = _liste;
            grid.RefreshData();

        }

        //Kapat

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                // When the host window is not a JalmevexPopup, the cast throws and the active tab
                // is closed instead.
                JalmevexPopup _popup = (JalmevexPopup)Window.GetWindow(this);

                _popup.Close();
            }
            catch (Exception)
            {

                Genel.AktifTabKapat();
            }



        }



        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, "SATIŞ DANIŞMAN HAREKETLERİ RAPORU", false);
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // Saved before reloading so that ListeDoldur refocuses the same row handle.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

    }


}
