/*
 * Static helper for the WPF point-of-sale client that holds application-wide state and offers
 * shared routines. The state covers the signed-in user, the main tab control and ribbon, one
 * reusable loading window and one cash-register object. For a sale, FaturaOlustur inserts the
 * invoice header, and StokHareketleriOlustur, CariHareketOlustur and KasaHareketiOlustur insert
 * the stock, account and cash lines that point back to it; FisBas later rebuilds a receipt from
 * the stored rows. The document-number and code generators derive each new value from the highest
 * stored LogicalRef. Other members convert amounts to Turkish words, check for updates, look up
 * product images, print grids and read terminal settings from a local file.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.MyType;
using VelteRel.Report;
using VelteRel.Wpf.ProgressBar;
using VelteRel.Wpf.UserControls;
using VelteRel.Wpf.YazarKasa;
using Odyssey.Controls;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using ListBox = System.Windows.Controls.ListBox;

namespace VelteRel.Wpf.Classes
{
    public class Genel
    {
        #region Const Değişkenler
        /// <summary>
        /// Application-wide flag that this class only declares and initialises to false.
        /// </summary>
        public static bool AnaMenuAcildimi = false;

        /// <summary>
        /// Single cash-register instance shared by every caller, created when the class is first
        /// used.
        /// </summary>
        public static YazarKasa.YazarKasa YazarKasa = new YazarKasa.YazarKasa();
        /// <summary>
        /// Windows code page 1254 (Turkish), so Turkish characters survive when text is encoded for
        /// devices or files.
        /// </summary>
        public static Encoding DefaultEncoding = Encoding.GetEncoding(1254);
        /// <summary>
        /// One loading window reused for the whole session; LoadingPanelOpen and LoadingPanelClose
        /// only show and hide it.
        /// </summary>
        public static ProgressBar.ProgressBar loadingWindow = new ProgressBar.ProgressBar();
        #endregion
        #region Properties
        /// <summary>
        /// Plain pair of VAT and amount strings, both kept as text rather than numbers.
        /// </summary>
        public class PosTanimlari
        {
            public string Kdv { get; set; }
            public string Tutar { get; set; }
        }
        /// <summary>
        /// Cache entry pairing a product code with its decoded image; ResimGetir fills a list of
        /// these.
        /// </summary>
        public class UrunResim
        {
            public string UrunCode { get; set; }
            public BitmapImage Resim { get; set; }
        }
        public static int UygulamaID { get; set; }
        /// <summary>
        /// Main document tab control; it must be assigned before AktifTabKapat is called, which
        /// dereferences it directly.
        /// </summary>
        public static DXTabControl TabControl { get; set; }
        public static RibbonBar RibbonBar { get; set; }
        #endregion
        #region Methods
        /// <summary>
        /// Shared generator so that calls in quick succession do not reuse the same time-based
        /// seed.
        /// </summary>
        static Random random = new Random();
        /// <summary>
        /// Builds a string of the given length by picking each character independently from 36
        /// upper-case letters and digits, e.g. length 4 could yield "K7Q2"; a length of 0 gives an
        /// empty string.
        /// </summary>
        public static string RandomString(int length)
        {

            const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            return new string(Enumerable.Repeat(chars, length)
            .Select(s => s[random.Next(s.Length)]).ToArray());
        }
        public static void LoadingPanelOpen()
        {
            // Show comes before Topmost and ShowInTaskbar so the settings apply to the visible
            // window.
            loadingWindow.Show();
            loadingWindow.Topmost = true;
            loadingWindow.ShowInTaskbar = false;
        }
        /// <summary>
        /// Hides instead of closing, because a closed WPF window cannot be shown again and the same
        /// instance is reused on the next open.
        /// </summary>
        public static void LoadingPanelClose()
        {
            loadingWindow.Hide();
        }
        public static void AktifTabKapat()
        {
            // Removes whichever tab is currently selected; the cast assumes every item in the
            // control is a DXTabItem.
            var activItem = (DXTabItem)TabControl.SelectedItem;
            TabControl.Items.Remove(activItem);
        }

        /// <summary>
        /// Returns the customer record used for cash sales: the account configured in the
        /// parameters, or the record with LogicalRef 1 when none is set.
        /// </summary>
        public static Vw_Cariler PesinVeresiye()
        {
            // Each read of Parametreler runs a fresh database query for the first parameters row.
            var cari = Parametreler.PesinSatisHesabi;
            if (cari == null)
            {
                var DefaultCari = new BLL.View.Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == 1);
                return DefaultCari;
            }
            else
            {
                var DefaultCari = new BLL.View.Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == cari);
                return DefaultCari;
            }
        }
        /// <summary>
        /// True only when the signed-in user's Type equals the Admin enum value; Mx001Slsman must
        /// already be set, since it is read without a null check.
        /// </summary>
        public static bool KullaniciAdminMi()
        {
            var tur = Mx001Slsman.Type;
            if (tur == (int)DAL.Enums.KullaniciType.Admin)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Plays the beep on a thread-pool thread so that the blocking PlaySync call does not
        /// freeze the UI.
        /// </summary>
        public static void BeepPlay()
        {
            ThreadPool.QueueUserWorkItem((ignoredState) =>
            {
                try
                {
                    System.Media.SoundPlayer myplayer = new System.Media.SoundPlayer("Sounds/beep.wav");
                    myplayer.PlaySync();
                }
                catch (Exception)
                {
                    // The worker thread cannot show WPF windows, so the alert is marshalled to the
                    // UI dispatcher; the ?. skips it when the application is already gone.
                    Application.Current?.Dispatcher.BeginInvoke((Action)(() => JalmevexMessageBox.Alert("/Sounds/beep.waw bulunamadı")));
                }
            });

        }
        /// <summary>
        /// Signed-in user; AktifKullanici falls back to a demo user while this is null.
        /// </summary>
        public static DAL.MX_001_SLSMAN Mx001Slsman { get; set; }

        /// <summary>
        /// Every movement and record builder in this class takes its SlsMan name from here.
        /// </summary>
        public static DAL.MX_001_SLSMAN AktifKullanici()
        {
            if (Mx001Slsman == null)
            {
                // The placeholder user is created fresh on each call and never stored, so
                // Mx001Slsman stays null.
                DAL.MX_001_SLSMAN Slsman = new DAL.MX_001_SLSMAN()
                {
                    Sifre = "0",
                    Name = "DEMO",
                    LogicalRef = 1,
                };
                return Slsman;
            }
            return Mx001Slsman;
        }

        static MX_Parameters parametre;
        /// <summary>
        /// The getter reads the first parameters row ordered by Id from the database on every
        /// access and never reads the static field.
        /// </summary>
        public static MX_Parameters Parametreler
        {
            get
            {
                MX_Parameters parametre = new BLL.BllParametreler().GetAll_AsNoTracking_Top(null, 1, 0, a => a.OrderBy(x => x.Id)).FirstOrDefault();
                return parametre;
            }
            set
            {
                parametre = value;
            }
        }
        /// <summary>
        /// Derives an invoice number from the highest invoice LogicalRef plus one, padded to six
        /// digits after the prefix. For example, a last LogicalRef of 41 with prefix "FIS" gives
        /// "FIS000042", and an empty table gives "FIS000001".
        /// </summary>
        public static string FaturaBelgeNoOlustur(string onek)
        {
            var belgeno = 0;
            // The query is limited to the single top row in descending LogicalRef order, so only
            // the newest invoice is loaded.
            var fatura = new BLL.BllFaturalar().GetAll_AsNoTracking_Top(null, 1, 0, a => a.OrderByDescending(x => x.LogicalRef)).FirstOrDefault();
            if (fatura == null)
            {
                belgeno = 1;
            }
            else
            {
                belgeno = fatura.LogicalRef + 1;
            }
            var yeniBelgeNo = onek + belgeno.ToString("D6");
            return yeniBelgeNo;

        }
        /// <summary>
        /// Same scheme as FaturaBelgeNoOlustur over orders, with a fixed "SIP" prefix, e.g.
        /// "SIP000007".
        /// </summary>
        public static string SiparisBelgeNoOlustur()
        {
            var belgeno = 0;
            var fatura = new BLL.BllSiparisler().GetAll_AsNoTracking_Top(null, 1, 0, a => a.OrderByDescending(x => x.LogicalRef)).FirstOrDefault();
            if (fatura == null)
            {
                belgeno = 1;
            }
            else
            {
                belgeno = fatura.LogicalRef + 1;
            }
            var yeniBelgeNo = "SIP" + belgeno.ToString("D6");
            return yeniBelgeNo;

        }
        /// <summary>
        /// Unprefixed six-digit number from the highest account-movement LogicalRef plus one.
        /// Ordering and Take are applied to the result of GetAll.
        /// </summary>
        public static string CariHareketBelgeNoOlustur()
        {
            var belgeno = 0;
            var cariHareket = new BLL.BLLCariHareketler().GetAll().OrderByDescending(a => a.LogicalRef).Take(1).FirstOrDefault();
            if (cariHareket == null)
            {
                belgeno = 1;
            }
            else
            {
                belgeno = cariHareket.LogicalRef + 1;
            }
            var yeniBelgeNo = belgeno.ToString("D6");
            return yeniBelgeNo;

        }
        /// <summary>
        /// Same derivation over cash movements: the last LogicalRef 99 gives "000100".
        /// </summary>
        public static string KasaHareketBelgeNoOlustur()
        {
            var belgeno = 0;
            var kasaHareket = new BLL.BllKasaHareketleri().GetAll().OrderByDescending(a => a.LogicalRef).Take(1).FirstOrDefault();
            if (kasaHareket == null)
            {
                belgeno = 1;
            }
            else
            {
                belgeno = kasaHareket.LogicalRef + 1;
            }
            var yeniBelgeNo = belgeno.ToString("D6");
            return yeniBelgeNo;

        }
        /// <summary>
        /// Same derivation over bank movements, also six digits.
        /// </summary>
        public static string BankaHareketBelgeNoOlustur()
        {
            var belgeno = 0;
            var bankaHareket = new BLL.BllBankaHareketleri().GetAll().OrderByDescending(a => a.LogicalRef).Take(1).FirstOrDefault();

            if (bankaHareket == null)
            {
                belgeno = 1;
            }
            else
            {
                belgeno = bankaHareket.LogicalRef + 1;
            }
            var yeniBelgeNo = belgeno.ToString("D6");
            return yeniBelgeNo;

        }
        /// <summary>
        /// Customer card code from the highest card LogicalRef plus one, six digits.
        /// </summary>
        public static string CarikartKodOlustur()
        {
            var belgeno = 0;
            var cari = new BLL.BllCariKartlar().GetAll_AsNoTracking_Top(null, 1, 0, a => a.OrderByDescending(x => x.LogicalRef)).FirstOrDefault();
            if (cari == null)
            {
                belgeno = 1;
            }
            else
            {
                belgeno = cari.LogicalRef + 1;
            }
            var yeniBelgeNo = belgeno.ToString("D6");
            return yeniBelgeNo;

        }
        /// <summary>
        /// Stock card code derived the same way, six digits.
        /// </summary>
        public static string StokkartKodOlustur()
        {
            var belgeno = 0;
            var cari = new BLL.BllStokKartlari().GetAll_AsNoTracking_Top(null, 1, 0, a => a.OrderByDescending(x => x.LogicalRef)).FirstOrDefault();
            if (cari == null)
            {
                belgeno = 1;
            }
            else
            {
                belgeno = cari.LogicalRef + 1;
            }
            var yeniBelgeNo = belgeno.ToString("D6");
            return yeniBelgeNo;

        }
        /// <summary>
        /// Bank code padded to only four digits, e.g. "0012". Values above 9999 simply print with
        /// more digits.
        /// </summary>
        public static string BankaKodOlustur()
        {
            var belgeno = 0;
            var banka = new BLL.BllBankalar().GetAll_AsNoTracking_Top(null, 1, 0, a => a.OrderByDescending(x => x.LogicalRef)).FirstOrDefault();
            if (banka == null)
            {
                belgeno = 1;
            }
            else
            {
                belgeno = banka.LogicalRef + 1;
            }
            var yeniBelgeNo = belgeno.ToString("D4");
            return yeniBelgeNo;

        }
        /// <summary>
        /// Builds and inserts one invoice header whose totals are summed from the basket lines. The
        /// document number is generated just before the insert, and document-level discount and
        /// warehouse are fixed at zero.
        /// </summary>
        public static MX_001_INVOICE FaturaOlustur(DAL.Enums.FaturaBelgeTurleri BelgeTuru, DAL.Vw_Cariler Musteri, List<SepetItem> SepetdekiUrunler, MX_001_Kasa Kasa, bool ParcaliOdemeMi)
        {
            MX_001_INVOICE yeniFatura = new MX_001_INVOICE();
            yeniFatura.CardRef = Musteri.LogicalRef;
            yeniFatura.BelgeNo = FaturaBelgeNoOlustur("FIS");
            yeniFatura.SatisTarihi = DateTime.Now;
            yeniFatura.VadeTarihi = DateTime.Now;
            yeniFatura.Text = null;
            yeniFatura.BelgeTuru = (int)BelgeTuru;
            // A null register leaves KasaRef null instead of failing.
            yeniFatura.KasaRef = Kasa?.LogicalRef;
            yeniFatura.IskontoOran = 0;
            yeniFatura.IskontoTutar = 0;
            // AraToplam sums the lines' pre-tax amounts, Kdv sums their VAT and NetToplam sums
            // their final amounts. For example, lines of 10+1.8 and 20+3.6 give 30, 5.4 and 35.4.
            yeniFatura.AraToplam = SepetdekiUrunler.Sum(a => a.AraTutar);
            // With the discount fixed at zero, Toplam equals the pre-tax subtotal.
            yeniFatura.Toplam = yeniFatura.AraToplam;
            yeniFatura.Kdv = SepetdekiUrunler.Sum(a => a.KDVTutar);
            yeniFatura.NetToplam = SepetdekiUrunler.Sum(a => a.Tutar);
            yeniFatura.SlsMan = Genel.AktifKullanici().Name;
            yeniFatura.DepoKodu = 0;
            yeniFatura.ParcaliOdemeMi = ParcaliOdemeMi;
            new BLL.BllFaturalar().Ekle(yeniFatura);
            return yeniFatura;
        }

        /// <summary>
        /// Reads the remaining quantity from the stock view for one item; the view row is
        /// dereferenced directly, so the item must exist.
        /// </summary>
        public static decimal? KalanStokMiktariGetir(int LogicalRef)
        {
            var stok = new BLL.View.Bll_Vw_Stoklar().FirstorDefault(a => a.LogicalRef == LogicalRef);
            return (stok.Kalan);
        }
        private static List<UrunResim> ResimListesi { get; set; }


        /// <summary>
        /// Inserts one loyalty-points movement for the given customer, where Sign records the
        /// direction as a byte, and returns the stored entity.
        /// </summary>
        public static MX_001_Puan PuanOlustur(DAL.Vw_Cariler SeciliPuanCarisi, string belgeno, decimal puantutari, decimal puanorani, string text, Sign sign)
        {

            MX_001_Puan yeni = new MX_001_Puan();
            yeni.CardRef = SeciliPuanCarisi.LogicalRef;
            yeni.IslemTarihi = DateTime.Now;
            yeni.BelgeNo = belgeno;
            yeni.PuanTutar = puantutari;
            yeni.PuanOran = puanorani;
            yeni.Sign = (byte)sign;
            yeni.Text = text;
            yeni.SlsMan = Genel.AktifKullanici().Name;
            new BLL.BllPuanlar().Ekle(yeni);
            return yeni;
        }

        /// <summary>
        /// Builds one stock line per basket item, linked to the invoice and customer, and inserts
        /// them all in a single bulk call. The outcome is then logged as either a success or a
        /// partial save.
        /// </summary>
        public static void StokHareketleriOlustur(VelteRel.DAL.Enums.Sign Sign, VelteRel.DAL.Enums.StokHareketIslemTuru IslemTuru, MX_001_INVOICE fatura, DAL.Vw_Cariler Musteri, List<SepetItem> SepetdekiUrunler, DAL.MX_001_Saticilar satisdanismani)
        {
            List<MX_001_STLINE> list = new List<MX_001_STLINE>();
            List<int> sepettekiUrunListeIdList = SepetdekiUrunler.Select(a => a.UrunId).ToList();
            // All stock cards for the basket are fetched in one query up front so the loop below
            // can read their cost without querying per item.
            List<DAL.MX_001_ITEMS> StockList = new BLL.BllStokKartlari().GetAll(a => sepettekiUrunListeIdList.Contains(a.LogicalRef)).ToList();

            foreach (var item in SepetdekiUrunler)
            {
                MX_001_STLINE yeniStokhareketi = new MX_001_STLINE();
                yeniStokhareketi.ItemsRef = item.UrunId;
                yeniStokhareketi.IslemTarihi = DateTime.Now;
                // A line flagged as a return is always stored with the Iade type, whatever
                // IslemTuru the caller passed.
                yeniStokhareketi.IslemTuru = item.IadeMi ? (int)DAL.Enums.StokHareketIslemTuru.Iade : (int)IslemTuru;
                yeniStokhareketi.AraTutar = item.AraTutar;
                yeniStokhareketi.InvoiceRef = fatura.LogicalRef;
                yeniStokhareketi.CLCardRef = Musteri.LogicalRef;
                yeniStokhareketi.DepoKodu = 0;
                yeniStokhareketi.Miktar = item.Miktar;
                yeniStokhareketi.BirimFiyat = item.BirimFiyati;
                yeniStokhareketi.IskontoOran1 = 0;
                yeniStokhareketi.IskontoOran2 = 0;
                yeniStokhareketi.IskontoOran3 = 0;
                yeniStokhareketi.IskontoTutar = 0;
                yeniStokhareketi.Kdv = item.KDVTutar;
                yeniStokhareketi.Tutar = item.Tutar;
                yeniStokhareketi.KdvOran = item.KDV;
                yeniStokhareketi.SlsMan = Genel.AktifKullanici().Name;
                yeniStokhareketi.Sign = (byte)Sign;
                yeniStokhareketi.SaticiRef = satisdanismani?.LogicalRef;
                // Net unit price is the line total divided by quantity, e.g. 30 / 3 = 10; a zero
                // quantity gives 0 instead of a division error.
                yeniStokhareketi.NetFiyat = yeniStokhareketi.Miktar == 0 ? 0 : yeniStokhareketi.Tutar / yeniStokhareketi.Miktar;
                // Cost is copied from the card's Price1 only for sales; other movement types leave
                // Maliyet unset.
                if (IslemTuru == DAL.Enums.StokHareketIslemTuru.Satis)
                {
                    var stokID = item.UrunId;
                    yeniStokhareketi.Maliyet = StockList.Where(a => a.LogicalRef == stokID).FirstOrDefault().Price1;
                }
                list.Add(yeniStokhareketi);
            }

            // The bulk insert reports failure through sonuc.Hata instead of throwing, so both
            // branches below write a log entry.
            var sonuc = new BLL.BllStokHareketleri().BulkInsert(list);
            if (!sonuc.Hata)
            {
                var logolustur = new BLL.BllLog().Log_Olustur(LogIslemTuru.TopluStokHareketi, list.Sum(a => a.Tutar), list, "TopluStokHareketi", AktifKullanici());
                new BLL.BllLog().LogEkle(new List<MX_001_LOG>() { logolustur });
            }
            else
            {
                // The count shown is the number of basket items that were attempted.
                JalmevexMessageBox.Information("Eksik Kayıt=" + SepetdekiUrunler.Count);
                // On failure, the logged payload is the result object itself instead of the line
                // list.
                var logolustur = new BLL.BllLog().Log_Olustur(LogIslemTuru.StokHareketEksikKayit, list.Sum(a => a.Tutar), sonuc, "ERROR", AktifKullanici());
                new BLL.BllLog().LogEkle(new List<MX_001_LOG>() { logolustur });
            }
        }

        /// <summary>
        /// Inserts a single stock line from a stock count, with no invoice or customer link; the
        /// net price is taken as the given unit price.
        /// </summary>
        public static void SayimSonucuStokHareketleriOlustur(VelteRel.DAL.Enums.Sign Sign, VelteRel.DAL.Enums.StokHareketIslemTuru IslemTuru, int UrunId, decimal miktar, decimal birimfiyati, decimal aratutar, decimal tutar, decimal kdvorani, decimal kdvtutar)
        {
            MX_001_STLINE yeniStokhareketi = new MX_001_STLINE();
            yeniStokhareketi.ItemsRef = UrunId;
            yeniStokhareketi.IslemTarihi = DateTime.Now;
            yeniStokhareketi.IslemTuru = (int)IslemTuru;
            yeniStokhareketi.AraTutar = aratutar;
            yeniStokhareketi.InvoiceRef = null;
            yeniStokhareketi.CLCardRef = null;
            yeniStokhareketi.DepoKodu = 0;
            yeniStokhareketi.Miktar = miktar;
            yeniStokhareketi.BirimFiyat = birimfiyati;
            yeniStokhareketi.IskontoOran1 = 0;
            yeniStokhareketi.IskontoOran2 = 0;
            yeniStokhareketi.IskontoOran3 = 0;
            yeniStokhareketi.IskontoTutar = 0;
            yeniStokhareketi.Kdv = kdvtutar;
            yeniStokhareketi.Tutar = tutar;
            yeniStokhareketi.KdvOran = kdvorani;
            yeniStokhareketi.SlsMan = Genel.AktifKullanici().Name;
            yeniStokhareketi.Sign = (byte)Sign;
            yeniStokhareketi.NetFiyat = birimfiyati;
            new BLL.BllStokHareketleri().Ekle(yeniStokhareketi);
        }

        /// <summary>
        /// Inserts one customer-account movement whose IslemCode is the invoice document number,
        /// which is how the movement is tied to that invoice.
        /// </summary>
        public static MX_001_CLFLINE CariHareketOlustur(VelteRel.DAL.Enums.CariHareketIslemTuru IslemTuru, VelteRel.DAL.Enums.Sign sign, MX_001_INVOICE fatura, DAL.Vw_Cariler Musteri, decimal Tutar)
        {
            MX_001_CLFLINE yeniCariHareket = new MX_001_CLFLINE();
            yeniCariHareket.CLCardRef = Musteri.LogicalRef;
            yeniCariHareket.IslemCode = fatura.BelgeNo;
            yeniCariHareket.IslemTarihi = DateTime.Now;
            yeniCariHareket.IslemTuru = (byte)IslemTuru;
            yeniCariHareket.Sign = (byte)sign;
            yeniCariHareket.Tutar = Tutar;
            yeniCariHareket.SlsMan = Genel.AktifKullanici().Name;
            yeniCariHareket.Text = null;
            yeniCariHareket.KsCardRef = null;
            new BLL.BLLCariHareketler().Ekle(yeniCariHareket);
            return yeniCariHareket;
        }
        /// <summary>
        /// Inserts one cash-register movement carrying the invoice document number and the customer
        /// reference, for the given register.
        /// </summary>
        public static MX_001_KSLINES KasaHareketiOlustur(VelteRel.DAL.Enums.Sign Sign, VelteRel.DAL.Enums.KasaHareketiIslemTuru IslemTuru, MX_001_INVOICE fatura, int kasaRef, DAL.Vw_Cariler Musteri, decimal Tutar)
        {
            MX_001_KSLINES yeniKasaHareket = new MX_001_KSLINES();
            yeniKasaHareket.BelgeNo = fatura.BelgeNo;
            yeniKasaHareket.KasaRef = kasaRef;
            yeniKasaHareket.IslemTuru = (int)IslemTuru;
            yeniKasaHareket.Sign = (byte)Sign;
            yeniKasaHareket.CardRef = Musteri.LogicalRef;
            yeniKasaHareket.Tutar = Tutar;
            yeniKasaHareket.SlsMan = Genel.AktifKullanici().Name;
            yeniKasaHareket.IslemTarihi = DateTime.Now;
            yeniKasaHareket.Text = null;
            new BLL.BllKasaHareketleri().Ekle(yeniKasaHareket);
            return yeniKasaHareket;
        }
        /// <summary>
        /// Opens a print preview of a grid's view with a shared page header that shows the title.
        /// The preview is owned by the window whose DataContext type is named AnaMenu.
        /// </summary>
        public static void RaporOlustur(DevExpress.Xpf.Grid.GridControl grid, string title, bool Landscape = false)
        {
            System.Windows.Window window1 = null;
            // If several windows match, the last one wins; if none match, window1 stays null and
            // the preview opens with no owner.
            for (int i = 0; i < Application.Current.Windows.Count; i++)
            {
                if (Application.Current.Windows[i].DataContext != null)
                {
                    if (Application.Current.Windows[i].DataContext?.GetType().Name == "AnaMenu")
                    {
                        window1 = Application.Current.Windows[i];
                    }
                }
            }

            // The grid's view must implement IPrintableControl. FindResource throws if
            // "printRaporHeaderTemplate" is not in the application resources.
            var link = new PrintableControlLink((IPrintableControl)grid.View)
            {
                PageHeaderTemplate = (DataTemplate)Application.Current.FindResource("printRaporHeaderTemplate"),
                PageHeaderData = title,
                Landscape = Landscape
            };

            link.CreateDocument(true);
            PrintHelper.ShowPrintPreviewDialog(window1, link);
        }

        /// <summary>
        /// Compares the local version file with the published one and offers to launch the updater
        /// when they differ. It returns the local version, which stays an empty VersionClass when
        /// the check is skipped.
        /// </summary>
        public static async Task<VersionClass> Versiyonkontrol()
        {
            LoadingPanelOpen();
            bool isyeniversiyon = false;
            string updateurl = "http://updates.example/Jalmevex/version.jalmevex";
            string versiyonfile = "version.jalmevex";
            VersionClass thisversion = new VersionClass();
            VersionClass remoteversion = new VersionClass();
            // Connectivity is checked before the background task starts; without it, or without
            // the local file, no comparison is made and no update is offered.
            bool netvarmi = InternetKontrol.InternetVarmi();

            try
            {
            await Task.Factory.StartNew((Action)(() =>
            {
                if (netvarmi && File.Exists(versiyonfile))
                {
                    using (StreamReader sr = new StreamReader(versiyonfile))
                    {
                        string versiyonbilgisi = sr.ReadToEnd();
                        // Both the local and remote contents are Base64 text that decodes to a
                        // serialized VersionClass.
                        thisversion = Base64Prosess.Deserialize<VersionClass>(Base64Prosess.Base64Decode(versiyonbilgisi));
                        remoteversion = Base64Prosess.Deserialize<VersionClass>(Base64Prosess.Base64Decode(new WebClient().DownloadString(updateurl)));
                        // Any difference in Version or Tarih counts as a new release, including a
                        // remote value that is older.
                        if (thisversion.Version != remoteversion.Version || thisversion.Tarih != remoteversion.Tarih)
                        {
                            isyeniversiyon = true;
                        }
                    }
                }
            }));
            }
            catch
            {
                LoadingPanelClose();
                throw;
            }
            if (isyeniversiyon)
            {
                bool sonuc = JalmevexMessageBox.Confirm("Yeni Versiyon Bulundu(v" + remoteversion.Version + ")\nGüncellemek İstermisiniz?");
                if (sonuc)
                {
                    System.Diagnostics.Process.Start(@"VelteRel.Guncelle.exe");
                    // The process exits right after starting the updater, so the lines below never
                    // run on that path.
                    Environment.Exit(0);
                }
            }
            LoadingPanelClose();
            return thisversion;
        }
        /// <summary>
        /// Returns the image for a product code, or the "default" image when the code has no file.
        /// It returns null for a null or empty code or when no images exist.
        /// </summary>
        public static UrunResim ResimGetir(string UrunCode)
        {
            // The cache is built once, on the first call; image files added later are not seen
            // until the application restarts.
            if (ResimListesi == null)
            {
                ResimListesi = new List<UrunResim>();
                string[] files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "\\UrunResimleri", "*.jpg",
                                     SearchOption.AllDirectories);
                foreach (var item in files)
                {
                    FileInfo inf = new FileInfo(item);
                    var newItem = new Genel.UrunResim();
                    // The product code is the file name with ".jpg" removed, so "ABC123.jpg" maps
                    // to "ABC123" and "default.jpg" supplies the fallback.
                    newItem.UrunCode = inf.Name.Replace(".jpg", "");
                    newItem.Resim = new BitmapImage(new Uri(inf.FullName, UriKind.Absolute));
                    ResimListesi.Add(newItem);
                }
            }
            if (UrunCode != null && UrunCode != "")
            {
                if (ResimListesi.Count > 0)
                {
                    var resim = ResimListesi.Find(a => a.UrunCode == UrunCode);
                    if (resim != null)
                    {
                        return resim;
                    }
                    else
                    {
                        var varsayilan = ResimListesi.Find(a => a.UrunCode == "default");
                        if (varsayilan != null)
                        {
                            return varsayilan;
                        }
                        return null;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the parameters page as a modal popup and dims the owning window while it is open.
        /// </summary>
        public static void ParametrelerSayfasi(DependencyObject form)
        {
            var window = Window.GetWindow(form);
            window.Opacity = 0.9;
            JalmevexPopup popup = new JalmevexPopup(new Pages.ParametrelerPage(true));
            popup.Baslik = "Parametre Ayarları";
            // ShowDialog blocks until the popup closes, so the opacity is restored only
            // afterwards.
            popup.ShowDialog();
            window.Opacity = 1;
        }
        /// <summary>
        /// Spells out an amount in Turkish words for lira and kuruş. For example, 1250.50 becomes
        /// "BİNİKİYÜZELLİ TL ELLİ Kr.", and 0 becomes "SIFIR Kr.".
        /// </summary>
        public static string ParaToYazi(decimal tutar)
        {
            // Formatting to two decimals and then replacing '.' with ',' yields one separator
            // whatever the culture, so the split below always finds ','.
            string strTutar = tutar.ToString("F2").Replace('.', ',');
            string TLstr, KrStr;
            String SayiTutar = ""; //------Çevrilmiş Sayıyı tutacak değişken.

            TLstr = strTutar.Substring(0, strTutar.IndexOf(','));
            KrStr = strTutar.Substring(strTutar.IndexOf(',') + 1, 2);

            string[] birler = new string[] { "", "BİR", "İKİ", "ÜÇ", "DÖRT", "BEŞ", "ALTI", "YEDİ", "SEKİZ", "DOKUZ" };
            string[] onlar = new string[] { "", "ON", "YİRMİ", "OTUZ", "KIRK", "ELLİ", "ALTMIŞ", "YETMİŞ", "SEKSEN", "DOKSAN" };
            // Scale words for the six three-digit groups, from the highest down to units; the last
            // entry is empty so the units group gets no suffix.
            string[] binler = new string[] { "KATRİLYON", "TRİLYON", "MİLYAR", "MİLYON", "BİN", "" };
            int grupSayisi = 6;

            // Left-padding to 18 digits gives exactly six groups, e.g. "1250" becomes fifteen
            // zeros followed by "1250", whose last two groups are "001" and "250".
            TLstr = TLstr.PadLeft(grupSayisi * 3, '0');

            for (int i = 0; i < grupSayisi * 3; i += 3)
            {
                string Tutar = "";

                if (TLstr.Substring(i, 1) != "0")
                    Tutar += birler[Convert.ToInt32(TLstr.Substring(i, 1))] + "YÜZ";

                // In Turkish, one hundred is "YÜZ", not "BİRYÜZ".
                if (Tutar == "BİRYÜZ")
                    Tutar = "YÜZ";

                Tutar += onlar[Convert.ToInt32(TLstr.Substring(i + 1, 1))];
                Tutar += birler[Convert.ToInt32(TLstr.Substring(i + 2, 1))];

                // An all-zero group adds nothing, not even its scale word.
                if (Tutar != "")
                    Tutar += binler[i / 3];

                // Only the thousands group is shortened, so 1000 reads "BİN" while one million
                // keeps "BİRMİLYON".
                if (Tutar == "BİRBİN")
                    Tutar = "BİN";

                SayiTutar += Tutar;
            }

            // " TL " is added only when the lira part is non-zero.
            if (SayiTutar != "")
                SayiTutar += " TL "; //-----En Sonda koyulacak Ibare ne ise onu buraya ekleyin.

            // Recording the length here lets the check below tell whether any kuruş words were
            // appended.
            int intTLUzn = SayiTutar.Length;

            if (KrStr.Substring(0, 1) != "0")
                SayiTutar += onlar[Convert.ToInt32(KrStr.Substring(0, 1))];

            if (KrStr.Substring(1, 1) != "0")
                SayiTutar += birler[Convert.ToInt32(KrStr.Substring(1, 1))];

            // If nothing was added for kuruş, "SIFIR Kr." is appended instead, e.g. 5.00 gives
            // "BEŞ TL SIFIR Kr.".
            if (SayiTutar.Length > intTLUzn)
                SayiTutar += " Kr.";
            else
                SayiTutar += "SIFIR Kr.";  //----En Sonda koyulacak Ibare ne ise onu buraya ekleyin.

            return SayiTutar;
        }

        /// <summary>
        /// The getter reads the first line of terminal.jalmevex as JSON on every access. A missing
        /// file or bad content yields a default TerminalAyar.
        /// </summary>
        public static TerminalAyar TerminalAyar
        {
            get
            {
                try
                {
                    var sr = File.OpenText("terminal.jalmevex");
                    string json = sr.ReadLine();
                    sr.Close();
                    TerminalAyar obj = new TerminalAyar();
                    obj = JsonProsess.Deserialize<TerminalAyar>(json);
                    return obj;
                }
                catch (Exception)
                {
                    return new TerminalAyar();
                }
            }
            set
            {
                terminalaayar = value;
            }
        }

        static TerminalAyar terminalaayar;

        /// <summary>
        /// Rebuilds the receipt for a stored invoice from its invoice view row and stock lines. It
        /// then prints to the configured receipt printer or shows a preview.
        /// </summary>
        public static async void FisBas(int FaturaId, DAL.MX_Parameters parameters, bool musteriBakiyesiGorunsunmMu, TerminalAyar terminalayar)
        {
            DAL.View.Fatura fatura = new BLL.View.FaturalarView().TumListe(a => a.LogicalRef == FaturaId).FirstOrDefault();
            List<DAL.View.StokHareket> StokHareketleri = new BLL.View.StokHareketView().TumListe(a => a.InvoiceRef == FaturaId);
            List<DAL.MyType.SepetdekiUrunlerFisi> fislistesi = new List<DAL.MyType.SepetdekiUrunlerFisi>();
            int rowNo = 1;
            for (int i = 0; i < StokHareketleri.Count(); i++)
            {
                DAL.MyType.SepetdekiUrunlerFisi item = new DAL.MyType.SepetdekiUrunlerFisi()
                {
                    Adet = StokHareketleri[i].Miktar.Value.ToString("0") + " X  " + StokHareketleri[i].BirimFiyat.Value.ToString("#.00"),
                    Tutar = decimal.Round(StokHareketleri[i].Tutar, 2, MidpointRounding.AwayFromZero).ToString(),
                    UrunAdi = StokHareketleri[i].StokAdi,
                    No = rowNo,
                };
                fislistesi.Add(item);
                rowNo++;
            }
            var fis = new VelteRel.Report.SepetdekiUrunlerFisiReport();

            fis.PrinterName = terminalayar.FisYazici;
            fis.DataSource = fislistesi;
            fis.Parameters["Tarih"].Value = (object)("Tarih:" + fatura?.SatisTarihi.Value.ToShortDateString());
            fis.Parameters["Saat"].Value = (object)("Saat:" + fatura?.SatisTarihi.Value.ToShortTimeString());
            fis.Parameters["ToplamTutar"].Value = (object)fatura?.NetToplam.ToPara();
            fis.Parameters["AraTutar"].Value = (object)fatura?.AraToplam.ToPara();
            fis.Parameters["KdvTutar"].Value = (object)fatura?.Kdv.ToPara();
            fis.Parameters["Aciklama"].Value = (object)parameters.FisAciklama;
            fis.Parameters["FisNo"].Value = (object)fatura?.BelgeNo;
            fis.Parameters["Musteri"].Value = (object)fatura?.CariAdi;
            fis.Parameters["Kasiyer"].Value = (object)fatura?.SlsMan;
            // The customer balance is added only when the caller asks for it and the invoice is
            // not on the configured cash-sale account.
            if (fatura?.CariRef != parameters.PesinSatisHesabi && musteriBakiyesiGorunsunmMu == true)
            {
                var cari = new BLL.View.Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == fatura.CariRef);
                // The invoice total is added to the account balance read from the view, e.g. 100 +
                // 25 prints as a balance of 125.
                fis.Parameters["MusteriBakiyesi"].Value = (object)("Bakiye:" + (cari.Bakiyesi + fatura?.NetToplam).ToPara());
            }
            fis.Parameters["SatisDanismani"].Value = (object)"";
            fis.CreateDocument();
            // FisYaziciAktifMi sends the receipt straight to the printer; otherwise a preview with
            // no owner window is shown.
            if (terminalayar.FisYaziciAktifMi)
                fis.Print();
            else
                PrintHelper.ShowPrintPreviewDialog(null, fis);
        }
        #endregion
    }
}
