/*
 * Browses the sales receipts one at a time in a popup, newest first, and can reprint the one on
 * screen. When the control loads, it reads the ids of all invoices with document type 1 into a
 * NavigationList ordered by sale date, descending. It then shows the first id. Each display
 * reloads the invoice, its customer (unless the invoice is on the cash-sale account) and its stock
 * lines on a background task, then fills the grid and the text fields. The previous and next
 * buttons move the list's cursor and redisplay, and the print button sends the current id to
 * Genel.FisBas.
 */
using DevExpress.Xpf.Charts;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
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
    /// <summary>
    /// A list that carries a cursor. Reads through the cursor are clamped into the list's bounds.
    /// </summary>
    public class NavigationList<T> : List<T>
    {
        private int _currentIndex = 0;

        public int CurrnetIndex
        {
            get
            {
                // Clamping writes back to _currentIndex, so an out-of-range value set earlier is
                // corrected on the first read. On an empty list the value ends at 0, and indexing
                // then throws.
                if (this._currentIndex > this.Count - 1)
                {
                    this._currentIndex = this.Count - 1;
                }

                if (this._currentIndex < 0)
                {
                    this._currentIndex = 0;
                }

                return this._currentIndex;
            }

            set
            {
                this._currentIndex = value;
            }
        }

        public T MoveNext
        {
            get
            {
                // The index is raised before clamping, so at the last item the value is pulled
                // back and the last item is returned again. For example, with Count 3 and index 2,
                // the index becomes 3 and is clamped back to 2.
                this._currentIndex++;
                return this[CurrnetIndex];
            }
        }

        public T MovePrevious
        {
            get
            {
                // At index 0, the decrement to -1 is clamped back to 0, and the first item is
                // returned again.
                this._currentIndex--;
                return this[CurrnetIndex];
            }
        }

        public T Current
        {
            get
            {
                return this[CurrnetIndex];
            }
        }
    }
    public partial class SonSatisFisiPopup : UserControl
    {
        private JalmevexPopup popup;
        private MX_Parameters parameters = null;
        private NavigationList<int> FaturaIds = new NavigationList<int>();

        private DAL.MyType.TerminalAyar TerminalAyar;

        public SonSatisFisiPopup()
        {
            InitializeComponent();
            this.Loaded += SonSatisFisiPopup_Loaded;
        }

        private async void SonSatisFisiPopup_Loaded(object sender, RoutedEventArgs e)
        {
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_kapat_my_Click;

            parameters = Genel.Parametreler;
            TerminalAyar = Genel.TerminalAyar;

            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                // The descending sort puts the most recent sale at index 0, which is the cursor's
                // start position.
                List<int> inputs = new BllFaturalar().GetAll_AsNoTracking(a => a.BelgeTuru == 1).OrderByDescending(a => a.SatisTarihi).Select(a => a.LogicalRef).ToList();
                FaturaIds.AddRange(inputs);
            });
            // The title shows how many receipts were found.
            popup.Baslik = FaturaIds.Count.ToString() + "Adet Satış Fişi";
            Genel.LoadingPanelClose();

            if (FaturaIds.Count>0)
            {
                BilgiDoldur(FaturaIds.Current);
            }
            else
            {
                // With no receipts, navigation is disabled, because reading Current on an empty
                // list would throw.
                btn_onceki.IsEnabled = false;
                btn_sonraki.IsEnabled = false;
            }
        }
  

        private async void BilgiDoldur(int ? FaturaId)
        {

            if (FaturaId.HasValue)
            {
                VelteRel.DAL.View.Fatura fatura = new VelteRel.DAL.View.Fatura();
                VelteRel.DAL.Vw_Cariler cari = null;
                List<VelteRel.DAL.View.StokHareket> fatura_urunleri = new List<VelteRel.DAL.View.StokHareket>();
                Genel.LoadingPanelOpen();

                await Task.Factory.StartNew(() =>
                {
                    fatura = new FaturalarView().TumListe(a => a.LogicalRef == FaturaId.Value).FirstOrDefault();

                    // Invoices booked to the cash-sale account skip the customer lookup, so cari
                    // stays null and no balance is written.
                    if (fatura?.CariRef != Genel.Parametreler.PesinSatisHesabi)
                    {
                        cari = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == fatura.CariRef);
                    }

                    fatura_urunleri = new StokHareketView().TumListe(a => a.InvoiceRef == FaturaId.Value);
                });

                grid.ItemsSource = fatura_urunleri;
                grid.RefreshData();

                txt_KdvToplam.Text = fatura?.Kdv.ToPara();
                txt_AraToplam.Text = fatura?.AraToplam.ToPara();
                
                if (cari != null)
                {
                    // The shown balance is the customer's stored balance plus this invoice's net
                    // total. For example, a balance of 500 and a net total of 150 show 650.
                    txt_Bakiyesi.Text = (cari.Bakiyesi.GetValueOrDefault() + fatura?.NetToplam).ToPara();
                }

                txt_FisNo.Text = fatura?.BelgeNo;
                txt_GenelToplam.Text = fatura?.NetToplam.ToPara();
                txt_Kasiyer.Text = fatura?.SlsMan;
                txt_Musteri.Text = fatura?.CariAdi;
                txt_Tarih.Text = fatura?.SatisTarihi.ToString();

                Genel.LoadingPanelClose();
            }

        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }

        private void btn_onceki_my_Click(object sender, EventArgs e)
        {
            // The check keeps the cursor from stepping below the first receipt rather than relying
            // on the clamp. The user gets an alert instead.
            if (FaturaIds.CurrnetIndex > 0)
            {
                BilgiDoldur(FaturaIds.MovePrevious);
            }
            else
            {
                JalmevexMessageBox.Alert("Başka Fiş Bulunamadı");
            }
        }

        private void btn_sonraki_my_Click(object sender, EventArgs e)
        {
            // Moves forward only when another id follows the current one. Otherwise the user gets
            // an alert.
            if (FaturaIds.CurrnetIndex + 1 < FaturaIds.Count)
            {
                BilgiDoldur(FaturaIds.MoveNext);
            }
            else
            {
                JalmevexMessageBox.Alert("Başka Fiş Bulunamadı");
            }
        }

        private void btn_fis_bas_my_Click(object sender, EventArgs e)
        {
            // Prints only when there is at least one receipt, because Current throws on an empty
            // list.
            if (FaturaIds.Count > 0)
            {
                Genel.FisBas(FaturaIds.Current, parameters,false, TerminalAyar);
            }
        }
    }
}
