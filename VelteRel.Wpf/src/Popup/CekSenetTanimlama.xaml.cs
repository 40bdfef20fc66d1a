/*
 * Creates or edits one MX_001_CEKSENETLER record tied to a chosen account card (cariKart), and can
 * also write a matching MX_001_CLFLINE movement. On load, the controls are filled from the record
 * passed in, if there is one. Clicking the account label opens a picker that sets cariKart. Saving
 * checks that an account is chosen, copies the controls into the record, inserts or updates it,
 * writes the movement when BakiyeEtkilesinmi is true, and closes the window. The handlers share
 * cekSenet and cariKart, and cekSenetTip decides which bank fields are locked and the movement's
 * type and sign.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for CekSenetTanimlama.xaml
    /// </summary>
    public partial class CekSenetTanimlama : Window
    {
        /// <summary>
        /// A null _cekSenet means a new entry. The code only branches on _cekSenetTip values 1 to
        /// 4; any other value keeps the defaults.
        /// </summary>
        public CekSenetTanimlama(MX_001_CEKSENETLER _cekSenet,int _cekSenetTip)
        {
            InitializeComponent();
            cekSenet = _cekSenet;
            cekSenetTip = _cekSenetTip;
        }
        MX_001_CEKSENETLER cekSenet = null;
        Vw_Cariler cariKart = null;
        int cekSenetTip = 1;
        private void btnKaydet_Click(object sender, RoutedEventArgs e)
        {
            Kaydet();
        }

        /// <summary>
        /// The alinma date starts at today and is overwritten by the stored date when editing.
        /// </summary>
        private void AlanlariDoldur()
        {
            dpAlinmaTarihi.SelectedDate = DateTime.Now;

            if (cekSenet!=null)
            {
                txtAsilSahibi.Text = cekSenet.CekSenetAsilSahibi;
                txtNo.Text = cekSenet.CekSenetNo;
                chbBakiyeEtkilensinmi.IsChecked = cekSenet.BakiyeEtkilesinmi.Value;
                txtBanka.Text = cekSenet.Banka;
                txtHesapNo.Text = cekSenet.HesapNo;
                txtIban.Text = cekSenet.Iban;
                txtTutar.Text = cekSenet.Tutar + "";
                dpAlinmaTarihi.SelectedDate = cekSenet.AlinmaTarihi;
                dpVadeTarihi.SelectedDate = cekSenet.VadeTarihi;
                // The account card is reloaded from ClientRef so that a save without reselecting
                // still passes BoslukKontrol.
                if (cekSenet.ClientRef.HasValue)
                {
                    cariKart = new Bll_Vw_Cariler().GetAll(a => a.LogicalRef == cekSenet.ClientRef).FirstOrDefault();
                    if (cariKart!=null)
                        lblCariSec.Content = cariKart.Definition_;
                }

                // The number stays fixed on edit because CariHareketEkleGuncelle finds the
                // existing movement by IslemCode equal to this number.
                txtNo.IsEnabled = false;
                chbBakiyeEtkilensinmi.IsEnabled = false;
            }

            // Types 2 and 4 disable the bank, account-number and IBAN fields in both new and edit
            // mode.
            if ((cekSenetTip==2)||(cekSenetTip==4))
            {
                txtBanka.IsEnabled = false;
                txtHesapNo.IsEnabled = false;
                txtIban.IsEnabled = false;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            AlanlariDoldur();
        }

        /// <summary>
        /// Returns true only when an account card is selected; otherwise it shows the collected
        /// message and returns false.
        /// </summary>
        private bool BoslukKontrol()
        {
            bool durum = false;
            string hata = "";
            if (cariKart==null)
                hata += "Lütfen cari kart seçimi yapınız \r\n";

            if (hata == "")
            {
                durum = true;
            }
            else
            {
                durum = false;
                MessageBox.Show(hata);
            }

            return durum;

        }
        private void Kaydet()
        {
            if (BoslukKontrol())
            {
                // Tracks whether the record already exists in storage, so the catch block knows
                // whether to discard the in-memory object.
                bool kayitli = cekSenet != null;
                try
                {
                    bool guncellenecekmi = false;
                    if (cekSenet != null)
                    {
                        guncellenecekmi = true;
                    }
                    else
                    {
                        cekSenet = new MX_001_CEKSENETLER();
                    }
                    cekSenet.AlinmaTarihi = dpAlinmaTarihi.SelectedDate;
                    cekSenet.BakiyeEtkilesinmi = chbBakiyeEtkilensinmi.IsChecked;
                    cekSenet.Banka = txtBanka.Text;
                    cekSenet.CekSenetNo = txtNo.Text;
                    cekSenet.ClientRef = cariKart.LogicalRef;
                    cekSenet.HesapNo = txtHesapNo.Text;
                    cekSenet.Iban = txtIban.Text;
                    // Throws on empty or non-numeric text. The catch below then keeps the window
                    // open and shows the error message.
                    cekSenet.Tutar = decimal.Parse(txtTutar.Text);
                    cekSenet.VadeTarihi = dpVadeTarihi.SelectedDate;
                    cekSenet.CekmiSenetmi = cekSenetTip;
                    cekSenet.CekSenetAsilSahibi = txtAsilSahibi.Text;
                    // Every save, updates included, sets SonDurum back to 1.
                    cekSenet.SonDurum = 1;

                    if (guncellenecekmi)
                    {
                        new BllCekSenetler().Guncelle(cekSenet);
                    }
                    else
                    {
                        new BllCekSenetler().Ekle(cekSenet);
                        kayitli = true;
                    }

                    // A null checkbox value counts as false here, so no movement is written.
                    if (cekSenet.BakiyeEtkilesinmi==true)
                        CariHareketEkleGuncelle(guncellenecekmi);
                    Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    // Clearing an unsaved record makes the next save take the Ekle path.
                    if (!kayitli)
                        cekSenet = null;
                }
            }

        }


        /// <summary>
        /// For an update, looks up the movement whose IslemCode equals the record number and falls
        /// back to inserting if none is found.
        /// </summary>
        private void CariHareketEkleGuncelle(bool guncelle)
        {
            MX_001_CLFLINE clFline = new MX_001_CLFLINE();
            if (guncelle)
            {
                string seriNo = cekSenet.CekSenetNo;
                clFline = new BLLCariHareketler().GetAll(a => a.IslemCode == seriNo).FirstOrDefault();
                if (clFline == null)
                {
                    clFline = new MX_001_CLFLINE();
                    guncelle = false;
                }
            }

            byte islemturu = byte.Parse("1");
            byte sign = 0;
            // Type 1 gives IslemTuru 14 with Sign 0, type 2 gives 15/0, type 3 gives 16/1, type 4
            // gives 17/1, and any other type keeps 1/0.
            if (cekSenetTip == 1)
            {
                islemturu = byte.Parse("14");
            }
            else if (cekSenetTip == 2)
                islemturu = byte.Parse("15");
            else if (cekSenetTip == 3)
            {
                islemturu = byte.Parse("16");
                sign = 1;
            }
            else if (cekSenetTip == 4)
            {
                islemturu = byte.Parse("17");
                sign = 1;
            }

            clFline.CLCardRef = cariKart.LogicalRef;
            clFline.IslemCode = txtNo.Text;
            // Updates also replace the movement date with the current time.
            clFline.IslemTarihi = DateTime.Now;
            clFline.IslemTuru = islemturu;
            clFline.Sign = sign;
            clFline.SlsMan = Classes.Genel.AktifKullanici().Name;
            // This parse was already checked in Kaydet before this method runs.
            clFline.Tutar = decimal.Parse(txtTutar.Text);
            if (guncelle)
            {
                new BLLCariHareketler().Update(clFline);
            }

            else
            {
                new BLLCariHareketler().Add(clFline);
            }

        }

        private void lblCariSec_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            Classes.JalmevexPopup jalmevex = new Classes.JalmevexPopup(new Pages.CariKartlariPage(true));
            jalmevex.Baslik = "Cari Kartı Seç";
            jalmevex.ShowDialog();
            // Cancelling the picker clears cariKart even if one was chosen before, so the next
            // save fails validation.
            if (jalmevex.DialogResult==true)
            {
                cariKart = jalmevex.SeciliVeresiye;
                lblCariSec.Content = cariKart.Definition_;
            }
            else
            {
                cariKart = null;
            }

        }
    }
}
