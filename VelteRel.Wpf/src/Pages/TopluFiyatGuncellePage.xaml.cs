/*
 * Lets the user filter stock rows by barcode, name, brand and category, raise or lower one of four
 * prices for every listed row by a percentage or edit grid cells, and then write those prices back
 * to the stock cards. ListeDoldur builds a LinqKit predicate from the filter controls, queries the
 * stock view on a worker thread and binds the result to the grid. Changed rows collect in
 * GuncellenenListe, and while it is non-empty GuncellemeListeKontrol disables the filter panel and
 * enables the save and cancel buttons. Saving loads the matching MX_001_ITEMS by LogicalRef,
 * copies Price1 to Price4 onto them and updates each one; cancelling drops the pending rows and
 * reloads from the database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using LinqKit;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Pairs a stock view row with a selection flag that starts as false.
    /// </summary>
    public class StokListesiTemp
    {
        public Vw_Stoklar StokKartiView { get; set; }
        public bool Secili { get; set; } = false;
    }
    /// <summary>
    ///     Interaction logic for TopluFiyatGuncellePage.xaml
    /// </summary>
    public partial class TopluFiyatGuncellePage
    {
        public int? CariLogicalRef { get; set; }
     
       
        /// <summary>
        /// Grid row handle focused after a reload; the refresh handler stores the focused handle
        /// here, and it starts at 0, the first row.
        /// </summary>
        private int index = 0;
        
        /// <summary>
        /// Rows currently bound to the grid; the percentage handlers change their prices in place
        /// and rebind this list.
        /// </summary>
        List<Vw_Stoklar> genelliste = new List<Vw_Stoklar>();
        List<Vw_Stoklar> genelliste_temp = new List<Vw_Stoklar>();
        /// <summary>
        /// Starts as an always-true filter; ListeDoldur resets it on each call so conditions from
        /// an earlier search do not pile up.
        /// </summary>
        Expression<Func<Vw_Stoklar, bool>> predicate = PredicateBuilder.True<Vw_Stoklar>();
        public TopluFiyatGuncellePage()
        {
            InitializeComponent();
            MarkaDoldur();
            KategoriDoldur();
            FiyatTurDoldur();
            Loaded += TopluFiyatGuncellePage_Loaded;
            // GuncellenenListe is created by its field initializer before this body runs, so this
            // call finds it empty and starts with save and cancel disabled and the filters
            // enabled.
            GuncellemeListeKontrol();
        }

        void KategoriDoldur()
        {
            ComboKategoriler.ItemsSource = new BllKategoriler().TumListe(true);
        }

        void FiyatTurDoldur()
        {
            // The Id of each entry picks the column the percentage handlers change: 1 is Price1, 2
            // is Price2, 3 is Price3 and 4 is Price4.
            List<FiyatTur> ss = new List<FiyatTur>();
            ss.Add(new FiyatTur() { Id=1,Adi="Alış Fiyatı"});
            ss.Add(new FiyatTur() { Id = 2, Adi = "Satış Fiyatı 1" });
            ss.Add(new FiyatTur() { Id = 3, Adi = "Satış Fiyatı 2" });
            ss.Add(new FiyatTur() { Id = 4, Adi = "Satış Fiyatı 3" });

            cmbFiyatTur.ItemsSource = ss;
        }

        void MarkaDoldur()
        {
            ComboMarkalar.ItemsSource = new BllMarkalar().TumListe(true);
        }

        private void TopluFiyatGuncellePage_Loaded(object sender, RoutedEventArgs e)
        {
            // ESC and F3 close the tab; F5 reloads the list while keeping the focused row.
            HotKeyPress p = new HotKeyPress();
            CommandBindings.AddRange(p.HotKeyPressList());
            p.ESC_Press += btn_kapat_Click;
            p.F3_Press += btn_kapat_Click;
            p.F5_Press += btn_yenile_my_Click;
        }

        private async void ListeDoldur(bool sonsatiragitsinmi = true)
        {
            predicate = PredicateBuilder.True<Vw_Stoklar>();
            if (txt_barkod.Text.NullorEmtyCheck())
            {
                // The text is copied into a local so the expression captures a string, not the
                // control; the query runs on a worker thread, where reading a WPF control would
                // throw.
                string barkod = txt_barkod.Text;
                predicate = predicate.And(a => a.Barcode1.Contains(barkod));
            }
            if (txt_stokadi.Text.NullorEmtyCheck())
            {
                string name = txt_stokadi.Text;
                predicate = predicate.And(a => a.Name.Contains(name));
            }
            MX_001_Mark secilimarka = ComboMarkalar.SelectedItem as MX_001_Mark;
            // With nothing selected the null-conditional gives null, which is not equal to 0, so
            // the null check is what skips the filter; an item whose LogicalRef is 0 adds no brand
            // condition either.
            if (secilimarka?.LogicalRef != 0 && secilimarka != null)
            {
                string marka = secilimarka.MarkName;
                predicate = predicate.And(a => a.MarkaAdi.Contains(marka));
            }
            MX_001_Categories secilikategori =
                  ComboKategoriler.SelectedItem as MX_001_Categories;
            // Same rule as the brand check: no selection or a LogicalRef of 0 leaves the category
            // unfiltered.
            if (secilikategori?.LogicalRef != 0 && secilikategori != null)
            {
                string adi = secilikategori.CategoriName;
                predicate = predicate.And(a => a.KategoriAdi.Contains(adi));
            }
            Genel.LoadingPanelOpen();
            // The query runs off the UI thread behind the loading panel; the await resumes on the
            // UI thread, so the grid is assigned there.
            await Task.Factory.StartNew(() =>
             {
                 // Conditions are joined with And, so a row must match every filled field, and
                 // each text match uses Contains: a barcode entry of 869 matches any barcode
                 // holding that sequence.
                 genelliste = (new Bll_Vw_Stoklar().GetAll_AsNoTracking(predicate)).OrderBy(x => x.Name).ToList();
             });
            Genel.LoadingPanelClose();
            grid.ItemsSource = genelliste;
            grid.RefreshData();
            // Restores the handle saved by the refresh handler; other callers reuse whatever value
            // was saved last.
            grid.View.FocusedRowHandle = index;
        }

        private static IList foobar(Type t)
        {
            Type genericListType = typeof(List<>);

            Type concreteType = genericListType.MakeGenericType(t);

            var newList = Activator.CreateInstance(concreteType);

            return (IList)newList;
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            Genel.AktifTabKapat();
        }

        private void btn_tumunulistele_my_Click(object sender, EventArgs e)
        {
            ComboKategoriler.SelectedIndex = 0;
            ComboMarkalar.SelectedIndex = 0;
            txt_barkod.Text = "";
            txt_stokadi.Text = "";
            txt_barkod.Focus();
            ListeDoldur();
        }

        private void btn_yazdir_my_Click_1(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, "PUAN HAREKETLERİ RAPORU", false);
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // Saves the focused row so ListeDoldur can focus the same handle after reloading.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        private void ComboMarkalar_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }

        private void ComboKategoriler_SelectedIndexChanged(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }
        
        private void btn_ara_my_Click(object sender, EventArgs e)
        {
            ListeDoldur();
        }
        private void txt_barkod_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ListeDoldur();
            }
        }
        private void txt_stokadi_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ListeDoldur();
            }
        }

        private void btn_yenile_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private async void btn_guncelle_my_Click(object sender, EventArgs e)
        {
           List<int> IdListesi=  new List<int>();
            // Ids of all pending rows; a row added more than once repeats its id, and Contains
            // still loads that stock card once.
            IdListesi = GuncellenenListe.Select(a => a.LogicalRef).ToList();
            List<MX_001_ITEMS> GuncellenecekUrunListesi = new List<MX_001_ITEMS>();
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                // Only stock cards whose LogicalRef is in the list are loaded, so an id with no
                // card is simply skipped.
                GuncellenecekUrunListesi = new BllStokKartlari().GetAll_AsNoTracking(a => IdListesi.Contains(a.LogicalRef)).ToList();
                foreach (var item in GuncellenecekUrunListesi)
                {
                    // Each loaded card's LogicalRef came from GuncellenenListe, so the lookup
                    // finds the row whose prices are copied.
                    var Urun = GuncellenenListe.FirstOrDefault(a => a.LogicalRef == item.LogicalRef);
                    // All four prices are copied whichever one was edited, so the card takes every
                    // current value from the row.
                    item.Price1 = Urun.Price1;item.Price2 = Urun.Price2;item.Price3 = Urun.Price3;item.Price4 = Urun.Price4;
                    // The change date is stamped on each saved card, even when its prices equal
                    // the stored ones.
                    item.FiyatDegisimTarihi = DateTime.Now;
                    new BllStokKartlari().Guncelle(item);
                }
            });
            Genel.LoadingPanelClose();
            // Clearing after the save re-enables the filters; the grid keeps showing the edited
            // rows until the next reload.
            GuncellenenListe.Clear();
            GuncellemeListeKontrol();
        }

        private void table_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var row = grid.GetRow(e.RowHandle) as Vw_Stoklar;
            if (row != null)
            {
                // Rows are matched by LogicalRef; the grid writes edits into the bound object
                // itself, so a row already pending carries the new value without a second entry.
                var Secili = GuncellenenListe.FirstOrDefault(a => a.LogicalRef == row.LogicalRef);
                if (Secili == null)
                {
                    GuncellenenListe.Add(row);
                }
                else
                {
                    Secili = row;
                }
                GuncellemeListeKontrol();
            }
        }

        private void GuncellemeListeKontrol()
        {
            // A non-empty pending list locks the filter panel, so a reload cannot replace
            // genelliste with fresh objects while edits still wait to be saved.
            if (GuncellenenListe.Count>0)
            {
                btn_guncelle.IsEnabled = true;
                btn_guncelle_iptal.IsEnabled = true;
                ust_filter.IsEnabled = false;
            }
            else
            {
                btn_guncelle.IsEnabled = false;
                btn_guncelle_iptal.IsEnabled = false;
                ust_filter.IsEnabled = true;
            }
        }

        List<Vw_Stoklar> GuncellenenListe = new List<Vw_Stoklar>();

        public class FiyatTur
        {
            public int Id { get; set; }
            public string Adi { get; set; }
        }

        private void btn_guncelle_iptal_my_Click(object sender, EventArgs e)
        {
            GuncellenenListe.Clear();
            GuncellemeListeKontrol();
            // Reloading fetches new untracked rows from the database, which drops the in-memory
            // price changes shown in the grid.
            ListeDoldur();
        }

        //Arttır
        private void btnArttir_Click(object sender, RoutedEventArgs e)
        {
           
            try
            {
                // With an empty grid no price is changed and an alert is shown instead.
                if (genelliste.Count > 0 )
                {
                   // Parsed with the current culture; a non-numeric rate throws before any price
                   // changes and the empty catch ends the handler.
                   var oran= decimal.Parse(txt_Oran.Text);
                    List<Vw_Stoklar> gecici = new List<Vw_Stoklar>();
                    var seciliaaaa = (FiyatTur)cmbFiyatTur.SelectedItem;
                    // With no price type selected the cast yields null and reading Id throws,
                    // again before any row is changed.
                    int seciliID = seciliaaaa.Id;
                    if (seciliID == 1)
                    {//Alış
                        foreach (var item in genelliste)
                        {
                            Vw_Stoklar t =new Vw_Stoklar();
                            // New price is the old one plus oran percent of it: Price1 80 with
                            // oran 25 gives 80 + 80 * 0.25 = 100.
                            var yeni=item.Price1 + (item.Price1 * (oran / 100));
                            // The row itself is changed, so gecici ends up holding the same
                            // objects as genelliste, in the same order.
                            t = item;
                            t.Price1 = yeni;
                            gecici.Add(t);
                            // Every listed row becomes pending; a second click appends the same
                            // rows again and compounds the change, so 100 at 25 percent becomes
                            // 125.
                            GuncellenenListe.Add(t);
                        }
                    }
                    else if (seciliID == 2)
                    {//Satış 1
                        foreach (var item in genelliste)
                        {
                          Vw_Stoklar t = new Vw_Stoklar();
                          var yeni = item.Price2 + (item.Price2 * (oran / 100));
                            t=item;
                            t.Price2 = yeni;
                            gecici.Add(t);
                            GuncellenenListe.Add(t);
                        }
                    }
                    else if (seciliID == 3)
                    {//Satış 2
                        foreach (var item in genelliste)
                        {
                          Vw_Stoklar t = new Vw_Stoklar();
                          var yeni = item.Price3 + (item.Price3 * (oran / 100));
                            t=item;
                            t.Price3 = yeni;
                            gecici.Add(t);
                            GuncellenenListe.Add(t);
                        }
                    }
                    else if (seciliID == 4)
                    {//Satış 3
                        foreach (var item in genelliste)
                        {
                            Vw_Stoklar t = new Vw_Stoklar();
                            var yeni = item.Price4 + (item.Price4 * (oran / 100));
                            t = item;
                            t.Price4 = yeni;
                            gecici.Add(t);
                            GuncellenenListe.Add(t);
                        }
                    }
                  
                    // Clear runs on the old list object and gecici then takes its place; as both
                    // hold the same rows, the rebind shows them with their new prices.
                    genelliste.Clear();
                    genelliste = gecici;
                    grid.ItemsSource = genelliste;
                    grid.RefreshData();
                    // The rows are now pending, so this locks the filters and enables save and
                    // cancel.
                    GuncellemeListeKontrol();
                }
                else
                {
                    JalmevexMessageBox.Alert("Ürün Bulunamadı");
                }
            }
            catch
            {

            }
        }


      


        //Eksilt
        private void btnEksilt_Click(object sender, RoutedEventArgs e)
        {
            
            try
            {
                // Same flow as btnArttir, only subtracting; the same parse and selection failures
                // end it through the empty catch.
                if (genelliste.Count > 0)
                {
                    var oran = decimal.Parse(txt_Oran.Text);
                    List<Vw_Stoklar> gecici = new List<Vw_Stoklar>();
                    var seciliaaaa = (FiyatTur)cmbFiyatTur.SelectedItem;
                    int seciliID = seciliaaaa.Id;
                    if (seciliID == 1)
                    {//Alış
                        foreach (var item in genelliste)
                        {
                            Vw_Stoklar t = new Vw_Stoklar();
                            // Lowers by oran percent: Price1 80 with oran 25 gives 80 - 20 = 60;
                            // oran 100 gives 0 and a larger oran gives a negative price.
                            var yeni = item.Price1 - (item.Price1 * (oran / 100));
                            t = item;
                            t.Price1 = yeni;
                            gecici.Add(t);
                            GuncellenenListe.Add(t);
                        }
                    }
                    else if (seciliID == 2)
                    {//Satış 1
                        foreach (var item in genelliste)
                        {
                            Vw_Stoklar t = new Vw_Stoklar();
                            var yeni = item.Price2 - (item.Price2 * (oran / 100));
                            t = item;
                            t.Price2 = yeni;
                            gecici.Add(t);
                            GuncellenenListe.Add(t);
                        }
                    }
                    else if (seciliID == 3)
                    {//Satış 2
                        foreach (var item in genelliste)
                        {
                            Vw_Stoklar t = new Vw_Stoklar();
                            var yeni = item.Price3 - (item.Price3 * (oran / 100));
                            t = item;
                            t.Price3 = yeni;
                            gecici.Add(t);
                            GuncellenenListe.Add(t);
                        }
                    }
                    else if (seciliID == 4)
                    {//Satış 3
                        foreach (var item in genelliste)
                        {
                            Vw_Stoklar t = new Vw_Stoklar();
                            var yeni = item.Price4 - (item.Price4 * (oran / 100));
                            t = item;
                            t.Price4 = yeni;
                            gecici.Add(t);
                            GuncellenenListe.Add(t);
                        }
                    }

                    // Rebinding shows the lowered prices, and the next call locks the filters
                    // because every listed row is now pending.
                    genelliste.Clear();
                    genelliste = gecici;
                    grid.ItemsSource = genelliste;
                    grid.RefreshData();
                    GuncellemeListeKontrol();
                }
                else
                {
                    JalmevexMessageBox.Alert("Ürün Bulunamadı");
                }
            }
            catch
            {

            }
        }
    }
}
