/*
 * Shows one report, chosen by a RaporlamaEkranlari value, in a grid and loads its rows on a worker
 * thread when the page loads and whenever the list button is pressed. Topla picks the report in a
 * switch and builds its rows from business-layer views, mostly by filtering stock movements, sales
 * documents, cash movements or customer movements to the chosen dates and then grouping or summing
 * them. The print, Excel and close buttons act on the grid and on whatever window hosts the page.
 */
using Microsoft.Win32;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.MyType;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Rapor
{
    /// <summary>
    /// Hosts every RaporlamaEkranlari report: the rows come from the business layer into the grid,
    /// which prints and exports as the other pages do. The balance and stock reports are as of now;
    /// the others cover the date range. The customer statement is for the customer it is given.
    /// </summary>
    public partial class RaporlamaPage : UserControl
    {
        /// <summary>
        /// Set once in the constructor: RaporEkrani selects the branch in Topla and the print
        /// title, and Cari is read only by the customer statement and the title.
        /// </summary>
        readonly RaporlamaEkranlari RaporEkrani;
        readonly Vw_Cariler Cari;

        public RaporlamaPage(RaporlamaEkranlari raporekrani, Vw_Cariler cari)
        {
            InitializeComponent();
            RaporEkrani = raporekrani;
            Cari = cari;
            // The statement starts at the first day of the year, the day-end reports at today.
            date_baslangic.EditValue = raporekrani == RaporlamaEkranlari.CariExtreRaporu ? new DateTime(DateTime.Now.Year, 1, 1) : DateTime.Now;
            date_bitis.EditValue = DateTime.Now;
            // Relies on the enum's numeric order: every report whose value is below
            // GunSonuOdemeRaporu hides both date boxes, so a new report's position in the enum
            // decides whether it gets a date range.
            if (raporekrani < RaporlamaEkranlari.GunSonuOdemeRaporu)
                item_baslangic.Visibility = item_bitis.Visibility = Visibility.Collapsed;
            btn_kapat.Focus();
            // Hotkeys and the first fill wait for Loaded, when the page has been placed in its
            // host.
            Loaded += RaporlamaPage_Loaded;
        }

        private void RaporlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress hotkey = new HotKeyPress();
            CommandBindings.AddRange(hotkey.HotKeyPressList());
            // ESC and F3 both run the close handler.
            hotkey.ESC_Press += btn_kapat_my_Click; hotkey.F3_Press += btn_kapat_my_Click;
            ListeDoldur();
        }

        private async void ListeDoldur()
        {
            // The range runs from the start day's midnight up to, not including, the day after the
            // end day.
            DateTime bas = date_baslangic.EditValue.ToDateTime().ToSadeceTarih();
            // For a start of the 5th and an end of the 7th, bas is the 5th at 00:00 and bit the
            // 8th at 00:00, so the whole of the 7th is included.
            DateTime bit = date_bitis.EditValue.ToDateTime().ToSadeceTarih().AddDays(1);
            Genel.LoadingPanelOpen();
            IList liste = null;
            try
            {
                // Topla runs off the UI thread; the dates were read from the boxes before this so
                // the worker never touches the controls, and the lines after await run back on the
                // UI thread to set the grid.
                await Task.Factory.StartNew(() => liste = Topla(bas, bit));
                grid.ItemsSource = liste;
                grid.RefreshData();
            }
            catch (Exception ex)
            {
                // On an error its message is shown and the grid keeps its previous rows; the
                // loading panel is closed either way.
                JalmevexMessageBox.Alert(ex.Message);
            }
            Genel.LoadingPanelClose();
        }

        /// <summary>
        /// The rows of the report. Sales lines are stock movements of type Satis; sales documents are
        /// retail receipts and sales invoices. A positive customer balance is a debt (a sale adds to it).
        /// </summary>
        private IList Topla(DateTime bas, DateTime bit)
        {
            // satislar is a function, so each report that calls it queries the sales lines afresh
            // rather than sharing one list.
            Func<List<StokHareket>> satislar = () => Hareketler(bas, bit, StokHareketIslemTuru.Satis);
            // grupla sums per key: two lines in one category with Miktar 2 and 1 and Tutar 20 and
            // 5 give one row with Miktar 3 and Tutar 25.
            Func<Func<StokHareket, string>, IList> grupla = anahtar => satislar().GroupBy(anahtar)
                .Select(g => new { Grup = g.Key, Miktar = g.Sum(a => a.Miktar), Tutar = g.Sum(a => a.Tutar) }).ToList();
            // cariler narrows the customer view with the given filter and keeps six columns for
            // the three balance reports.
            Func<Expression<Func<Vw_Cariler, bool>>, IList> cariler = filtre => new Bll_Vw_Cariler().GetAll_AsNoTracking(filtre)
                .Select(a => new { a.Code, a.Definition_, a.GsmNumber, a.Borcu, a.Alacagi, a.Bakiyesi }).ToList();
            switch (RaporEkrani)
            {
                case RaporlamaEkranlari.BorcluCariler:
                    return cariler(a => a.Bakiyesi > 0);
                case RaporlamaEkranlari.AlacakliCariler:
                    return cariler(a => a.Bakiyesi < 0);
                case RaporlamaEkranlari.Borclu_AlacakliCariler:
                    return cariler(a => a.Bakiyesi != 0);
                case RaporlamaEkranlari.KasaDurumRaporu:
                    return new Bll_Vw_Kasalar().GetAll_AsNoTracking().ToList();
                case RaporlamaEkranlari.BankaDurumRaporu:
                    return new Bll_Vw_Bankalar().GetAll_AsNoTracking().ToList();
                case RaporlamaEkranlari.StokDurumRaporu:
                    return new Bll_Vw_Stoklar().GetAll_AsNoTracking().Select(a => new { a.Code, a.Name, a.BirimAdi, a.Giren, a.Cikan, a.Kalan }).ToList();
                case RaporlamaEkranlari.StokDegerRaporu:
                    return new Bll_Vw_Stoklar().GetAll_AsNoTracking().Select(a => new { a.Code, a.Name, a.BirimAdi, a.Kalan, a.SatinalmaEnvanteri, a.SatisEnvanteri }).ToList();
                case RaporlamaEkranlari.GunSonuOdemeRaporu:
                    // The payment types are the cash boxes the sales were paid into.
                    return SatisBelgeleri(bas, bit).GroupBy(a => a.KasaAdi).Select(g => new GunSonuKasiyerBazindaType.GunSonuKasiyerBazindaDetay { OdemeTipi = g.Key, Tutar = g.Sum(a => a.NetToplam) ?? 0 }).ToList();
                case RaporlamaEkranlari.GunSonuGrupBazındaSatisRaporu:
                    return grupla(a => a.KategoriAdi);
                case RaporlamaEkranlari.GunSonuMarkaBazindaSatisRaporu:
                    return grupla(a => a.MarkaAdi);
                case RaporlamaEkranlari.KdvGrubunaGoreSatisRaporu:
                    return grupla(a => a.KdvGrupAdi);
                case RaporlamaEkranlari.GunSonuKarlilikRaporu:
                case RaporlamaEkranlari.GunSonuKarlilikMaliyet:
                    // GunSonuKarlilikType costs a line at Miktar × Price1; the cost-based report puts
                    // the line's recorded unit cost (Maliyet) there instead of the card's Price1.
                    bool maliyet = RaporEkrani == RaporlamaEkranlari.GunSonuKarlilikMaliyet;
                    return satislar().Select(a => new GunSonuKarlilikType { IslemTarihi = a.IslemTarihi, BelgeNo = a.BelgeNo, StokKodu = a.StokKodu, StokAdi = a.StokAdi, Miktar = a.Miktar, BirimFiyat = a.BirimFiyat, Tutar = a.Tutar, Price1 = maliyet ? a.Maliyet : a.Price1 }).ToList();
                case RaporlamaEkranlari.GunSonuKasiyerBazliSatisRaporu:
                    // One row per cashier with the net total of their sales documents, and under
                    // it the same documents split by cash box.
                    return SatisBelgeleri(bas, bit).GroupBy(a => a.SlsMan).Select(g => new GunSonuKasiyerBazindaType
                    {
                        KasiyerAdi = g.Key,
                        ToplamTutar = g.Sum(a => a.NetToplam) ?? 0,
                        GunSonuKasiyerBazindaDetayListesi = g.GroupBy(a => a.KasaAdi).Select(k => new GunSonuKasiyerBazindaType.GunSonuKasiyerBazindaDetay { OdemeTipi = k.Key, Tutar = k.Sum(a => a.NetToplam) ?? 0 }).ToList()
                    }).ToList();
                case RaporlamaEkranlari.SatisDanismaniPerformansRaporu:
                    // Only lines that have a salesperson are counted, grouped by the salesperson's
                    // name with quantity, amount and premium totals.
                    return satislar().Where(a => a.SaticiRef != null).GroupBy(a => a.SaticiAdiSoyadi)
                        .Select(g => new { SatisDanismani = g.Key, Miktar = g.Sum(a => a.Miktar), Tutar = g.Sum(a => a.Tutar), PrimTutari = g.Sum(a => a.PrimTutari) }).ToList();
                case RaporlamaEkranlari.SayimSonucuGirenRaporu:
                    return Hareketler(bas, bit, StokHareketIslemTuru.SayimSonucuGiren);
                case RaporlamaEkranlari.SayimSonucuCikanRaporu:
                    return Hareketler(bas, bit, StokHareketIslemTuru.SayimSonucuCikan);
                case RaporlamaEkranlari.GenelGiderRaporu:
                    return new KasaHareketlerView().TumListe(a => a.IslemTarihi >= bas && a.IslemTarihi < bit && a.IslemTuru == (int)KasaHareketiIslemTuru.GenelGider);
                case RaporlamaEkranlari.GenelGelirRaporu:
                    return new KasaHareketlerView().TumListe(a => a.IslemTarihi >= bas && a.IslemTarihi < bit && a.IslemTuru == (int)KasaHareketiIslemTuru.GenelGelir);
                case RaporlamaEkranlari.CariExtreRaporu:
                    // Sales are entered as Giris (debt), collections as Cikis; Bakiye runs on from the balance before the range.
                    decimal bakiye = new CariHareketlerView().TumListe(a => a.CLCardRef == Cari.LogicalRef && a.IslemTarihi < bas).Sum(a => (a.Sign == (byte)Sign.Giris ? a.Tutar : -a.Tutar) ?? 0);
                    // Needs the Cari given to the constructor. Each row's Bakiye is the running
                    // total after it: an opening 100, a sale of 50 and then a collection of 30
                    // give 150 and then 120, and ToList after OrderBy applies them in date order.
                    return new CariHareketlerView().TumListe(a => a.CLCardRef == Cari.LogicalRef && a.IslemTarihi >= bas && a.IslemTarihi < bit)
                        .OrderBy(a => a.IslemTarihi).Select(a =>
                        {
                            a.Borc = a.Sign == (byte)Sign.Giris ? a.Tutar : 0;
                            a.Alacak = a.Sign == (byte)Sign.Cikis ? a.Tutar : 0;
                            a.Bakiye = bakiye += (a.Borc - a.Alacak) ?? 0;
                            return a;
                        }).ToList();
            }
            // A report with no case here returns null, which leaves the grid empty.
            return null;
        }

        private static List<StokHareket> Hareketler(DateTime bas, DateTime bit, StokHareketIslemTuru tur)
        {
            // bit is exclusive, matching the range built in ListeDoldur.
            return new StokHareketView().TumListe(a => a.IslemTarihi >= bas && a.IslemTarihi < bit && a.IslemTuru == (int)tur);
        }

        private static List<Fatura> SatisBelgeleri(DateTime bas, DateTime bit)
        {
            return new FaturalarView().TumListe(a => a.SatisTarihi >= bas && a.SatisTarihi < bit && (a.BelgeTuru == (int)FaturaBelgeTurleri.PerakendeSatisFisi || a.BelgeTuru == (int)FaturaBelgeTurleri.SatisFaturasi));
        }

        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            ListeDoldur();
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            // The print title is the report's string value, prefixed with the customer's name when
            // the page was given one.
            Genel.RaporOlustur(grid, Cari == null ? MyEnum.StringValue(RaporEkrani) : Cari.Definition_ + " " + MyEnum.StringValue(RaporEkrani), false);
        }

        private void btn_excel_kaydet_my_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog { DefaultExt = ".xlsx", Filter = "Excel documents (.xlsx)|*.xlsx" };
            // Cancelling the dialog writes nothing; otherwise the grid's view is exported to the
            // chosen .xlsx file.
            if (dialog.ShowDialog() == true)
                table.ExportToXlsx(dialog.FileName);
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            // The statement opens in a JalmevexPopup, the other reports in an AnaMenu tab.
            if (Window.GetWindow(this) is JalmevexPopup popup)
                popup.Close();
            else
                Genel.AktifTabKapat();
        }
    }
}
