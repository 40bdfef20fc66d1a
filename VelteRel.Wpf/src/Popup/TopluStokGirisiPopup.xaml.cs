/*
 * Collects a batch of direct stock entries and posts them together. A product is found by barcode
 * (stokbul) or picked from a stock-card dialog (StokSecPopup). Either path assigns SeciliStok,
 * whose setter fills the entry fields. Ekle then copies that product, with the typed quantity and
 * unit price, into genelliste, which ListeDoldur binds to the grid. Saving (btn_guncelle_my_Click)
 * writes one stock movement per row, optionally rewrites each card's Price1, and then empties the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MahApps.Metro.Controls;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System.Threading.Tasks;
using VelteRel.DAL.Enums;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors.Helpers;
using VelteRel.Wpf.Pages;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// TopluStokGirisi.xaml etkileşim mantığı
    /// </summary>
    public partial class TopluStokGirisiPopup : UserControl
    {
        /// <summary>
        /// Host window, set in the Loaded handler and closed by btn_kapat_Click; StokSecPopup and
        /// btn_DUZELT_my_Click declare their own local popup variables, which do not touch this
        /// field.
        /// </summary>
        JalmevexPopup popup;
        int index = 0;
        Vw_Stoklar seciliStok;
        /// <summary>
        /// Pending entries bound to the grid; save is enabled only while it holds rows, and it is
        /// cleared after a successful save.
        /// </summary>
        List<DogrudanStokGirisListesi> genelliste = new List<DogrudanStokGirisListesi>();
        List<DogrudanStokGirisListesi> genelliste_temp = new List<DogrudanStokGirisListesi>();

        public int? CariLogicalRef { get; set; }

        /// <summary>
        /// A stock view row plus the quantity and unit price typed for this entry; the other
        /// properties are copied from the selected stock when it is added.
        /// </summary>
        public class DogrudanStokGirisListesi : Vw_Stoklar
        {
            public decimal YeniMiktar { get; set; }
            public decimal YeniBirimFiyati { get; set; }
        }

        public TopluStokGirisiPopup()
        {
            InitializeComponent();
            Loaded += TopluStokGirisiPopup_Loaded;
        }

        private void TopluStokGirisiPopup_Loaded(object sender, RoutedEventArgs e)
        {

            // The hosting window must be a JalmevexPopup, otherwise this cast throws.
            popup = (JalmevexPopup)Window.GetWindow(this);
            // ESC and F3 both close the control, and F5 rebinds the grid.
            HotKeyPress hotKeyPress = new HotKeyPress();
            CommandBindings.AddRange(hotKeyPress.HotKeyPressList());
            hotKeyPress.ESC_Press += btn_kapat_Click;
            hotKeyPress.F3_Press += btn_kapat_Click;
            hotKeyPress.F5_Press += btn_yenile_my_Click;
            // Save stays disabled until ListeDoldur finds at least one pending row.
            btn_kaydet.IsEnabled = false;
            popup.WindowStyle = WindowStyle.SingleBorderWindow;
            StokBarkod.Focus();
        }

        /// <summary>
        /// Rebinds the grid to the same genelliste instance and toggles save by its count; it never
        /// reloads or filters rows, so every handler that calls it only refreshes what is already
        /// in the list.
        /// </summary>
        private void ListeDoldur()
        {
            if (genelliste.Count > 0)
            {
                btn_kaydet.IsEnabled = true;
            }
            else
            {
                btn_kaydet.IsEnabled = false;
            }

            grid.ItemsSource = genelliste;
            grid.RefreshData();
            // Focus goes to the row handle equal to the list count, which points just past the
            // last row index.
            grid.View.FocusedRowHandle = genelliste.Count;
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If closing the host window throws, the handler falls back to closing the active
                // tab instead.
                popup.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // Remembers the focused row handle in index before rebinding.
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
            if(e.Key == Key.Return)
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

        /// <summary>
        /// Rows are posted one at a time, and each save call is awaited on a background task before
        /// the next row starts.
        /// </summary>
        private async void btn_guncelle_my_Click(object sender, EventArgs e)
        {
            Genel.LoadingPanelOpen();
            foreach (var item in genelliste)
            {
                var miktar = item.YeniMiktar;
                var signdegeri = Sign.Giris;
                var islemturu = StokHareketIslemTuru.DogrudanGiris;
                var UrunId = item.LogicalRef;
                var birimfiyati = item.YeniBirimFiyati;
                var kdvorani = item.Vat.GetValueOrDefault();

                // The entered price is treated as VAT-inclusive. For example, quantity 2 at 59
                // with 18% VAT gives tutar 118, aratutar 118 / 1.18 = 100 and KDVTutar 18; a null
                // Vat gives divisor 1 and zero VAT.
                var tutar = miktar * birimfiyati;
                var aratutar = tutar / (decimal)((kdvorani / 100f) + 1);
                var KDVTutar = tutar - aratutar;
                await Task.Factory.StartNew(() =>
                 {
                     Genel.SayimSonucuStokHareketleriOlustur(signdegeri, islemturu, UrunId, miktar, birimfiyati, aratutar, tutar, kdvorani, KDVTutar);
                 });
            }
            // Optionally makes each posted price the card's Price1. If a product appears in
            // several rows, the first row's price wins.
            if (Genel.Parametreler.AlisFiyatiniSonSatinalmadanAl == true)
            {
                var urunids = genelliste.Select(a => a.LogicalRef).ToList();
                // The cards are loaded again by LogicalRef, so the update goes to the stored card
                // rather than to the view rows in genelliste.
                var urunlistesi = new BllStokKartlari().GetAll_AsNoTracking(a => urunids.Contains(a.LogicalRef));

                foreach (var urun in urunlistesi)
                {
                    urun.Price1 = genelliste.FirstOrDefault(a => a.LogicalRef == urun.LogicalRef)?.YeniBirimFiyati ?? 0;
                    urun.FiyatDegisimTarihi = DateTime.Now;
                    await Task.Factory.StartNew(() =>
                    {
                        new BllStokKartlari().Guncelle(urun);
                    });
                }
            }
            Genel.LoadingPanelClose();
            // Clearing before ListeDoldur disables save again, and SeciliStok = null empties the
            // entry fields.
            genelliste.Clear();

            ListeDoldur();
            SeciliStok = null;
            JalmevexMessageBox.Information("İşlem Tamamlandı");
        }

        private void table_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var row = grid.GetRow(e.RowHandle) as DogrudanStokGirisListesi;
            if (row != null)
            {
                // An edited row is added to genelliste only when no entry with the same LogicalRef
                // is already there.
                var satir = genelliste.FirstOrDefault(a => a.LogicalRef == row.LogicalRef);
                if (satir == null)
                {
                    genelliste.Add(row);
                }
                else
                    satir = row;
            }
        }
        private void btn_stok_ekle_my_Click(object sender, EventArgs e)
        {
            Ekle();
        }

        private void StokBarkod_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            StokSecPopup();
        }
        /// <summary>
        /// Dims the parent window while the stock-card list is open as a modal dialog. A confirmed
        /// choice becomes SeciliStok; a cancel clears it.
        /// </summary>
        public void StokSecPopup()
        {
            var ebeveyn = Window.GetWindow(this);
            ebeveyn.Opacity = 0.9;
            var popup = new JalmevexPopup(new StokKartlariPage(true));
            popup.Baslik = "Stok Kartlar";
            popup.ShowDialog();
            if (popup.DialogResult == true)
            {
                SeciliStok = popup.SeciliStokKarti;
            }
            else
                SeciliStok = null;

            ebeveyn.Opacity = 1;
            // The SeciliStok setter focuses the unit price first, but this then moves focus to the
            // quantity box.
            if (SeciliStok != null)
            {
                StokMiktar.Focus();
            }
            else
            {
                StokBarkod.Focus();
                StokBarkod.SelectAll();
            }
        }

        /// <summary>
        /// Assigning a stock fills barcode, name, unit, remaining quantity and a suggested unit
        /// price, then enables the add button. Assigning null clears every entry field, including
        /// quantity, and returns focus to the barcode box.
        /// </summary>
        public Vw_Stoklar SeciliStok
        {
            get { return seciliStok; }
            set
            {
                seciliStok = value;
                if (SeciliStok != null)
                {
                    StokBarkod.EditValue = SeciliStok.Barcode1;
                    StokAdi.EditValue = SeciliStok.Name;
                    StokBirim.EditValue = SeciliStok.BirimAdi;
                    // The suggested price is NetFiyat from the last returned movement for this
                    // item with Sign 1. Price1 is used when there is no such movement or its
                    // NetFiyat is null.
                    var oncekiFiyat = new BllStokHareketleri().GetAll_AsNoTracking(a=>a.ItemsRef == SeciliStok.LogicalRef && a.Sign==1)
                        .LastOrDefault()?.NetFiyat ?? SeciliStok.Price1;
                    StokBirimFiyati.EditValue = oncekiFiyat;
                    StokKalan.EditValue = SeciliStok.Kalan;
                    StokBirimFiyati.Focus();
                    StokBirimFiyati.SelectAll();
                    btn_stok_ekle.Content = "EKLE";
                    btn_stok_ekle.IsEnabled = true;
                }
                else
                {
                    StokBarkod.EditValue = null;
                    StokAdi.EditValue = null;
                    StokBirim.EditValue = null;
                    StokMiktar.EditValue = null;
                    StokKalan.EditValue = null;
                    StokBirimFiyati.EditValue = null;
                    btn_stok_ekle.IsEnabled = false;
                    StokBarkod.Focus();
                    StokBarkod.SelectAll();
                }
            }
        }
        private void StokBarkod_KeyUp(object sender, KeyEventArgs e)
        {

            // Enter in the barcode box starts the lookup only when NullorEmtyCheck passes on the
            // typed text.
            if (e.Key== Key.Return && StokBarkod.Text.NullorEmtyCheck())
            {
                stokbul();
            }
        }

        private void StokBirimFiyati_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter on the price moves on to quantity, so the keyboard flow is barcode, price,
            // quantity.
            if (e.Key == Key.Return && StokBirimFiyati.Text.NullorEmtyCheck())
            {
                StokMiktar.Focus();
                StokMiktar.SelectAll();
            }
        }
        /// <summary>
        /// Looks up the product on a background task. It first maps the text through the barcode
        /// table to an ItemsRef, then matches the view by Barcode1, Barcode2 or that ItemsRef.
        /// </summary>
        private async void stokbul()
        {
            var barkod = StokBarkod.Text;
            Vw_Stoklar stok = null;

            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                var urun_id = new BllBarcode().FirstorDefault(a => a.Barcode == barkod)?.ItemsRef;
                stok = new Bll_Vw_Stoklar().FirstorDefault(a => a.Barcode1 == barkod || a.Barcode2 == barkod || a.LogicalRef==urun_id);
            });
            // The loading panel is closed on both branches before any message is shown.
            if (stok != null)
            {
                Genel.LoadingPanelClose();
                SeciliStok = stok;
            }
            else
            {
                SeciliStok = null;
                Genel.LoadingPanelClose();
                JalmevexMessageBox.Alert($"{barkod} Barkodlu Ürün Bulunamadı");
                StokBarkod.Focus();
            }

        }
        private void StokMiktar_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter in the quantity box adds the row only when a product is selected and both the
            // barcode and quantity texts pass NullorEmtyCheck.
            if (e.Key == Key.Return && StokBarkod.Text.NullorEmtyCheck() && StokMiktar.Text.NullorEmtyCheck() && SeciliStok!=null)
            {
                Ekle();
            }
        }
        /// <summary>
        /// Does nothing when no product is selected. Adding the same product twice creates two
        /// separate rows; nothing is merged.
        /// </summary>
        public void Ekle()
        {
            if(SeciliStok !=null)
            {
                if(!string.IsNullOrEmpty(StokMiktar.Text))
                {
                    var stok = new DogrudanStokGirisListesi();
                    Prosess.EntityCopyToEntity(SeciliStok, stok);
                    // Dots are turned into commas before parsing with the current culture, so
                    // "2.5" is read as 2,5. Text that is not a number shows an alert and adds
                    // nothing.
                    decimal miktar;
                    if (!decimal.TryParse(StokMiktar.Text.Replace(".", ","), out miktar))
                    {
                        JalmevexMessageBox.Alert("Miktar Giriniz");
                        return;
                    }
                    stok.YeniMiktar = miktar;
                    // The price text goes through ParaBasamak and TryConvertToDecimal, then is
                    // rounded to two places with midpoint away from zero, so 12.345 becomes 12.35.
                    stok.YeniBirimFiyati = Math.Round(ObjectToDecimalConverter.TryConvertToDecimal(StokBirimFiyati.Text.ParaBasamak()), 2, MidpointRounding.AwayFromZero);
                    genelliste.Add(stok);
                    ListeDoldur();
                    // Clearing the selection resets the fields for the next scan.
                    SeciliStok = null;
                }
                else
                {
                    JalmevexMessageBox.Alert("Miktar Giriniz");
                }
            }
            
        }
        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_satirsil_my_Click(object sender, EventArgs e)
        {
            // Only the row selected in the grid is removed, and the entry fields are reset
            // afterwards.
            var secili = (DogrudanStokGirisListesi)grid.SelectedItem;
            if (secili != null)
            {
                genelliste.Remove(secili);
                SeciliStok = null;
                StokBarkod.Focus();
                ListeDoldur();
            }
        }

        /// <summary>
        /// Opens the stock-card editor for the selected row's product, loaded fresh by LogicalRef.
        /// </summary>
        private void btn_DUZELT_my_Click(object sender, EventArgs e)
        {
            Vw_Stoklar urun = (Vw_Stoklar)grid.SelectedItem;
            if (urun != null)
            {
                index = grid.View.FocusedRowHandle;
                Opacity = 0.9;
                var stokKarti = new BllStokKartlari().GetAll_AsNoTracking(a => a.LogicalRef == urun.LogicalRef).FirstOrDefault();
                var popup = new JalmevexPopup(new StokKartiTanimlamaPopup(stokKarti, false, null));
                popup.Baslik = "Stok Karti Düzenle";
                popup.ShowDialog();
                if (popup.DialogResult == true)
                {
                    // After a confirmed edit, only the existing rows are rebound. Values copied
                    // into genelliste when the row was added are not refreshed from the edited
                    // card.
                    ListeDoldur();
                }
                Opacity = 1;
            }
        }
    }
}
