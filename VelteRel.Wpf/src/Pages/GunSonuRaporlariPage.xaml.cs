/*
 * Builds an end-of-day report for a chosen date range and shows it in the page's document viewer.
 * Getir reads the dates, then three background tasks load sales invoices, cash box movements and
 * stock sales. Once all three are awaited, it groups those rows into per-account, per-description,
 * per-item and per-box totals and fills a GunSonuFisi object, which a GunSonuReport renders. The
 * built report is kept in rapor so the print button can preview it. Parametreler supplies the
 * cash-sale account that is counted apart from every other account.
 */
using DevExpress.XtraReports.UI;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.View;
using VelteRel.Report;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Pages
{
    public partial class GunSonuRaporlariPage : System.Windows.Controls.UserControl
    {
        private readonly SynchronizationContext synchronizationContext;
        VelteRel.DAL.MX_Parameters Parametreler;
        public GunSonuRaporlariPage()
        {
            InitializeComponent();
            synchronizationContext = SynchronizationContext.Current;
            // Read once at construction; its PesinSatisHesabi sets which account is the cash-sale
            // account, both in task1's sale count and in the totals built after the awaits.
            Parametreler = Genel.Parametreler;
            // Both boxes default to today, so a first listing covers only today's movements.
            date_baslangic.EditValue = DateTime.Now;
            date_bitis.EditValue = DateTime.Now;

            this.Loaded += GunSonuRaporlariPage_Loaded;
            btn_kapat.Focus();
        }
        private void GunSonuRaporlariPage_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            HotKeyPress HotKey = new HotKeyPress();
            // Bindings are added on each Loaded event, and Escape and F3 both go to the
            // close-button handler.
            this.CommandBindings.AddRange(HotKey.HotKeyPressList());
            HotKey.ESC_Press += btn_kapat_my_Click;
            HotKey.F3_Press += btn_kapat_my_Click;
        }
        /// <summary>
        /// Each of the three tasks writes only to its own lists and locals, so they can run in
        /// parallel without locking. Empty date boxes make the casts throw before any query
        /// starts.
        /// </summary>
        public async void Getir()
        {
            // Filled only by task1 and read only after task1 has been awaited.
            List<VelteRel.DAL.MyType.GunSonuFisi.CariSatislar> carisatislistesi = new List<VelteRel.DAL.MyType.GunSonuFisi.CariSatislar>();
            // The range runs from the start day's midnight up to, not including, the day after the
            // end day, so every movement of the end day counts whatever its time.
            DateTime baslangic = ((DateTime)date_baslangic.EditValue).Date;
            DateTime bitis = ((DateTime)date_bitis.EditValue).Date.AddDays(1);
            List<MX_001_Kasa> kasalistesi = new BllKasalar().TumListe(false);
            // Task2 replaces this list with its query result, and the per-box loop and totals read
            // it only after task2 has been awaited.
            List<KasaHareket> KasaHareketleri = new List<KasaHareket>();
            List<VelteRel.DAL.MyType.GunSonuFisi.Tahsilatlar> tahsilatlar = new List<VelteRel.DAL.MyType.GunSonuFisi.Tahsilatlar>();
            List<VelteRel.DAL.MyType.GunSonuFisi.Odemeler> odemeler = new List<VelteRel.DAL.MyType.GunSonuFisi.Odemeler>();
            List<VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler> genelgiderler = new List<VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler>();
            List<VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler> genelgelirler = new List<VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler>();
            List<VelteRel.DAL.MyType.GunSonuFisi.StokSatislari> stoksatislari = new List<VelteRel.DAL.MyType.GunSonuFisi.StokSatislari>();
            // Written inside task1 and read after the awaits, so the value shown is the one task1
            // set.
            int SatisSayisi = 0;

            var task1 = Task.Factory.StartNew(() =>
            {
                // Sales documents only: retail receipts and sales invoices.
                List<VelteRel.DAL.View.Fatura> Faturalar = new FaturalarView().TumListe(a => a.SatisTarihi >= baslangic && a.SatisTarihi < bitis && (a.BelgeTuru == (int)FaturaBelgeTurleri.PerakendeSatisFisi || a.BelgeTuru == (int)FaturaBelgeTurleri.SatisFaturasi));
                if (Faturalar.Count > 0)
                {
                    // Invoices are grouped by account name, and each group takes the first
                    // invoice's account ref. CariRef.Value throws if that invoice has no account.
                    var carisatislari = Faturalar.GroupBy(x => x.CariAdi).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.CariSatislar
                    {
                        CariRef = p.FirstOrDefault().CariRef.Value,
                        CariAdi = p.Key,
                        Tutar = p.Sum(a => a.NetToplam)
                    }).ToList();
                    // Counts account groups rather than invoices. For example, three invoices to
                    // A, two to the cash-sale account and one to B give 2.
                    SatisSayisi = carisatislari.Where(a => a.CariRef != Parametreler.PesinSatisHesabi).Count();
                    carisatislistesi.AddRange(carisatislari);
                }
            });
            var task2 = Task.Factory.StartNew(() =>
            {
                // Loads every movement type in the range. Collections and payments are picked
                // here, and expenses, income, shortfall and surplus are picked after the awaits.
                KasaHareketleri = new KasaHareketlerView().TumListe(a => a.IslemTarihi >= baslangic && a.IslemTarihi < bitis);
                if (KasaHareketleri.Count > 0)
                {
                    // Collections are grouped by Definition_ across all boxes, unlike the per-box
                    // grouping of income and expenses below.
                    var kasatahsilatlar = KasaHareketleri.Where(x => x.IslemTuru == (int)KasaHareketiIslemTuru.NakitTahsilat).GroupBy(x => x.Definition_).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.Tahsilatlar
                    {
                        CariAdi = p.Key,
                        Tutar = p.Sum(a => a.Tutar),
                    }).ToList();
                    tahsilatlar.AddRange(kasatahsilatlar);

                    var kasaodemeleri = KasaHareketleri.Where(x => x.IslemTuru == (int)KasaHareketiIslemTuru.NakitOdeme).GroupBy(x => x.Definition_).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.Odemeler
                    {
                        CariAdi = p.Key,
                        Tutar = p.Sum(a => a.Tutar)
                    }).ToList();
                    odemeler.AddRange(kasaodemeleri);
                };
            });
            var task3 = Task.Factory.StartNew(() =>
            {
                List<VelteRel.DAL.View.StokHareket> StokHareketleri = new StokHareketView().TumListe(a => a.IslemTarihi >= baslangic && a.IslemTarihi < bitis && a.IslemTuru == (int)StokHareketIslemTuru.Satis);
                if (StokHareketleri.Count > 0)
                {
                    // Groups by item name and takes the unit from the group's first row.
                    // Quantities are summed before being turned into text, so lines of 2 and 3.5
                    // give "5.5" in the current culture's format.
                    var StokHareketListesi = StokHareketleri.GroupBy(x => x.StokAdi).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.StokSatislari
                    {
                        StokAdi = p.FirstOrDefault().StokAdi,
                        BirimAdi = p.FirstOrDefault().BirimAdi,
                        Miktar = p.Sum(a => a.Miktar).ToString(),
                        Tutar = p.Sum(a => a.Tutar),
                    }).ToList();
                    stoksatislari.AddRange(StokHareketListesi);
                }
            });
            Task.WhenAll(task1, task2, task3).ContinueWith(EndCalculate);
            // These awaits resume on the page's captured context, so the code after them can set
            // the viewer's document. If a task faults, its exception is rethrown here and no
            // report is built.
            await task1;
            await task2;
            await task3;

            // Income and expense lines are grouped per cash box, so one description used in two
            // boxes gives two rows. Each box (cash, card, ...) also gets its net take, in less out.
            List<VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler> kasatoplamlari = new List<VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler>();
            foreach (var item in kasalistesi)
            {
                List<KasaHareket> Getir = KasaHareketleri.Where(x => x.Kasa_LogicalRef == item.LogicalRef).ToList();
                if (Getir.Count > 0)
                {
                    var kasagiderlistesi = Getir.Where(x => x.IslemTuru == (int)KasaHareketiIslemTuru.GenelGider).GroupBy(x => x.AciklamaAdi).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler
                    {
                        AciklamaAdi = p.Key,
                        Tutar = p.Sum(a => a.Tutar),
                    }).ToList();
                    genelgiderler.AddRange(kasagiderlistesi);

                    var kasagelirlistesi = Getir.Where(x => x.IslemTuru == (int)KasaHareketiIslemTuru.GenelGelir).GroupBy(x => x.AciklamaAdi).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler
                    {
                        AciklamaAdi = p.Key,
                        Tutar = p.Sum(a => a.Tutar),
                    }).ToList();
                    genelgelirler.AddRange(kasagelirlistesi);

                    // Movements with Sign.Giris count as positive and all others as negative. For
                    // example, 300 in and 120 out give a box total of 180.
                    kasatoplamlari.Add(new VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler
                    {
                        AciklamaAdi = item.Name,
                        Tutar = Getir.Sum(a => a.Sign == (byte)Sign.Giris ? a.Tutar : -a.Tutar),
                    });
                };
            }

            // Cash equals collections (minus the "PERSONEL ÖZEL ÇEKME" group) plus income, less
            // payments and expenses. For example, 500 + 100 − 200 − 50 = 350. Sales paid into a box
            // are already among its collections.
            Decimal? ToplamNakit = tahsilatlar.Where(a => a.CariAdi != "PERSONEL ÖZEL ÇEKME").Sum(a => a.Tutar) + genelgelirler.Sum(a => a.Tutar) - odemeler.Sum(a => a.Tutar) - genelgiderler.Sum(a => a.Tutar);
            // Credit customers only, with the cash-sale account left out. This list feeds both the
            // credit total and the per-account sales list.
            var cariSatislar = carisatislistesi.Where(a => a.CariRef != Parametreler.PesinSatisHesabi).ToList();

            VelteRel.DAL.MyType.GunSonuFisi MyType = new VelteRel.DAL.MyType.GunSonuFisi();
            MyType.Tarih1 = baslangic.ToShortDateString();
            // Takes back the extra day added to bitis, so an end of the 8th shows as the 7th the
            // user entered.
            MyType.Tarih2 = bitis.AddDays(-1).ToShortDateString();
            MyType.SatisSayisi = SatisSayisi.ToString();
            MyType.ToplamNakit = ToplamNakit.ToPara();
            // Shortfall and surplus are reported on their own and play no part in ToplamNakit.
            MyType.ToplamAcik = KasaHareketleri.Where(x => x.IslemTuru == (int)KasaHareketiIslemTuru.KasaAcigi).Sum(a => a.Tutar).ToPara();
            MyType.ToplamFazla = KasaHareketleri.Where(x => x.IslemTuru == (int)KasaHareketiIslemTuru.KasaFazlasi).Sum(a => a.Tutar).ToPara();
            // Includes the cash-sale account, so this total equals ToplamVeresiye plus
            // ToplamPesinSatisTutari.
            MyType.ToplamSatis = carisatislistesi.Sum(a => a.Tutar).ToPara();
            MyType.ToplamVeresiye = cariSatislar.Sum(a => a.Tutar).ToPara();
            MyType.ToplamPesinSatisTutari = carisatislistesi.Where(a => a.CariRef == Parametreler.PesinSatisHesabi).Sum(a => a.Tutar).ToPara();
            MyType.CariTahsilatToplam = tahsilatlar.Sum(a => a.Tutar).ToPara();
            MyType.CariOdemeToplam = odemeler.Sum(a => a.Tutar).ToPara();
            MyType.GenelGelirToplam = genelgelirler.Sum(a => a.Tutar).ToPara();
            MyType.GenelGiderToplam = genelgiderler.Sum(a => a.Tutar).ToPara();
            MyType.CariSatisListesi = cariSatislar;
            // Rows of zero or less are dropped from the lists only. The collection and payment
            // totals above still include them.
            MyType.TahsilatListesi = tahsilatlar.Where(x => x.Tutar > 0).ToList();
            MyType.OdemeListesi = odemeler.Where(x => x.Tutar > 0).ToList();
            MyType.GelirListesi = genelgelirler.ToList();
            MyType.GiderListesi = genelgiderler.ToList();
            MyType.StokSatisListesi = stoksatislari;
            MyType.KasaListesi = kasatoplamlari;
            // Each listing replaces the previous report, and printing uses whichever report was
            // built last.
            rapor = new GunSonuReport(MyType);
            document.DocumentSource = rapor;
            rapor.CreateDocument();
        }
        private void btn_listele_my_Click(object sender, System.EventArgs e)
        {
            Getir();
        }

        private void EndCalculate(Task obj)
        {
        }
        public XtraReport rapor { get; set; }
        private void btn_yazdir_my_Click(object sender, System.EventArgs e)
        {
            // Printing does nothing until a listing has built a report.
            if (rapor != null)
                Print(rapor);
        }

        public void Print(XtraReport rapor)
        {
            ReportPrintTool printTool = new ReportPrintTool(rapor);
            // Opens the report in a modal preview, from which the user can print.
            printTool.ShowPreviewDialog();
        }
        private void btn_kapat_my_Click(object sender, System.EventArgs e)
        {
            Genel.AktifTabKapat();
        }
    }
}
