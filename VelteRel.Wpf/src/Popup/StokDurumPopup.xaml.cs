/*
 * Shows movement totals for one stock item: quantity and amount for each IslemTuru, plus the
 * quantity on hand and its value at the item's Price2. All of the item's movements are loaded once
 * on a background task into tum_stok_hareketleri. Every figure is then computed from that list
 * after the await, back on the UI thread.
 */
using VelteRel.DAL;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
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
    /// Interaction logic for StokDurumPopup.xaml
    /// </summary>
    public partial class StokDurumPopup : UserControl
    {
        /// <summary>
        /// Set before InitializeComponent and never replaced, it supplies LogicalRef for the query
        /// and Price2 for the value on hand.
        /// </summary>
        readonly Vw_Stoklar _stok;
        JalmevexPopup popup;
        /// <summary>
        /// Starts as an empty list so the sums still work if they run before the query fills it.
        /// </summary>
        List<StokHareket> tum_stok_hareketleri = new List<StokHareket>();

        public StokDurumPopup(Vw_Stoklar stok)
        {
            this._stok = stok;
            InitializeComponent();

            this.Loaded += StokDurumPopup_Loaded;
        }

        private void StokDurumPopup_Loaded(object sender, RoutedEventArgs e)
        {
            Genel.LoadingPanelOpen();
            popup = (JalmevexPopup)Window.GetWindow(this);

            // Pressing ESC in the host popup closes it the same way as the close button.
            popup.Press.ESC_Press += btn_kapat_my_Click;

            // BilgiGetir is async void and returns at its first await, so the loading panel closes
            // before the query ends and the fields fill in afterwards.
            BilgiGetir();

            Genel.LoadingPanelClose();
        }

        async void BilgiGetir()
        {
            await System.Threading.Tasks.Task.Factory.StartNew(() =>
               {
                   // Movements belong to the stock when their ItemsRef equals the view row's
                   // LogicalRef.
                   tum_stok_hareketleri = new BLL.View.StokHareketView().TumListe(a => a.ItemsRef == _stok.LogicalRef);
               });

            // Each quantity is the sum of Miktar over that IslemTuru. Each amount is the sum of
            // Tutar, rounded to 4 decimals away from zero, e.g. 2.00005 becomes 2.0001.
            toplam_satin_alma_miktari.Text = tum_stok_hareketleri.Where(a => a.IslemTuru == 2).Sum(a => a.Miktar).ToString();
            toplam_satin_alma_tutari.EditValue = Math.Round(tum_stok_hareketleri.Where(a => a.IslemTuru == 2).Sum(a => a.Tutar), 4, MidpointRounding.AwayFromZero);

            // Rows with a null Miktar add nothing to these sums, and with no matching rows the
            // text shows 0.
            sayim_sonucu_giren_miktar.Text = tum_stok_hareketleri.Where(a => a.IslemTuru == 4).Sum(a => a.Miktar).ToString();
            sayim_sonucu_giren_tutar.EditValue = Math.Round(tum_stok_hareketleri.Where(a => a.IslemTuru == 4).Sum(a => a.Tutar), 4, MidpointRounding.AwayFromZero);

            toplam_satis_rakami.Text = tum_stok_hareketleri.Where(a => a.IslemTuru == 1).Sum(a => a.Miktar).ToString();
            toplam_satis_tutari.EditValue = Math.Round(tum_stok_hareketleri.Where(a => a.IslemTuru == 1).Sum(a => a.Tutar), 4, MidpointRounding.AwayFromZero);

            sayim_sonucu_cikan_miktar.Text = tum_stok_hareketleri.Where(a => a.IslemTuru == 5).Sum(a => a.Miktar).ToString();
            sayim_sonucu_cikan_tutar.EditValue = Math.Round(tum_stok_hareketleri.Where(a => a.IslemTuru == 5).Sum(a => a.Tutar), 4, MidpointRounding.AwayFromZero);

            // On-hand quantity is Miktar in (Sign 1) minus Miktar out (Sign 0). For example, 5 and
            // 2 give 3, and with Price2 12.5 the value is 37.5.
            eldeki_miktar.Text = (tum_stok_hareketleri.Where(a => a.Sign == 1).Sum(a => a.Miktar.GetValueOrDefault()) - tum_stok_hareketleri.Where(a => a.Sign == 0).Sum(a => a.Miktar.GetValueOrDefault())).ToString();
            // The on-hand quantity is worked out again here instead of being read from the text
            // above. Rows whose Sign is neither 1 nor 0 count on neither side.
            eldeki_miktar_tutari.EditValue = Math.Round((tum_stok_hareketleri.Where(a => a.Sign == 1).Sum(a => a.Miktar.GetValueOrDefault()) - tum_stok_hareketleri.Where(a => a.Sign == 0).Sum(a => a.Miktar.GetValueOrDefault())) * _stok.Price2, 4, MidpointRounding.AwayFromZero);
            
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }

        private void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            
        }
    }
}
