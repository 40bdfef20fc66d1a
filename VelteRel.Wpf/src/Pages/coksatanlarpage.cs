/*
 * Builds a best-sellers list from stock movements. Incoming movements are summed over all dates,
 * and outgoing ones only within the optional start and end dates. One SatisPerformans row is made
 * for each stock item with outgoing quantity. ListeDoldur runs on load and from the list and
 * refresh buttons: it aggregates into the shared genelliste field on a background task, then binds
 * the grid sorted by outgoing quantity, largest first. The refresh button saves the focused row in
 * index so that the reload can refocus it.
 */
using DevExpress.Xpf.Grid;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors.Helpers;

namespace VelteRel.Wpf.Pages
{
    public partial class CokSatanlarPage
    {
        /// <summary>
        /// Row handle to refocus after a reload; only the refresh button updates it, so the list
        /// button reuses the last saved value, starting from 0.
        /// </summary>
        int index;

        public CokSatanlarPage()
        {
            InitializeComponent();
            Loaded += CokSatanlarPage_Loaded;
        }

        private void CokSatanlarPage_Loaded(object sender, RoutedEventArgs e)
        {
            var hotKeyPress = new HotKeyPress();
            this.CommandBindings.AddRange(hotKeyPress.HotKeyPressList());

            hotKeyPress.ESC_Press += btn_kapat_my_Click;
            hotKeyPress.F3_Press += btn_kapat_my_Click;
            ListeDoldur();
        }

        private List<SatisPerformans> genelliste = new List<SatisPerformans>();

        private async void ListeDoldur()
        {
            // Cleared before each run so that repeated listings do not append to the rows of
            // earlier runs.
            genelliste.Clear();
            // Both dates are read on the UI thread before the background task starts; a null
            // editor value leaves that side of the range open.
            DateTime? baslangic = date_baslangic.EditValue == null ? (DateTime?)null : ObjectToDateTimeConverter.TryConvertToDateTime(date_baslangic.EditValue).ToSadeceTarih();
            DateTime? bitis = date_bitis.EditValue == null ? (DateTime?)null : ObjectToDateTimeConverter.TryConvertToDateTime(date_bitis.EditValue).ToSadeceTarih();

            Genel.LoadingPanelOpen();

            await Task.Factory.StartNew(() =>
            {
                var Stok_ha = new BLL.View.StokHareketView().TumListe(a => a.Sign == (byte)DAL.Enums.Sign.Giris);
                var StokCikis_ha = new BLL.View.StokHareketView().TumListe(a => a.Sign == (byte)DAL.Enums.Sign.Cikis).AsEnumerable();

                // The date range narrows only the outgoing movements, and the incoming totals
                // below stay across all dates. The query is deferred, so each later Where and Sum
                // reruns these filters.
                if (bitis != null)
                {
                    StokCikis_ha = StokCikis_ha.Where(a => a.IslemTarihi.Value.Date <= (bitis));
                }
                if (baslangic != null)
                {
                    StokCikis_ha = StokCikis_ha.Where(a => a.IslemTarihi.Value.Date >= (baslangic));
                }
                var group = StokCikis_ha.GroupBy(a => a.Stok_LogicalRef);
                foreach (var item in group)
                {
                    var pr = new SatisPerformans();

                    // Code, name and brand are taken from the first outgoing movement of the item.
                    var fisCikan = StokCikis_ha.FirstOrDefault(a => a.Stok_LogicalRef == item.Key);
                    pr.Code = fisCikan.StokKodu;
                    pr.Name = fisCikan.StokAdi;

                    pr.MarkaAdi = fisCikan.MarkaAdi;

                    pr.ToplamGiren = Math.Round(Stok_ha.Where(a => a.Stok_LogicalRef == item.Key).Sum(a => a.Miktar ?? 0), 2);
                    pr.GirisTutari = Math.Round(Stok_ha.Where(a => a.Stok_LogicalRef == item.Key).Sum(a => a.Tutar), 2);

                    pr.ToplamCikan = Math.Round(StokCikis_ha.Where(a => a.Stok_LogicalRef == item.Key).Sum(a => a.Miktar ?? 0), 2);

                    // Items whose outgoing quantity sums to zero or less get no row.
                    if (pr.ToplamCikan <= 0)
                        continue;

                    pr.CikisTutari = Math.Round(StokCikis_ha.Where(a => a.Stok_LogicalRef == item.Key).Sum(a => a.Tutar), 2);

                    // Example: 100 in and 30 out give Kalan 70; KalanStokOrtalamaTutari subtracts
                    // the amounts the same way.
                    pr.Kalan = Math.Round(pr.ToplamGiren - pr.ToplamCikan, 2);

                    pr.KalanStokOrtalamaTutari = Math.Round(pr.GirisTutari - pr.CikisTutari, 2);

                    // TarihItibariStok is the quantity of that first outgoing movement, and the
                    // ratio below divides total outgoing by it: 30 out against 10 gives 300. When
                    // it is zero, the ratio stays 0.
                    pr.TarihItibariStok = Math.Round(fisCikan.Miktar ?? 0, 2);

                    if (pr.TarihItibariStok != 0)
                        pr.SatisPerformansi = Math.Round((pr.ToplamCikan / pr.TarihItibariStok) * 100, 2);
                    genelliste.Add(pr);
                }
            });

            Genel.LoadingPanelClose();
            // The grid gets a deferred descending ordering over genelliste, which is evaluated
            // when the grid enumerates it.
            grid.ItemsSource = genelliste.OrderByDescending(a => a.ToplamCikan);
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
            Genel.RaporOlustur(grid, "ÇOK SATILANLAR", false);
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                // Closes the hosting JalmevexPopup. If the page is hosted elsewhere, the cast or
                // Close throws and the active tab is closed instead.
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
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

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
