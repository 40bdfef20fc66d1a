/*
 * Edits the variants of one stock card in a modal window, where variants are the records whose
 * ParentId equals the parent's LogicalRef. GridDoldur loads them into varyantListesi, which backs
 * lstVaryantlar. btnEkle_Click appends unsaved rows marked with LogicalRef -1, and btnSil_Click
 * removes a row, deleting an already stored one from the store at once. btnKaydet_Click walks the
 * list, inserting new rows with fields copied from the parent and updating stored ones, skips any
 * row whose code or barcode is already used, then reloads from the store.
 */
using VelteRel.BLL;
using VelteRel.DAL;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    public partial class StokKartiVaryantModal : Window
    {
        /// <summary>
        /// The parent stock card passed in; its LogicalRef selects the variants and its fields seed
        /// each new variant.
        /// </summary>
        MX_001_ITEMS secilenStokKarti = null;
        /// <summary>
        /// Working list shown in lstVaryantlar: stored variants plus rows added since the last
        /// load, all replaced whenever GridDoldur runs.
        /// </summary>
        List<MX_001_ITEMS> varyantListesi = new List<MX_001_ITEMS>();
        public StokKartiVaryantModal(MX_001_ITEMS _secilenStokKarti)
        {
            secilenStokKarti = _secilenStokKarti;
            InitializeComponent();
            this.Title = secilenStokKarti.Name + " varyantları";
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            GridDoldur();
        }

        private void btnKaydet_Click(object sender, RoutedEventArgs e)
        {
            VaryantKaydet();
        }

        void VaryantKaydet()
        {
            string uyari = "";
            foreach (MX_001_ITEMS item in varyantListesi)
            {
                // -1 marks a row created by btnEkle_Click that has not been stored yet.
                if (item.LogicalRef == -1)
                {
                    item.BirimId = secilenStokKarti.BirimId;
                    item.CategoriId = secilenStokKarti.CategoriId;
                    item.EkranSiraNo = secilenStokKarti.EkranSiraNo;
                    item.Entegrasyon = secilenStokKarti.Entegrasyon;
                    item.FiyatDegisimTarihi = secilenStokKarti.FiyatDegisimTarihi;
                    item.Guncellendi = secilenStokKarti.Guncellendi;
                    item.Hit = secilenStokKarti.Hit;
                    item.Image1 = secilenStokKarti.Image1;
                    item.Image2 = secilenStokKarti.Image2;
                    item.IsTerazi = secilenStokKarti.IsTerazi;
                    item.MarkId = secilenStokKarti.MarkId;
                    item.MaximumSeviye = secilenStokKarti.MaximumSeviye;
                    item.MinumumSeviye = secilenStokKarti.MinumumSeviye;
                    // Links the new row to the parent; GridDoldur finds variants by this value.
                    item.ParentId = secilenStokKarti.LogicalRef;
                    item.PLU = false;
                    item.Status = secilenStokKarti.Status;
                    item.Vat = secilenStokKarti.Vat;
                    item.VatGrupId = secilenStokKarti.VatGrupId;
                    item.WebStatus = secilenStokKarti.WebStatus;

                    // A new row is rejected if any stored record has the same barcode or the same
                    // code; the clash is added to uyari and the row is not inserted.
                    MX_001_ITEMS varyantKayitKontrol = new BllStokKartlari().GetAll(a => a.Barcode1 == item.Barcode1 || a.Code == item.Code).FirstOrDefault();

                    if (varyantKayitKontrol != null)
                    {
                        uyari += item.Code + " kodlu varyantın kodu veya barkodu daha önce tanımlanmış. \r\n";
                    }
                    else
                        new BllStokKartlari().Add(item);
                }
                else
                {
                    // Same check for a stored row, but its own record is excluded by LogicalRef,
                    // so keeping its code and barcode unchanged is not a clash.
                    MX_001_ITEMS varyantRecordCekContol = new BllStokKartlari().GetAll(a => (a.Barcode1 == item.Barcode1 || a.Code == item.Code) && a.LogicalRef != item.LogicalRef).FirstOrDefault();
                    if (varyantRecordCekContol != null)
                    {
                        uyari += item.Code + " kodlu varyantın kodu veya barkodu daha önce tanımlanmış.\r\n";
                    }
                    else
                        new BllStokKartlari().Update(item);
                }
            }
            if (uyari != "")
            {
                MessageBox.Show(uyari);
            }
            // The reload replaces varyantListesi with what the store now holds, so new rows that
            // were rejected drop out of the list.
            GridDoldur();
        }

        void GridDoldur()
        {
            if (secilenStokKarti != null)
            {
                int stokID = secilenStokKarti.LogicalRef;
                varyantListesi = new BllStokKartlari().GetAll(a => a.ParentId == stokID).ToList();
                lstVaryantlar.ItemsSource = null;
                lstVaryantlar.ItemsSource = varyantListesi;
            }
        }

        private void btnEkle_Click(object sender, RoutedEventArgs e)
        {
            MX_001_ITEMS item = new MX_001_ITEMS();
            item.LogicalRef = -1;
            item.Name = txtAdi.Text;
            item.Code = txtKodu.Text;
            item.Barcode1 = txtBarkod.Text;
            // An empty box gives 0; other text is parsed with the current culture and, if not
            // numeric, the user is warned and nothing is added.
            decimal fiyat1 = 0, fiyat2 = 0, fiyat3 = 0, fiyat4 = 0;
            if ((txtFiyat1.Text != "" && !decimal.TryParse(txtFiyat1.Text, out fiyat1))
                || (txtFiyat2.Text != "" && !decimal.TryParse(txtFiyat2.Text, out fiyat2))
                || (txtFiyat3.Text != "" && !decimal.TryParse(txtFiyat3.Text, out fiyat3))
                || (txtFiyat4.Text != "" && !decimal.TryParse(txtFiyat4.Text, out fiyat4)))
            {
                MessageBox.Show("Fiyat alanlarına geçerli bir sayı giriniz.");
                return;
            }
            item.Price1 = fiyat1;
            item.Price2 = fiyat2;
            item.Price3 = fiyat3;
            item.Price4 = fiyat4;

            varyantListesi.Add(item);
            // ItemsSource is cleared before the same list is assigned again so the view rebuilds,
            // because a List<T> raises no change notifications.
            lstVaryantlar.ItemsSource = null;
            lstVaryantlar.ItemsSource = varyantListesi;
        }

        private void btnSil_Click(object sender, RoutedEventArgs e)
        {
            var btn = (Button)sender;
            MX_001_ITEMS item = (MX_001_ITEMS)btn.Tag;
            // Only stored rows, with a positive LogicalRef, are deleted from the store, and this
            // happens right away rather than on save; unsaved rows just leave the list.
            if (item.LogicalRef > 0)
            {
                new BllStokKartlari().Remove(item);
            }
            varyantListesi.Remove(item);
            lstVaryantlar.ItemsSource = null;
            lstVaryantlar.ItemsSource = varyantListesi;
        }
    }
}
