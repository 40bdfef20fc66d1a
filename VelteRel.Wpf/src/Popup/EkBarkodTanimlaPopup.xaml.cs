/*
 * Manages the extra barcodes of the single stock item passed to the constructor. On load it reads
 * every MX_001_BARCODE whose ItemsRef equals the item's LogicalRef, and it adds one EkBarkodItem
 * row for each record to BarkodLayout. Adding a barcode rejects empty input and any barcode
 * already found on a stock card (Barcode1 or Barcode2) or in the barcode table, then saves the new
 * record and appends its row. Deleting a barcode asks for confirmation, removes the row from the
 * screen and from the list, and then deletes the record.
 */
using DevExpress.Xpf.Editors;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.UserControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// EkBarkodTanimlaPopup.xaml etkileşim mantığı
    /// </summary>
    public partial class EkBarkodTanimlaPopup : UserControl
    {
        private JalmevexPopup popup;
        private Vw_Stoklar _stok = null;
        /// <summary>
        /// Kept parallel to BarkodLayout.Children; LayoutEkle and the delete handler always update
        /// both.
        /// </summary>
        private List<EkBarkodItem> EkBarkodItems = new List<EkBarkodItem>();

        public EkBarkodTanimlaPopup(Vw_Stoklar stok)
        {
            InitializeComponent();
            _stok = stok;
            Loaded += EkBarkodTanimlaPopup_Loaded;
            MouseMove += EkBarkodTanimlaPopup_MouseMove;
        }

        /// <summary>
        /// Any mouse movement over the control sends focus back to the barcode box, so typed or
        /// scanned input lands there.
        /// </summary>
        private void EkBarkodTanimlaPopup_MouseMove(object sender, MouseEventArgs e)
        {
            txt_Barcode.Focus();
        }

        private async void EkBarkodTanimlaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            Genel.LoadingPanelOpen();
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_vazgec_my_Click;

            List<MX_001_BARCODE> liste = new List<MX_001_BARCODE>();

            await Task.Factory.StartNew(() =>
            {
                liste = new BllBarcode().GetAll_AsNoTracking(a => a.ItemsRef == _stok.LogicalRef).ToList();
            });

            Genel.LoadingPanelClose();

            foreach (var item in liste)
            {
                LayoutEkle(item);
            }
            txt_Barcode.Focus();
        }

        private void LayoutEkle(MX_001_BARCODE item)
        {
            EkBarkodItem barkod = new EkBarkodItem(item);
            barkod.Margin = new Thickness(0, 0, 0, 0);

            barkod.Height = 35;
            // The Tag ties each delete button to its barcode record. The delete handler uses it to
            // find the row.
            barkod.btn_barkode_sil.Tag = item;
            barkod.btn_barkode_sil.my_Click += Btn_barkode_sil_my_Click;
            BarkodLayout.Children.Add(barkod);
            EkBarkodItems.Add(barkod);
        }

        private async void Btn_barkode_sil_my_Click(object sender, EventArgs e)
        {
            bool sonuc = JalmevexMessageBox.Confirm("Silmek İstiyormusunuz");
            if (sonuc)
            {
                myButton btn = ((myButton)sender);
                MX_001_BARCODE item = (MX_001_BARCODE)btn.Tag;
                Genel.LoadingPanelOpen();
                // Tag and item are both typed as object here, so == compares references and
                // matches only the exact record instance stored by LayoutEkle.
                var aa = EkBarkodItems.FirstOrDefault(a => a.btn_barkode_sil.Tag == item);
                if (aa != null)
                {
                    EkBarkodItems.Remove(aa);
                    BarkodLayout.Children.Remove(aa);
                    // The row leaves the screen before the database delete finishes.
                    await Task.Factory.StartNew(() =>
                    {
                        new BllBarcode().Sil(item);
                    });
                }
                Genel.LoadingPanelClose();
            }
        }

        private void btn_danisman(object sender, EventArgs e)
        {
            try
            {
                JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);

                // Reads the selected salesperson from the sending button's Tag, hands it to the
                // host window and closes it with DialogResult true. Any exception is caught and
                // ignored, and the window stays open.
                popup.SeciliSatisDanismani = (MX_001_Saticilar)((myButton)sender).Tag;
                popup.DialogResult = true;
                popup.Close();
            }
            catch (Exception)
            {
            }
        }

        private void btn_sec_my_Click(object sender, EventArgs e)
        {
            
        }

        private void btn_vazgec_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }

        private void grid_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            btn_sec_my_Click(sender, e);
        }

        private void grid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btn_sec_my_Click(sender, e);
            }
        }

        private async void btn_ekle_my_Click(object sender, EventArgs e)
        {
            // The loading panel opens before validation, so every path reaches the single close at
            // the end.
            Genel.LoadingPanelOpen();
            StringBuilder mesaj = new StringBuilder();

            if (!txt_Barcode.Text.NullorEmtyCheck())
            {
                mesaj.AppendLine("Barkod Boş Geçilemez");
            }
            else
            {
                int stok_count=0;
                int barcode_count = 0;
                // The text is copied to a local first, because the background task must not touch
                // the UI control.
                var txt_barcode = txt_Barcode.Text;
                await Task.Factory.StartNew(() =>
                {
                    stok_count = new BllStokKartlari().Count(a => a.Barcode1 == txt_barcode || a.Barcode2 == txt_barcode);
                    barcode_count = new BllBarcode().Count(a => a.Barcode == txt_barcode);
                });

                // A match in either source blocks the add.
                if (stok_count >= 1||barcode_count>=1)
                {
                    mesaj.AppendLine(txt_Barcode.Text + " Barkod Daha Önce Girilmiştir.");
                }
            }
            if (mesaj.Length != 0)
            {
                JalmevexMessageBox.Alert(mesaj.ToString());
            }
            else
            {
                MX_001_BARCODE model = new MX_001_BARCODE();
                model.ItemsRef = _stok.LogicalRef;
                model.Barcode = txt_Barcode.Text.Trim();

                await Task.Factory.StartNew(() =>
                {
                    new BllBarcode().Ekle(model);
                });

                LayoutEkle(model);
            }

            // The box is cleared and refocused on every path, including a rejected barcode.
            txt_Barcode.Text = "";
            txt_Barcode.Focus();
            Genel.LoadingPanelClose();
        }

        private void txt_Barcode_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter adds the barcode only when the box has text. It calls the async handler
            // directly without awaiting it.
            if (e.Key == Key.Return&&txt_Barcode.Text.NullorEmtyCheck())
            {
                btn_ekle_my_Click(sender,e);
            } 
        }
    }
}
