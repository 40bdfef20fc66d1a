using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using Hugin.POS.CompactPrinter.FP300;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.DAL.MyType;
using VelteRel.DAL.View;
using VelteRel.Report;
using VelteRel.Report.rapor;
using VelteRel.Wpf.Classes;
using Odyssey;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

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
            date_baslangic.EditValue = DateTime.Now;
            date_bitis.EditValue = DateTime.Now;

            this.Loaded += GunSonuRaporlariPage_Loaded;
            btn_kapat.Focus();
        }
        private void GunSonuRaporlariPage_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            HotKeyPress HotKey = new HotKeyPress();
            this.CommandBindings.AddRange(HotKey.HotKeyPressList());
            HotKey.ESC_Press += btn_kapat_my_Click;
            HotKey.F3_Press += btn_kapat_my_Click;
        }
        /// <summary>
        /// Each of the three tasks writes only to its own lists and locals, so they can run in
        /// parallel without locking. Empty date boxes make baslangic.Value throw before any query
        /// starts.
        /// </summary>
        public async void Getir()
        {
            List<VelteRel.DAL.MyType.GunSonuFisi.CariSatislar> carisatislistesi = new List<VelteRel.DAL.MyType.GunSonuFisi.CariSatislar>();
            DateTime? baslangic = (DateTime?)date_baslangic.EditValue;
            DateTime? bitis = (DateTime?)date_bitis.EditValue;
            // The cash boxes are chosen by the start date's year only, so a range crossing into a
            // new year still uses the start year's boxes.
            List<MX_001_Kasa> kasalistesi = Kasa.Getir_Kasalar(baslangic.Value.Year);
            List<VelteRel.DAL.MyType.GunSonuFisi.Tahsilatlar> tahsilatlar = new List<VelteRel.DAL.MyType.GunSonuFisi.Tahsilatlar>();
            List<VelteRel.DAL.MyType.GunSonuFisi.Odemeler> odemeler = new List<VelteRel.DAL.MyType.GunSonuFisi.Odemeler>();
            List<VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler> genelgiderler = new List<VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler>();
            List<VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler> genelgelirler = new List<VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler>();
            List<VelteRel.DAL.MyType.GunSonuFisi.StokSatislari> stoksatislari = new List<VelteRel.DAL.MyType.GunSonuFisi.StokSatislari>();
            int SatisSayisi = 0;
            Decimal? ToplamNakit = 0;
            Decimal? ToplamKrediKarti = 0;
            Decimal? ToplamBanka_EFT = 0;
            Decimal? ToplamCek = 0;
            Decimal? ToplamSenet = 0;
            Decimal? ToplamPersonel = 0;
            Decimal? ToplamAcik = 0;
            Decimal? ToplamFazla = 0;

            var task1 = Task.Factory.StartNew(() =>
            {
                List<VelteRel.DAL.View.Fatura> Faturalar = VelteRel.BLL.Fatura.Getir_Genel(baslangic, bitis, null, null, null, null);
                if (Faturalar.Count > 0)
                {
                    // Invoices are grouped by customer name, and CariRef comes from the first
                    // invoice in each group, so two accounts with the same name merge into one
                    // row. Groups are never empty, but a null CariRef makes .Value throw.
                    var carisatislari = Faturalar.GroupBy(x => x.CariAdi).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.CariSatislar
                    {
                        CariRef = p.FirstOrDefault().CariRef.Value,
                        CariAdi = p.Key,
                        Tutar = p.Sum(a => a.NetToplam)
                    }).ToList();
                    // This counts customer groups, not invoices. For example, five invoices for
                    // two named customers plus the cash-sale account give 2.
                    SatisSayisi = carisatislari.Where(a => a.CariRef != Parametreler.PesinSatisHesabi).Count();
                    carisatislistesi.AddRange(carisatislari);
                }
            });
            var task2 = Task.Factory.StartNew(() =>
            {
                List<KasaHareket> KasaHareketleri = VelteRel.BLL.KasaHareketi.Getir(baslangic, bitis, null, null, null, null, null, null);
                if (KasaHareketleri.Count > 0)
                {
                    var kasatahsilatlar = KasaHareketleri.Where(x => x.FaturaYonu == MXEnums.FaturaTuru.FT_ALIS || x.FaturaYonu == MXEnums.FaturaTuru.FT_TAHSILAT && x.TransactionType != MXEnums.TransactionType.Devir &&x.Kasa.Mode==MXEnums.KasaModu.Kasa).GroupBy(x => x.Definition_).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.Tahsilatlar
                    {
                        CariAdi = p.Key,
                        Tutar = p.Sum(a => a.Tutar),
                    }).ToList();
                    tahsilatlar.AddRange(kasatahsilatlar);

                    var kasaodemeleri = KasaHareketleri.Where(x => x.FaturaYonu == MXEnums.FaturaTuru.FT_SATIS || x.FaturaYonu == MXEnums.FaturaTuru.FT_ODEME && x.TransactionType != MXEnums.TransactionType.Devir && x.Kasa.Mode == MXEnums.KasaModu.Kasa).GroupBy(x => x.Definition_).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.Odemeler
                    {
                        CariAdi = p.Key,
                        Tutar = p.Sum(a => a.Tutar)
                    }).ToList();
                    odemeler.AddRange(kasaodemeleri);

                    var KasaGelirlistesi = KasaHareketleri.Where(x => x.FaturaYonu == MXEnums.FaturaTuru.FT_KasaGelirleri && x.Kasa.Mode == MXEnums.KasaModu.Kasa).GroupBy(x => x.AciklamaAdi).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler
                    {
                        AciklamaAdi = p.Key,
                        Tutar = p.Sum(a => a.Tutar),
                    }).ToList();
                    genelgelirler.AddRange(KasaGelirlistesi);

                    var KasaGiderlistesi = KasaHareketleri.Where(x => x.FaturaYonu == MXEnums.FaturaTuru.FT_KasaGiderleri && x.Kasa.Mode == MXEnums.KasaModu.Kasa).GroupBy(x => x.AciklamaAdi).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler
                    {
                        AciklamaAdi = p.Key,
                        Tutar = p.Sum(a => a.Tutar),
                    }).ToList();
                    genelgiderler.AddRange(KasaGiderlistesi);
                };
            });
            var task3 = Task.Factory.StartNew(() =>
            {
                string strSql;
                strSql = " WHERE ";
                // The placeholders are numbered in the order the arguments follow the string in
                // the call below: start, end, then invoice direction.
                strSql += "MX_003_005_StokHareket.LastUpdateTime >= {0} AND MX_002_005_Fatura.LastUpdateTime <= {1} ";
                strSql += "AND MX_002_005_Fatura.FaturaYonu = {2}  ";

                string strOrderBy;
                strOrderBy = "MX_002_005_Fatura.LastUpdateTime DESC";
                List<VelteRel.DAL.View.StokHareket> StokHareketleri = VelteRel.BLL.StokHareketi.Getir(strSql,
                                                                                   baslangic,
                                                                                   bitis, MXEnums.FaturaTuru.FT_SATIS,
                                                                                   strOrderBy);
                if (StokHareketleri.Count > 0)
                {
                    var StokHareketListesi = StokHareketleri.Where(x => x.Fatura.FaturaYonu == MXEnums.FaturaTuru.FT_SATIS && x.Fatura.TransactionType != MXEnums.TransactionType.Devir && x.Fatura.Kasa.Mode == MXEnums.KasaModu.Kasa).GroupBy(x => x.StokAdi).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.StokSatislari
                    {
                        StokAdi = p.FirstOrDefault().StokAdi,
                        BirimAdi = p.FirstOrDefault().BirimAdi,
                        Miktar = p.Sum(a => a.Miktar).ToString(),
                        Tutar = p.Sum(a => a.Tutar),
                    }).ToList();
                    stoksatislari.AddRange(StokHareketListesi);
                }
            });
            // EndCalculate has an empty body, so the work after the queries is driven by the
            // awaits below, not by this continuation.
            Task.WhenAll(task1, task2, task3).ContinueWith(EndCalculate);
            // The awaits resume on the WPF thread that called Getir, which lets the code below
            // touch the list results and the preview control. An exception from any query is
            // rethrown here, and because Getir is async void it reaches the dispatcher rather than
            // btn_listele.
            await task1;
            await task2;
            await task3;

            // This loop must stay after the awaits, because task2 also appends to genelgelirler
            // and genelgiderler, and List<T> must not be written from two threads at once. It runs
            // one query per cash box on the UI thread.
            if (kasalistesi.Count > 0)
            {
                string KasaAdi;
                string Kasayöneticisi;

                foreach (var item in kasalistesi)
                {
                    string strSql;
                    // {0} is the cash box Ref, and {1} and {2} are the range bounds, in the order
                    // they are passed below.
                    strSql = " WHERE  MX_001_005_Kasa.[Ref]={0} AND ";
                    strSql += "MX_001_005_Kasa.LastUpdateTime >= {1} AND MX_001_005_Kasa.LastUpdateTime <= {2} ";
                    string strOrderBy;
                    strOrderBy = "MX_001_005_Kasa.LastUpdateTime DESC";
                    List<KasaHareket> Getir = VelteRel.BLL.KasaHareketi.Getir(strSql,
                                                                                 item.Ref,
                                                                                 baslangic, bitis,
                                                                                 strOrderBy);

                    if (Getir.Count > 0)
                    {
                        KasaAdi = Getir.FirstOrDefault().Kasa.SanalKasaAdi;
                        Kasayöneticisi = Getir.FirstOrDefault().Kasa.User2.FullName;

                        var kasagiderlistesi = Getir.Where(x => x.FaturaYonu == MXEnums.FaturaTuru.FT_KasaGiderleri).GroupBy(x => x.AciklamaAdi).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler
                        {
                            AciklamaAdi = p.Key,
                            Tutar = p.Sum(a => a.Tutar),
                        }).ToList();
                        genelgiderler.AddRange(kasagiderlistesi);

                        var kasagelirlistesi = Getir.Where(x => x.FaturaYonu == MXEnums.FaturaTuru.FT_KasaGelirleri).GroupBy(x => x.AciklamaAdi).Select(p => new VelteRel.DAL.MyType.GunSonuFisi.GiderlerGelirler
                        {
                            AciklamaAdi = p.Key,
                            Tutar = p.Sum(a => a.Tutar),
                        }).ToList();
                        genelgelirler.AddRange(kasagelirlistesi);
                    };
                }

            }




            // Cash equals receipts (minus the "PERSONEL ÖZEL ÇEKME" group) plus named-customer
            // sales plus income, less payments and expenses. For example, 500 + 300 + 100 − 200 −
            // 50 = 650. Cash-sale account rows are left out here.
            ToplamNakit = tahsilatlar.Where(a => a.CariAdi != "PERSONEL ÖZEL ÇEKME").Sum(a => a.Nakit) + carisatislistesi.Where(a => a.CariRef != Parametreler.PesinSatisHesabi).Sum(a => a.Nakit) + genelgelirler.Sum(a => a.Nakit) - odemeler.Sum(a => a.Nakit) - genelgiderler.Sum(a => a.Nakit);
            ToplamPersonel = carisatislistesi.Sum(a => a.Personel) + tahsilatlar.Sum(a => a.Personel) + odemeler.Sum(a => a.Personel);
            ToplamKrediKarti = carisatislistesi.Sum(a => a.KrediKarti) + tahsilatlar.Sum(a => a.KrediKarti) + odemeler.Sum(a => a.KrediKarti);
            ToplamBanka_EFT = tahsilatlar.Sum(a => a.Banka_EFT) + odemeler.Sum(a => a.Banka_EFT);
            ToplamCek = tahsilatlar.Sum(a => a.Cek) + odemeler.Sum(a => a.Cek);
            ToplamSenet = tahsilatlar.Sum(a => a.Senet) + odemeler.Sum(a => a.Senet);
            ToplamAcik = odemeler.Sum(a => a.Acik) + carisatislistesi.Sum(a => a.Acik) + tahsilatlar.Sum(a => a.Acik) + genelgiderler.Sum(a => a.Acik);
            ToplamFazla = odemeler.Sum(a => a.Fazla) + carisatislistesi.Sum(a => a.Fazla) + tahsilatlar.Sum(a => a.Fazla) + genelgelirler.Sum(a => a.Fazla);

            VelteRel.DAL.MyType.GunSonuFisi MyType = new VelteRel.DAL.MyType.GunSonuFisi();
            MyType.SatisSayisi = SatisSayisi;
            MyType.ToplamNakit = ToplamNakit;
            MyType.ToplamCek = ToplamCek;
            MyType.ToplamPersonel = ToplamPersonel;
            MyType.ToplamAcik = ToplamAcik;
            MyType.ToplamFazla = ToplamFazla;
            MyType.ToplamKart = ToplamKrediKarti;
            MyType.ToplamBankaEFT = ToplamBanka_EFT;
            MyType.ToplamSenet = ToplamSenet;
            MyType.CariSatislar = carisatislistesi.Where(a => a.CariRef != Parametreler.PesinSatisHesabi).ToList();
            MyType.PesinSatislar = carisatislistesi.Where(a => a.CariRef == Parametreler.PesinSatisHesabi).ToList();
            // Only rows with a positive Tutar are listed, but the totals above were taken over
            // every row, including zero and negative ones.
            MyType.Tahsilatlar = tahsilatlar.Where(x => x.Tutar > 0).ToList();
            MyType.Odemeler = odemeler.Where(x => x.Tutar > 0).ToList();
            MyType.GenelGelirler = genelgelirler.ToList();
            MyType.GenelGiderler = genelgiderler.ToList();
            // The report is kept in the rapor property so that the print button prints the one
            // built by the most recent listing.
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
            Print(rapor);
        }

        /// <summary>
        /// This opens a preview dialog from which the user prints. It does not send the report to
        /// the printer directly.
        /// </summary>
        public void Print(XtraReport rapor)
        {
            ReportPrintTool printTool = new ReportPrintTool(rapor);
            printTool.ShowPreviewDialog();
        }
        private void btn_kapat_my_Click(object sender, System.EventArgs e)
        {
            Genel.AktifTabKapat();
        }
    }
}
