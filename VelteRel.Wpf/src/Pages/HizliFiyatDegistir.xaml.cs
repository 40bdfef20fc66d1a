/*
 * A user control for quickly editing the four prices of one stock card. A card is chosen either by
 * typing a barcode and pressing Enter or through a stock search popup, and both paths assign
 * SeciliStokKarti, whose setter fills the fields, retitles the host popup and moves focus. Saving
 * checks the selection and the first two prices, reloads the product by LogicalRef, copies in the
 * prices and a change time, then updates it on a background task behind the loading panel. Most
 * methods cast the host window to JalmevexPopup, so the control expects that host.
 */
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Pages
{
    public partial class HizliFiyatDegistir : UserControl
    {
        public HizliFiyatDegistir()
        {
            InitializeComponent();
            this.Loaded += HizliFiyatDegistir_Loaded;
        }

        /// <summary>
        /// By Loaded the control sits inside its window, so Window.GetWindow can find the host
        /// popup that the null assignment below retitles. ESC and F3 are both bound to the close
        /// handler.
        /// </summary>
        void HizliFiyatDegistir_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress hotKey = new HotKeyPress();
            this.CommandBindings.AddRange(hotKey.HotKeyPressList());
            hotKey.ESC_Press += new ExecutedRoutedEventHandler(btn_kapat_my_Click);
            hotKey.F3_Press += new ExecutedRoutedEventHandler(btn_kapat_my_Click);
            this.SeciliStokKarti = null;
        }

        Vw_Stoklar secilistok;


        public Vw_Stoklar SeciliStokKarti
        {
            get { return secilistok; }
            // Every assignment refreshes the form, not just the field: a card fills barcode, name
            // and prices and focuses Price1, while null resets the title, blanks the text fields,
            // zeroes all four prices and focuses the barcode box.
            set
            {
                secilistok = value;

                if (secilistok != null)
                {
                    #region Genel Bilgiler
                    txt_barkod.EditValue = secilistok.Barcode1;
                    txt_stok_adi.EditValue = secilistok.Name;
                    #endregion

                    #region Fiyatlar

                    Price1.EditValue = secilistok.Price1;
                    Price2.EditValue = secilistok.Price2;
                    Price3.EditValue = secilistok.Price3;
                    Price4.EditValue = secilistok.Price4;

                    #endregion



                    // The host window must be a JalmevexPopup, or this cast throws.
                    var p = (JalmevexPopup)Window.GetWindow(this);

                    // SeciliStokKarti reads back the same secilistok just assigned, so this is the
                    // new card's name.
                    p.Baslik = SeciliStokKarti.Name + " Hızlı Fiyat Değiştir";

                    Price1.Focus();
                }
                else
                {
                    var p = (JalmevexPopup)Window.GetWindow(this);

                    p.Baslik = " Hızlı Fiyat Değiştir";


                    txt_barkod.EditValue = "";
                    txt_stok_adi.EditValue = "";
                    Price1.EditValue = 0;
                    Price2.EditValue = 0;
                    Price3.EditValue = 0;
                    Price4.EditValue = 0;

                    txt_barkod.Focus();




                }
            }
        }
        /// <summary>
        /// The host is dimmed to 0.90 opacity while the modal search runs and restored afterwards.
        /// A cancelled search clears any earlier selection rather than keeping it.
        /// </summary>
        private void ButtonEdit_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            var p = (JalmevexPopup)Window.GetWindow(this);

            p.Opacity = 0.90;

            StokKartlariPage bulPage = new StokKartlariPage(true);
            JalmevexPopup popup = new JalmevexPopup(bulPage);
            popup.Baslik = "Stok Kartlar";
            popup.ShowDialog();
            if (popup.DialogResult == true)
            {
                this.SeciliStokKarti = popup.SeciliStokKarti;
                Price1.Focus();
            }
            else
            {
                this.SeciliStokKarti = null;
            }


            p.Opacity = 1.0;

        }
        /// <summary>
        /// When the host window is not a JalmevexPopup, the cast throws and the active tab is
        /// closed instead, so this works in both hosting cases.
        /// </summary>
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                var p = (JalmevexPopup)Window.GetWindow(this);
                p.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }
        private async void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            StringBuilder mesaj = new StringBuilder();

            // Every failed check appends its own line, so the user sees all problems in one alert.
            if (this.SeciliStokKarti == null)
            {
                mesaj.AppendLine("Lütfen Stok Kartı Seçiniz");
            }

            // A price whose text is exactly "0" counts as missing. Only Price1 and Price2 are
            // required, and Price3 and Price4 may stay zero.
            if (Price1.EditValue == null || Price1.Text == "0" )
            {
                mesaj.AppendLine("Lütfen Alış Fiyatı Giriniz");
            }
            if (Price2.EditValue == null || Price2.Text == "0")
            {
                mesaj.AppendLine("Lütfen Satış Fiyatı 1 Giriniz");
            }

            if (mesaj.Length != 0)
            {
                JalmevexMessageBox.Alert(mesaj.ToString());
            }
            else
            {
                // The selection is a Vw_Stoklar view row, so the stock entity itself is fetched
                // again by LogicalRef and that entity is what gets updated.
                var urun = new BllStokKartlari().GetAll_AsNoTracking(a => a.LogicalRef == SeciliStokKarti.LogicalRef).FirstOrDefault();
                urun.Price1 = Convert.ToDecimal(Price1.EditValue);
                urun.Price2 = Convert.ToDecimal(Price2.EditValue);
                urun.Price3 = Convert.ToDecimal(Price3.EditValue);
                urun.Price4 = Convert.ToDecimal(Price4.EditValue);
                urun.FiyatDegisimTarihi = DateTime.Now;
                Genel.LoadingPanelOpen();
                try
                {
                    await Task.Factory.StartNew(() =>
                    {
                        new BllStokKartlari().Guncelle(urun);
                    });
                }
                catch (Exception ex)
                {
                    JalmevexMessageBox.Alert(ex.Message);
                    // Returning here skips the success message and keeps the card selected so the
                    // user can retry. The finally block still closes the loading panel.
                    return;
                }
                finally
                {
                    Genel.LoadingPanelClose();
                }
                JalmevexMessageBox.Information("İşlem Tamamlandı");
                // Clearing the selection empties the form and returns focus to the barcode box,
                // ready for the next item.
                SeciliStokKarti = null;
            }

        }
        private async void txt_barkod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (Extensions.NullorEmtyCheck(txt_barkod.Text))
                {
                    Vw_Stoklar urun = null;

                    Genel.LoadingPanelOpen();
                    // The text is copied into a local before the background task starts, because
                    // WPF controls may only be read on the UI thread.
                    string barkod = txt_barkod.Text;
                    await Task.Factory.StartNew(() =>
                    {
                        // A match in the separate barcode table yields that item's reference. With
                        // no match, urun_id stays null.
                        var urun_id = new BllBarcode().FirstorDefault(a => a.Barcode == barkod)?.ItemsRef;

                        // The first row whose Barcode1 or Barcode2 equals the input, or whose
                        // LogicalRef equals the reference found above, is taken.
                        urun = new Bll_Vw_Stoklar().GetAll_AsNoTracking(a => a.Barcode1 == barkod || a.Barcode2 == barkod || a.LogicalRef == urun_id).FirstOrDefault();
                    });
                    Genel.LoadingPanelClose();

                    if (urun != null)
                    {
                        SeciliStokKarti = urun;
                        Price1.Focus();
                    }
                    else
                    {
                        JalmevexMessageBox.Alert(txt_barkod.Text + " Barkod Bulunamadı");
                        txt_barkod.Focus();
                    }



                }
            }

        }
    }
}
