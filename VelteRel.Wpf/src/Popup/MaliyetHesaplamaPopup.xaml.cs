/*
 * Sets the Maliyet of each stock movement with IslemTuru 1 in a chosen date range from the
 * NetFiyat of an earlier movement of the same item with IslemTuru 2 or 7 in that range. Both lists
 * are loaded once and matched in memory on a background task while the loading panel is shown.
 * Each changed row is saved on its own through Guncelle.
 */
using VelteRel.Wpf.Classes;
using System;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for MaliyetHesaplamaPopup.xaml
    /// </summary>
    public partial class MaliyetHesaplamaPopup : UserControl
    {
        JalmevexPopup popup;

        public MaliyetHesaplamaPopup()
        {
            InitializeComponent();

            this.Loaded += MaliyetHesaplamaPopup_Loaded;
        }

        private void MaliyetHesaplamaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            Genel.LoadingPanelOpen();
            popup = (JalmevexPopup)Window.GetWindow(this);
            // Pressing ESC in the host popup closes it the same way as the close button.
            popup.Press.ESC_Press += btn_kapat_my_Click;

            Genel.LoadingPanelClose();

        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }

        private void btn_kaydet_my_Click(object sender, EventArgs e)
        {

        }

        private async void btn_hesapla_my_Click(object sender, EventArgs e)
        {
            // ToSadeceTarih cuts off the time so the bounds line up with the dates truncated by
            // DbFunctions.TruncateTime in the query, and an empty editor gives null.
            DateTime? baslangic = date_baslangic.EditValue == null ? null : (DateTime?)DevExpress.Xpf.Editors.Helpers.ObjectToDateTimeConverter.TryConvertToDateTime(date_baslangic.EditValue).ToSadeceTarih();
            DateTime? bitis = date_bitis.EditValue == null ? null : (DateTime?)DevExpress.Xpf.Editors.Helpers.ObjectToDateTimeConverter.TryConvertToDateTime(date_bitis.EditValue).ToSadeceTarih();
            Genel.LoadingPanelOpen();

            await Task.Factory.StartNew(() =>
            {
                var satislar = new BLL.BllStokHareketleri().GetAll_AsNoTracking_Top(a=>a.IslemTuru == 1 && DbFunctions.TruncateTime(a.IslemTarihi.Value) >=baslangic && DbFunctions.TruncateTime(a.IslemTarihi.Value)<=bitis);
                var alislar = new BLL.BllStokHareketleri().GetAll_AsNoTracking_Top(a => (a.IslemTuru == 2 || a.IslemTuru == 7) && DbFunctions.TruncateTime(a.IslemTarihi.Value) >= baslangic && DbFunctions.TruncateTime(a.IslemTarihi.Value) <= bitis);

                foreach (var satis_item in satislar)
                {
                    // LastOrDefault takes the last match in the order alislar was returned, which
                    // is not always the one with the latest IslemTarihi. Rows with no earlier
                    // match keep their Maliyet and are not saved.
                    var alis_item = alislar.Where(a => a.IslemTarihi < satis_item.IslemTarihi && a.ItemsRef == satis_item.ItemsRef).LastOrDefault();

                    if (alis_item != null)
                    {
                        satis_item.Maliyet = alis_item.NetFiyat;
                        new BLL.BllStokHareketleri().Guncelle(satis_item);
                    }
                }
            });
            Genel.LoadingPanelClose();

            // The message appears after the task has finished, whether or not any row was updated.
            JalmevexMessageBox.Information("İşlem Tamamlandı");
        }
    }
}
