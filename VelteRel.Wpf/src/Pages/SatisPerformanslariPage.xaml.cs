/*
 * Builds a per-product sales performance report from stock movements and shows it in a grid, with
 * print, refresh and close actions. On load it registers hotkeys, where ESC and F3 both close the
 * page, and then fills the report. ListeDoldur reads the two date editors on the UI thread and
 * loads every stock movement in a background task. It groups the movements by stock reference into
 * rows in the shared genelliste field, then binds the grid and refocuses the row stored in index.
 */
using DevExpress.Xpf.Editors.Helpers;
using VelteRel.BLL.View;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Pages
{
    public partial class SatisPerformanslariPage : UserControl
    {
        /// <summary>
        /// Grid row handle to refocus after each load. It starts at 0 and changes only in the
        /// refresh handler.
        /// </summary>
        int index = 0;
        List<SatisPerformans> genelliste = new List<SatisPerformans>();
        public SatisPerformanslariPage()
        {
            InitializeComponent();
            this.Loaded += SatisPerformanslariPage_Loaded;
        }

        private void SatisPerformanslariPage_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress f = new HotKeyPress();
            this.CommandBindings.AddRange(f.HotKeyPressList());
            f.ESC_Press += btn_kapat_my_Click;
            f.F3_Press += btn_kapat_my_Click;
            ListeDoldur();
        }

        /// <summary>
        /// After the await, execution resumes on the UI thread, so the grid updates below run there
        /// while the heavy work runs in the task.
        /// </summary>
        private async void ListeDoldur()
        {
            genelliste.Clear();
            // The dates are read before the task starts because the editors belong to the UI
            // thread. They are compared with the date part of IslemTarihi, so both bounds are
            // inclusive.
            DateTime? baslangic = date_baslangic.EditValue != null ? ObjectToDateTimeConverter.TryConvertToDateTime(date_baslangic.EditValue).ToSadeceTarih() : (DateTime?)null;
            DateTime? bitis = date_bitis.EditValue != null ? ObjectToDateTimeConverter.TryConvertToDateTime(date_bitis.EditValue).ToSadeceTarih() : (DateTime?)null;
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                List<StokHareket> liste = new StokHareketView().TumListe().ToList();
                // If either editor is empty, its bound is null and every lifted comparison is
                // false, so tarihliste and the report come out empty.
                List<StokHareket> tarihliste = liste.Where(a => a.IslemTarihi.Value.Date >= baslangic && a.IslemTarihi.Value.Date <= bitis).ToList();
                List<StokHareket> cikanurunler = tarihliste.Where(a => a.IslemTuru == 1).ToList();
                List<StokHareket> girenurunler = tarihliste.Where(a => a.IslemTuru == 2).ToList();


                // Each group holds one stock reference's in-range movements and becomes one report
                // row. Its descriptive fields come from the group's first movement.
                List<IGrouping<int, StokHareket>> genelurunler = tarihliste.GroupBy(a => a.Stok_LogicalRef).ToList();
                
                foreach (IGrouping<int, StokHareket> item in genelurunler)
                {
                    SatisPerformans row = new SatisPerformans();
                    row.Code = item.FirstOrDefault()?.StokKodu;
                    row.Name = item.FirstOrDefault()?.StokAdi;
                    row.KategoriAdi = item.FirstOrDefault()?.KategoriAdi;
                    row.MarkaAdi = item.FirstOrDefault()?.MarkaAdi;
                    // Period totals use only in-range movements. Entries need IslemTuru 2 with
                    // Sign 1, and exits need IslemTuru 1 with Sign 0. Sum skips null quantities.
                    row.ToplamGiren = girenurunler.Where(a => a.Stok_LogicalRef == item.FirstOrDefault().Stok_LogicalRef && a.Sign == 1).Sum(a => a.Miktar) ?? 0;
                    row.ToplamCikan = cikanurunler.Where(a => a.Stok_LogicalRef == item.FirstOrDefault().Stok_LogicalRef && a.Sign == 0).Sum(a => a.Miktar) ?? 0;
                    row.GirisTutari = girenurunler.Where(a => a.Stok_LogicalRef == item.FirstOrDefault().Stok_LogicalRef && a.Sign == 1).Sum(a => a.Tutar);
                    row.CikisTutari = cikanurunler.Where(a => a.Stok_LogicalRef == item.FirstOrDefault().Stok_LogicalRef && a.Sign == 0).Sum(a => a.Tutar);
                    // These sums run over the full list, ignoring dates and IslemTuru, so Kalan is
                    // the all-time balance of Sign 1 minus Sign 0 quantities.
                    decimal? genelgiren = liste.Where(a => a.Stok_LogicalRef == item.FirstOrDefault().Stok_LogicalRef && a.Sign == 1).Sum(a => a.Miktar);
                    decimal? genelcikan = liste.Where(a => a.Stok_LogicalRef == item.FirstOrDefault().Stok_LogicalRef && a.Sign == 0).Sum(a => a.Miktar);
                    row.Kalan = (genelgiren ?? 0) - (genelcikan ?? 0);
                    // Example: all-time in 100 and out 30 give Kalan 70. With 20 out in range,
                    // TarihItibariStok is 90. If CikisTutari is 400, the average exit price is 20,
                    // so KalanStokOrtalamaTutari is 1400 and SatisPerformansi is 20/90 rounded to
                    // 0.22.
                    row.TarihItibariStok = row.ToplamCikan + row.Kalan;
                    // The zero checks prevent division by zero; such rows get 0.
                    row.KalanStokOrtalamaTutari = row.ToplamCikan != 0 ? row.Kalan * (row.CikisTutari / row.ToplamCikan) : 0;
                    row.SatisPerformansi = Decimal.Round(row.TarihItibariStok != 0 ? row.ToplamCikan / row.TarihItibariStok : 0, 2, MidpointRounding.AwayFromZero);
                    genelliste.Add(row);
                }
            });
            Genel.LoadingPanelClose();
            // The same list instance is assigned every time, so RefreshData makes the grid re-read
            // its rows.
            grid.ItemsSource = genelliste;
            grid.RefreshData();
            grid.View.FocusedRowHandle = index;
        }
        

        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            ListeDoldur();
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {

        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, "SATIŞ PERFORMANS RAPORU");
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                // If the host is not a JalmevexPopup, the cast fails and the catch closes the
                // active tab instead.
                var window = (JalmevexPopup)Window.GetWindow(this);
                window.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // Saving the focused handle first lets ListeDoldur put the cursor back on the same row
            // position after reloading.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

         /// <summary>
         /// One report row per stock reference, filled by ListeDoldur and shown and printed through
         /// the grid.
         /// </summary>
         public class SatisPerformans
        {
            public string Code { get; set; }
            public string Name { get; set; }
            public string KategoriAdi { get; set; }
            public string MarkaAdi { get; set; }
            public decimal ToplamGiren { get; set; }
            public decimal GirisTutari { get; set; }
            public decimal ToplamCikan { get; set; }
            public decimal CikisTutari { get; set; }
            public decimal Kalan { get; set; }
            public decimal KalanStokOrtalamaTutari { get; set; }
            public decimal TarihItibariStok { get; set; }
            public decimal SatisPerformansi { get; set; }
        }
    }
}
