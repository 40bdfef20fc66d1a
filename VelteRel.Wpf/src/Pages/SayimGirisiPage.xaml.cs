/*
 * A WPF control for entering a stock count for one item. The user picks the item by typing a
 * barcode or from a stock card picker popup, sees its remaining quantity, and types the counted
 * quantity. Saving records a stock movement for the difference between the two. The
 * SeciliStokKarti property holds the shared state: setting it fills or clears the fields, retitles
 * the host popup and moves focus. Barcode lookup and saving run on a background task while the
 * loading panel is shown.
 */
using DevExpress.Xpf.Editors;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.Wpf.Classes;
using System.Text;
using System.Windows;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Linq;
using VelteRel.BLL.View;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// SayimGirisiPage.xaml etkileşim mantığı
    /// </summary> 
    public partial class SayimGirisiPage : UserControl
    {
        public SayimGirisiPage()
        {
            InitializeComponent();
            Loaded += SayimGirisiPage_Loaded;
        }

        /// <summary>
        /// Registers the shared hotkey bindings on this control, then wires both ESC and F3 to the
        /// close handler.
        /// </summary>
        private void SayimGirisiPage_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress hp = new HotKeyPress();
            CommandBindings.AddRange(hp.HotKeyPressList());
            hp.ESC_Press += btn_kapat_my_Click;
            hp.F3_Press += btn_kapat_my_Click;
        }

        private VelteRel.DAL.Vw_Stoklar secilistok;

        /// <summary>
        /// Setting a card copies its barcode, name and remaining quantity into the fields and
        /// focuses the count box. Setting null blanks all four fields and returns focus to the
        /// barcode box.
        /// </summary>
        public VelteRel.DAL.Vw_Stoklar SeciliStokKarti
        {
            get { return secilistok; }
            set
            {
                secilistok = value;
                if (secilistok != null)
                {
                    txt_barkod.EditValue = secilistok.Barcode1;
                    txt_stok_adi.EditValue = secilistok.Name;
                    txt_kalan.EditValue = secilistok.Kalan;
                    txt_sayimmiktari.EditValue = "";
                    // This page expects to be hosted in a JalmevexPopup; the cast fails otherwise.
                    var x = ((JalmevexPopup)Window.GetWindow(this));
                    x.Baslik = SeciliStokKarti.Name + " Sayım Girişi";
                    txt_sayimmiktari.Focus();
                }
                else
                {
                    var x = ((JalmevexPopup)Window.GetWindow(this));
                    x.Baslik = " Sayım Girişi";
                    txt_barkod.EditValue = "";
                    txt_stok_adi.EditValue = "";
                    txt_kalan.EditValue = "";
                    txt_sayimmiktari.EditValue = "";
                    txt_barkod.Focus();
                }
            }
        }

        /// <summary>
        /// The host popup is dimmed to 0.9 opacity while the modal picker is open and restored
        /// afterwards. A cancelled picker clears the current selection.
        /// </summary>
        private void ButtonEdit_DefaultButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            var ustpopup = ((JalmevexPopup)Window.GetWindow(this));
            ustpopup.Opacity = 0.9;

            var page = new StokKartlariPage(true);
            JalmevexPopup x = new JalmevexPopup(page) { Baslik = "Stok Kartlar" };
            x.ShowDialog();
            if (x.DialogResult == true)
            {
                SeciliStokKarti = x.SeciliStokKarti;
                txt_sayimmiktari.Focus();
            }
            else
            {
                SeciliStokKarti = null;
                txt_sayimmiktari.EditValue = "";
                txt_barkod.Focus();
            }

            ustpopup.Opacity = 1;
        }

        /// <summary>
        /// If the window is not a JalmevexPopup, the cast throws and the active tab is closed
        /// instead.
        /// </summary>
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                JalmevexPopup x = (JalmevexPopup)Window.GetWindow(this);
                x.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }

        /// <summary>
        /// Only Return triggers a lookup, and only when NullorEmtyCheck accepts the text. The first
        /// item whose Barcode1 or Barcode2 equals the text wins.
        /// </summary>
        private async void txt_barkod_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (txt_barkod.Text.NullorEmtyCheck())
                {
                    VelteRel.DAL.Vw_Stoklar urun = null;
                    Genel.LoadingPanelOpen();
                    // The text is copied to a local first, so the background query never reads the
                    // control.
                    string barkod = txt_barkod.Text;
                    await Task.Factory.StartNew(() =>
                    {
                        urun = new Bll_Vw_Stoklar().GetAll_AsNoTracking(x => x.Barcode1 == barkod || x.Barcode2 == barkod).FirstOrDefault();
                    });

                    Genel.LoadingPanelClose();
                    if (urun != null)
                    {
                        SeciliStokKarti = urun;
                        txt_sayimmiktari.Focus();
                    }
                    else
                    {
                        JalmevexMessageBox.Alert(txt_barkod.Text + " Barkod Bulunamadı");
                        txt_sayimmiktari.EditValue = "";
                        txt_barkod.Focus();
                    }
                }
            }
        }

        private async void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            StringBuilder mesaj = new StringBuilder();

            if (SeciliStokKarti == null)
                mesaj.AppendLine("Lütfen Stok Kartı Seçiniz");

            if (txt_sayimmiktari.EditValue == null || string.IsNullOrWhiteSpace(txt_sayimmiktari.Text))
                mesaj.AppendLine("Lütfen Sayım Sonucu Miktari Giriniz");

            if (mesaj.Length > 0)
            {
                JalmevexMessageBox.Alert(mesaj.ToString());
                return;
            }

            // Dots become commas before parsing with the current culture, so under a comma-decimal
            // culture "12.5" parses as 12,5.
            var kalan = Convert.ToDecimal(txt_kalan.Text.ToString().Replace(".", ","));
            var sayimkitari = Convert.ToDecimal(txt_sayimmiktari.Text.ToString().Replace(".", ","));
            // Example: kalan 10 and count 7 give miktar 3 with Cikis and SayimSonucuCikan. Equal
            // values give miktar 0 and fall to the Cikis branch.
            var miktar = Math.Abs(sayimkitari - kalan);
            var signdegeri = sayimkitari > kalan ? Sign.Giris : Sign.Cikis;
            var islemturu = sayimkitari > kalan ? StokHareketIslemTuru.SayimSonucuGiren : StokHareketIslemTuru.SayimSonucuCikan;

            // Card values are read here on the UI thread, before the selection is cleared at the
            // end.
            int UrunId = SeciliStokKarti.LogicalRef;
            decimal birimfiyati = SeciliStokKarti.Price1;
            int kdvorani = SeciliStokKarti.Vat.GetValueOrDefault();
            decimal tutar = miktar * birimfiyati;
            // The unit price is treated as VAT-inclusive. Example: miktar 3, price 10 and Vat 18
            // give tutar 30, aratutar ≈ 25.42 and KDVTutar ≈ 4.58. A null Vat counts as 0, so
            // aratutar equals tutar.
            decimal aratutar = tutar / (decimal)((kdvorani / 100f) + 1);
            decimal KDVTutar = tutar - aratutar;

            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                //stok hareketi yarat
                Genel.SayimSonucuStokHareketleriOlustur(signdegeri, islemturu, UrunId, miktar, birimfiyati, aratutar, tutar, kdvorani, KDVTutar);
            });
            Genel.LoadingPanelClose();

            JalmevexMessageBox.Information("İşlem Tamamlandı");
            // Clearing the selection empties the form and focuses the barcode box, ready for the
            // next count.
            SeciliStokKarti = null;
        }
    }
}
