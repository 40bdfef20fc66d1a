/*
 * Applies a bulk price change to a list of stock items, either as a fixed amount or as a
 * percentage, on one of four price fields chosen in a combo box. The constructor stores the item
 * list and fills the combo. On Loaded the hosting JalmevexPopup is captured, and the close and
 * update handlers then rely on it. The update handler reloads the items' records by LogicalRef on
 * a background task. It changes the chosen price on each record, stamps the change time, saves the
 * records one at a time, and closes the popup with a true DialogResult.
 */
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using static VelteRel.Wpf.Pages.ParametrelerPage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for TopluFiyatGuncellePopup.xaml
    /// </summary>
    public partial class TopluFiyatGuncellePopup : UserControl
    {
        /// <summary>
        /// Reported as the dialog result; it becomes true only after an update run finishes, so
        /// closing before that returns false.
        /// </summary>
        bool IslemYapıldimi = false;
        /// <summary>
        /// Captured in the Loaded handler; the close and update handlers assume it is already set.
        /// </summary>
        JalmevexPopup popup;
        private readonly List<Vw_Stoklar> _urunlistesi;
        public TopluFiyatGuncellePopup(List<Vw_Stoklar> urunlistesi)
        {
            _urunlistesi = urunlistesi;
            InitializeComponent();
            OnTanimliFİyat();
            Loaded += TopluFiyatGuncellePopup_Loaded;
            txt_Oran.Focus();
        }
        private void TopluFiyatGuncellePopup_Loaded(object sender, RoutedEventArgs e)
        {
            popup = (JalmevexPopup)Window.GetWindow(this);

            popup.Press.ESC_Press += btn_kapat_my_Click;
        }
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.DialogResult = IslemYapıldimi;
            popup.Close();
        }

        private void btn_kaydet_my_Click(object sender, EventArgs e)
        {

        }
        private void Aa_Event(object sender, EventArgs e)
        {
            MessageBox.Show("1111");
        }
        private async void btn_arttir_my_Click(object sender, EventArgs e)
        {
            // Divisor that turns the percentage entered in txt_Oran into a fraction.
            int dmy = 100;
            // The button's Tag gives the direction multiplier: a Tag of -1 turns an entered 10
            // into a decrease of 10, and a Tag of 1 turns it into an increase.
            int islem = Convert.ToInt32((sender as Button).Tag.ToString());
            int fiyatipi = Convert.ToInt32(ComboFiyatTipi.EditValue);
            // Only the LogicalRef keys of the given rows are used. The editable records are
            // fetched fresh from the stock card store without change tracking, and each is later
            // saved through Guncelle.
            int[] ids = _urunlistesi.Select(a => a.LogicalRef).ToArray();
            Classes.Genel.LoadingPanelOpen();
            List<MX_001_ITEMS> guncellenecekurunlistesi = new List<MX_001_ITEMS>();
            await Task.Factory.StartNew(() =>
             {
                 guncellenecekurunlistesi = new BllStokKartlari().GetAll_AsNoTracking(a => ids.Contains(a.LogicalRef)).ToList();
             });
            // A fixed amount takes priority over a percentage; the two edit handlers clear each
            // other's box, so normally only one holds a value. Example: a Price2 of 50 with amount
            // 5 and multiplier -1 gives 45.
            if (txt_Fiyat.EditValue.NullorEmtyCheck() == true)
            {
                decimal tutar = Convert.ToDecimal(txt_Fiyat.EditValue) * islem;
                foreach (var item in _urunlistesi)
                {
                    var urun = guncellenecekurunlistesi.FirstOrDefault(a => a.LogicalRef == item.LogicalRef);
                    if (fiyatipi == 1)
                    {
                        // A missing price counts as zero, so a fixed amount sets the price to that
                        // amount.
                        urun.Price1 = urun.Price1 ?? 0;
                        urun.Price1 = urun.Price1 + tutar;

                    }
                    else if (fiyatipi == 2)
                    {
                        urun.Price2 = urun.Price2 ?? 0;
                        urun.Price2 = urun.Price2 + tutar;
                    }
                    else if (fiyatipi == 3)
                    {
                        urun.Price3 = urun.Price3 ?? 0;
                        urun.Price3 = urun.Price3 + tutar;
                    }
                    else if (fiyatipi == 4)
                    {
                        urun.Price4 = urun.Price4 ?? 0;
                        urun.Price4 = urun.Price4 + tutar;
                    }
                    // Each item is stamped with the local time and saved in its own background
                    // call, which is awaited before the next item is handled.
                    urun.FiyatDegisimTarihi = DateTime.Now;
                    await Task.Factory.StartNew(() =>
                    {
                        new BllStokKartlari().Guncelle(urun);
                    });
                }
            }
            else if (txt_Oran.EditValue.NullorEmtyCheck() == true)
            {

                // Example: a Price1 of 200 with rate 10 and multiplier 1 gives 200 + 200 * 10 /
                // 100 = 220; with multiplier -1 it gives 180. A missing price stays zero, since
                // zero times any rate is zero.
                decimal oran = Convert.ToDecimal(txt_Oran.EditValue) * islem;
                foreach (var item in _urunlistesi)
                {
                    var urun = guncellenecekurunlistesi.FirstOrDefault(a => a.LogicalRef == item.LogicalRef);
                    if (fiyatipi == 1)
                    {
                        urun.Price1 = urun.Price1 ?? 0;
                        urun.Price1 = urun.Price1 + ((urun.Price1 * oran) / dmy);
                    }
                    else if (fiyatipi == 2)
                    {
                        urun.Price2 = urun.Price2 ?? 0;
                        urun.Price2 = urun.Price2 + ((urun.Price2 * oran) / dmy);
                    }
                    else if (fiyatipi == 3)
                    {
                        urun.Price3 = urun.Price3 ?? 0;
                        urun.Price3 = urun.Price3 + ((urun.Price3 * oran) / dmy);
                    }
                    else if (fiyatipi == 4)
                    {
                        urun.Price4 = urun.Price4 ?? 0;
                        urun.Price4 = urun.Price4 + ((urun.Price4 * oran) / dmy);
                    }
                    urun.FiyatDegisimTarihi = DateTime.Now;
                    await Task.Factory.StartNew(() =>
                    {
                        new BllStokKartlari().Guncelle(urun);
                    });

                   
                }
            }
            // This is also reached when both boxes are empty; nothing is saved in that case, but
            // the popup still closes with a true result.
            Classes.Genel.LoadingPanelClose();
            JalmevexMessageBox.Alert("Fiyat Güncelleme İşlemi Tamamlandı");
            IslemYapıldimi = true;
            popup.DialogResult = IslemYapıldimi;
            popup.Close();
        }
        private void OnTanimliFİyat()
        {
            // The Ids 1 to 4 match the fiyatipi values that the update handler checks to choose
            // Price1 to Price4.
            List<OntanimliFiyat> onTanimliFiyat = new List<OntanimliFiyat> { new OntanimliFiyat { Adi = "Alış Fiyatı", Id = 1 }, new OntanimliFiyat { Adi = "Satış 1", Id = 2 }, new OntanimliFiyat { Adi = "Satış 2", Id = 3 }, new OntanimliFiyat { Adi = "Satış 3", Id = 4 } };
            ComboFiyatTipi.ItemsSource = onTanimliFiyat;
        }

        private void txt_Oran_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            // Entering a rate clears the amount box, so only one mode stays filled.
            txt_Fiyat.EditValue = null;
        }

        private void txt_Fiyat_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            txt_Oran.EditValue = null;
        }
    }
}
