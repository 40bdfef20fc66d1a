/*
 * Shows the profitability of each line of one invoice in a popup. When the control loads, it reads
 * the invoice's stock movements on a background task and turns each into a row with total cost,
 * profit and profit rate. It then binds those rows to the grid and copies the invoice's subtotal,
 * VAT and net total into the summary fields. ESC on the hosting popup window closes it.
 */
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL.MyType;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    public partial class FaturaKarlilikDurumuPopup : UserControl
    {
        private readonly VelteRel.DAL.View.Fatura _fatura;
        private JalmevexPopup popup;
        public FaturaKarlilikDurumuPopup(VelteRel.DAL.View.Fatura fatura)
        {
            _fatura = fatura;
            InitializeComponent();
            this.Loaded += KasaTanimlamaPopup_Loaded;
        }
        List<GunSonuKarlilikType> geneliste = new List<GunSonuKarlilikType>();
        private async void KasaTanimlamaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast assumes the control is hosted in a JalmevexPopup window; any other host
            // makes it throw.
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_kapat_my_Click;

            Genel.LoadingPanelOpen();
            // The query and mapping run off the UI thread. geneliste is only bound to the grid
            // after the await resumes on the UI thread.
            await Task.Factory.StartNew(() =>
            {

                geneliste = new StokHareketView().TumListe(a => a.InvoiceRef == _fatura.FaturaId).Select(a =>
                {
                    var enstok = new GunSonuKarlilikType()
                    {
                        StokKodu = a.StokKodu,
                        BirimFiyat = a.BirimFiyat,
                        StokAdi = a.StokAdi,
                        Miktar = a.Miktar,
                        Tutar = a.Tutar,
                    };
                    // Maliyet is treated as a unit cost, so the line's total cost is unit cost
                    // times quantity.
                    enstok.Maliyet = a.Maliyet * a.Miktar;
                    // The ?? binds looser than the subtraction, so a null Tutar, Maliyet or Miktar
                    // gives a profit of 0. For example, Tutar 120, Maliyet 10 and Miktar 10 give
                    // 120 - 100 = 20.
                    enstok.Kar = a.Tutar - (a.Maliyet * a.Miktar) ?? 0;
                    // The rate divides the line profit by the unit cost, not the total cost. The
                    // ternary keeps a null or zero cost from reaching the division. With the
                    // numbers above, 20 / 10 gives 2.
                    enstok.KarOrani = (a.Maliyet == null || a.Maliyet == 0) ? 0M : (a.Tutar - (a.Maliyet * a.Miktar) ?? 0) / a.Maliyet ?? 0M;
                    return enstok;

                }).ToList();
            });
            Genel.LoadingPanelClose();

            grid.ItemsSource = geneliste;
            grid.RefreshData();
            // Focuses the first row after binding.
            grid.View.FocusedRowHandle = 0;

            txt_AraToplam.EditValue = _fatura.AraToplam;
            txt_KdvToplam.EditValue = _fatura.Kdv;
            txt_GenelToplam.EditValue = _fatura.NetToplam;
        }

        private void BilgiDoldur()
        {
        }
    
    
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }
    }
}
