/*
 * Builds or edits one invoice in a page that a tab or a JalmevexPopup hosts. A strip of stock
 * editors holds one line at a time: TutarHesapla or ToplamTutardanBirimFiyatHesapla work out its
 * amounts, btn_stok_ekle_my_Click adds it to or writes it back into faturastoklistesi, and
 * GridHesapla shows that list in the grid and totals it together with the invoice-level
 * FaturaIskontosu. Each GotFocus handler stores the editor's EditValue, and its LostFocus handler
 * recomputes only when EditValue is no longer that same object; in most line fields, Return runs
 * that step and then commits the line. Saving goes through btn_kaydet_my_Click, which calls either
 * FaturaEkleme to insert an invoice, its stock movements and its account movement, or
 * FaturaDuzeltme to rewrite an existing invoice. Database work runs inside Task.Factory.StartNew
 * with the loading panel open, and UI values are read before the task starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteRel.DAL;
using System.Windows;
using System.Windows.Controls;
using VelteRel.BLL;
using VelteRel.BLL.View;
using System.Threading.Tasks;
using VelteRel.Wpf.Classes;
using VelteRel.DAL.View;
using System.Text;
using VelteRel.DAL.Enums;
using Editors = DevExpress.Xpf.Editors;

namespace VelteRel.Wpf.Pages
{
    public partial class FaturaGirisiPage : UserControl
    {
        /// <summary>
        /// Set only by the constructor; it decides whether closing and saving end by closing the
        /// JalmevexPopup or by calling Genel.AktifTabKapat.
        /// </summary>
        private readonly bool _ispopup = false;
        /// <summary>
        /// Assigned in the Loaded handler, and only when _ispopup is true; the save and close paths
        /// set DialogResult to false on it before closing it.
        /// </summary>
        private JalmevexPopup popup;
        /// <summary>
        /// Chooses which stock price is used, the prefix for generated document numbers and the
        /// direction of stock and account movements. When it is null, FaturaEkleme takes neither
        /// branch, so fatura stays null and the save shows its error message.
        /// </summary>
        FaturaBelgeTurleri? _belgeTurleri = null;
        /// <summary>
        /// Non-null means edit mode: Loaded fills the page from this invoice and
        /// btn_kaydet_my_Click saves through FaturaDuzeltme instead of FaturaEkleme.
        /// </summary>
        Fatura _fatura = null;

        /// <summary>
        /// Holds the grid row under the last mouse-up; btnStokDuzelt_my_Click opens the stock card
        /// of this row.
        /// </summary>
        FaturaStokListesi secilenFaturaSatiri = null;

        /// <summary>
        /// Orders picked through btn_siparis_getir_my_Click. After a successful FaturaEkleme they
        /// are marked as invoiced, and the list is then cleared. Picking the same order again adds
        /// it again and appends its lines again.
        /// </summary>
        public List<Siparis> SeciliSiparisler = new List<Siparis>();

        /// <summary>
        /// One invoice line as the grid shows it. Each xx_ member receives the same value as its
        /// partner when a row is created; GridHesapla and the header totals sum the xx_ discount
        /// and KDV members, while the stock movements store the members without the prefix.
        /// </summary>
        public class FaturaStokListesi
        {
            /// <summary>
            /// Key of the stock movement that a row loaded from a saved invoice already has. It is
            /// null for rows added by hand or taken from an order, and StokHareketiDuzenle inserts
            /// such rows and updates the ones that have a key.
            /// </summary>
            public int? Hareket_LogicalRef { get; set; }
            public int Stok_LogicalRef { get; set; }

            public string UrunKodu { get; set; }
            public string UrunAdi { get; set; }
            public decimal Miktar { get; set; }
            public string BirimAdi { get; set; }
            public decimal BirimFiyat { get; set; }
            public decimal KdvOrani { get; set; }
            public decimal xx_KdvTutari { get; set; }
            public decimal KdvTutari { get; set; }
            public decimal AraTutar { get; set; }
            public decimal IskontoOrani1 { get; set; }
            public decimal IskontoOrani2 { get; set; }
            public decimal IskontoOrani3 { get; set; }
            public decimal xx_IskontoTutari { get; set; }
            public decimal IskontoTutari { get; set; }
            public decimal IskontoluBirimFiyati { get; set; }
            /// <summary>
            /// Computed on each read from Tutar and Miktar. For example, a Tutar of 20.18 over a
            /// Miktar of 2 gives 10.09.
            /// </summary>
            public decimal BirimNetTutar { get { return Tutar / Miktar; } }
            public decimal xx_Tutar { get; set; }
            public decimal Tutar { get; set; }

            /// <summary>
            /// A new Guid is made for every row. grid_MouseDoubleClick copies it into
            /// SeciliItemGuid, and btn_stok_ekle_my_Click finds the row again by it to write the
            /// edited values back.
            /// </summary>
            public Guid Guid { get; set; }

        }
        /// <summary>
        /// The grid's ItemsSource. The totals, risk_asimi_kontrol and both save paths all read this
        /// list.
        /// </summary>
        List<FaturaStokListesi> faturastoklistesi = new List<FaturaStokListesi>();
        /// <summary>
        /// Rows removed from the grid that already had a stock movement; StokHareketiDuzenle
        /// deletes the movements whose keys appear here.
        /// </summary>
        List<FaturaStokListesi> silinen_faturastoklistesi = new List<FaturaStokListesi>();
        /// <summary>
        /// A given fatura takes precedence: its own EnumFaturaBelgeTuru replaces belgeTurleri.
        /// Filling the editors waits for Loaded, because the hosting window is needed for the popup
        /// cast.
        /// </summary>
        public FaturaGirisiPage(FaturaBelgeTurleri? belgeTurleri, Fatura fatura, bool ispopup)
        {
            _ispopup = ispopup;
            InitializeComponent();
            if (fatura != null)
            {
                _belgeTurleri = fatura.EnumFaturaBelgeTuru;
                _fatura = fatura;
            }
            else if (belgeTurleri != null)
                _belgeTurleri = belgeTurleri;

            Loaded += FaturaGirisiPage_Loaded;

        }

        /// <summary>
        /// Sets both dates to now and routes F2 to save, F3 to close and Delete to row removal. In
        /// edit mode FaturaDuzetmeDoldur then overwrites the dates with the stored ones.
        /// </summary>
        private void FaturaGirisiPage_Loaded(object sender, RoutedEventArgs e)
        {
            FaturaTarihi.EditValue = DateTime.Now;
            VadeTarihi.EditValue = DateTime.Now;


            // The bindings from HotKeyPressList are added to this control, and its F2, F3 and
            // Delete events are wired to the page's save, close and row-delete handlers.
            HotKeyPress hk = new HotKeyPress();
            CommandBindings.AddRange(hk.HotKeyPressList());
            hk.F2_Press += btn_kaydet_my_Click;
            hk.F3_Press += btn_kapat_my_Click;
            hk.Delete_Press += btn_satirsil_my_Click;


            if (_ispopup)
            {
                // Window.GetWindow returns the host window. The cast throws InvalidCastException
                // if a page flagged as popup is hosted in anything other than a JalmevexPopup.
                popup = (JalmevexPopup)Window.GetWindow(this);
            }

            if (_fatura != null)
            {
                FaturaDuzetmeDoldur();
            }
        }



        /// <summary>
        /// async void, so callers are not told when loading finishes. The header editors are set at
        /// once; the invoice's stock movements are read on a worker task and mapped to rows that
        /// keep Hareket_LogicalRef, so a later save updates those movements instead of inserting
        /// new ones.
        /// </summary>
        private async void FaturaDuzetmeDoldur()
        {
            Genel.LoadingPanelOpen();
            BelgeNo.EditValue = _fatura.BelgeNo;
            FaturaTarihi.EditValue = _fatura.SatisTarihi;
            VadeTarihi.EditValue = _fatura.VadeTarihi;

            txt_FaturaIskontosu.EditValue = _fatura.FaturaIskontoTutar;
            // Without a stored invoice discount, FaturaIskontosu keeps its current value, which is
            // 0 on a freshly built page.
            if (_fatura.FaturaIskontoTutar != null)
                FaturaIskontosu = _fatura.FaturaIskontoTutar.Value;
            Text.Text = _fatura.Aciklama;

            // The customer is rebuilt from the invoice's own fields, not fetched. Only LogicalRef,
            // Code and Definition_ are filled, and every other Vw_Cariler member keeps its
            // default.
            SeciliCari = !_fatura.CariRef.HasValue ? null : new Vw_Cariler() { LogicalRef = _fatura.CariRef.Value, Code = _fatura.CariKod, Definition_ = _fatura.CariAdi };


            List<VelteRel.DAL.View.StokHareket> faturadakiurunler = new List<VelteRel.DAL.View.StokHareket>();
            // The lambda writes the captured list; awaiting the task makes sure the loop below
            // runs on the UI thread after the list is filled.
            await Task.Factory.StartNew(() =>
            {
                faturadakiurunler = new VelteRel.BLL.View.StokHareketView().TumListe(a => a.InvoiceRef == _fatura.FaturaId).ToList();
            });



            // Null amounts from the view become 0 through GetValueOrDefault, and each xx_ member
            // gets the same stored value as its partner.
            foreach (var faturaurun in faturadakiurunler)
            {
                FaturaStokListesi stok = new FaturaStokListesi();
                stok.AraTutar = faturaurun.AraTutar.GetValueOrDefault();
                stok.BirimAdi = faturaurun.BirimAdi;
                stok.BirimFiyat = faturaurun.BirimFiyat.GetValueOrDefault();
                stok.IskontoOrani1 = faturaurun.IskontoOran1.GetValueOrDefault();
                stok.IskontoOrani2 = faturaurun.IskontoOran2.GetValueOrDefault();
                stok.IskontoOrani3 = faturaurun.IskontoOran3.GetValueOrDefault();
                stok.IskontoluBirimFiyati = faturaurun.IskontoluBirimFiyati.GetValueOrDefault();
                stok.xx_IskontoTutari = faturaurun.IskontoTutar.GetValueOrDefault();
                stok.IskontoTutari = faturaurun.IskontoTutar.GetValueOrDefault();
                stok.KdvOrani = faturaurun.KdvOrani.GetValueOrDefault();
                stok.xx_KdvTutari = faturaurun.Kdv.GetValueOrDefault();
                stok.KdvTutari = faturaurun.Kdv.GetValueOrDefault();
                stok.Stok_LogicalRef = faturaurun.Stok_LogicalRef;
                stok.Hareket_LogicalRef = faturaurun.Hareket_LogicalRef;
                stok.Miktar = faturaurun.Miktar.GetValueOrDefault();
                stok.xx_Tutar = faturaurun.Tutar;
                stok.Tutar = faturaurun.Tutar;
                stok.UrunAdi = faturaurun.StokAdi;
                stok.UrunKodu = faturaurun.StokKodu;
                stok.Guid = Guid.NewGuid();
                faturastoklistesi.Add(stok);
            }



            Genel.LoadingPanelClose();
            // Binds the rebuilt list to the grid and recomputes the footer totals, including
            // FaturaIskontosu set above.
            GridHesapla();
        }

        private void btn_barkod_yazdır_Click(object sender, RoutedEventArgs e)
        {
        }

        private void BelgeNo_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            // Only SatisFaturasi uses the "SF" prefix; every other document type, null included,
            // uses "AF".
            if (_belgeTurleri == FaturaBelgeTurleri.SatisFaturasi)
                BelgeNo.EditValue = Genel.FaturaBelgeNoOlustur("SF");
            else
                BelgeNo.EditValue = Genel.FaturaBelgeNoOlustur("AF");

        }

        /// <summary>
        /// The setter rounds with Math.Round's default banker's rounding, so 2.345 becomes 2.34 and
        /// 2.355 becomes 2.36, and then shows the value in StokTutar.
        /// </summary>
        public decimal Tutar
        {
            get { return stoktutarDecimal; }
            set
            {
                stoktutarDecimal = value;
                stoktutarDecimal = Math.Round(stoktutarDecimal, 2);
                StokTutar.EditValue = stoktutarDecimal;
            }
        }

        /// <summary>
        /// Rounded like the others but shown in no editor; TutarHesapla and
        /// ToplamTutardanBirimFiyatHesapla set it to Miktar × BirimFiyati.
        /// </summary>
        public decimal AraTutar
        {
            get { return aratutarDecimal; }
            set
            {
                aratutarDecimal = value;
                aratutarDecimal = Math.Round(aratutarDecimal, 2);

            }
        }

        /// <summary>
        /// Line KDV amount; the setter rounds it to 2 places and shows it in StokKdvTutari.
        /// </summary>
        public decimal KdvTutar
        {
            get { return kdvtutarDecimal; }
            set
            {
                kdvtutarDecimal = value;
                kdvtutarDecimal = Math.Round(kdvtutarDecimal, 2);
                StokKdvTutari.EditValue = kdvtutarDecimal;
            }
        }

        /// <summary>
        /// Line discount amount in currency (not a rate); the setter rounds it and shows it in
        /// StokIskontoTutar.
        /// </summary>
        public decimal IskontoTutar
        {
            get { return iskontotutarDecimal; }
            set
            {
                iskontotutarDecimal = value;
                iskontotutarDecimal = Math.Round(iskontotutarDecimal, 2);
                StokIskontoTutar.EditValue = iskontotutarDecimal;
            }
        }

        /// <summary>
        /// Not rounded and not tied to an editor. It is written by the SeciliStok setter (1), by
        /// StokMiktar_LostFocus and by grid_MouseDoubleClick.
        /// </summary>
        public decimal Miktar { get; set; }

        /// <summary>
        /// KDV rate in percent, for example 18 for 18%; the setter rounds it to 2 places and shows
        /// it in StokKdvOrani.
        /// </summary>
        public decimal KdvOrani
        {
            get { return kdvorani; }
            set
            {
                kdvorani = value;
                kdvorani = Math.Round(kdvorani, 2);
                StokKdvOrani.EditValue = kdvorani;
            }
        }

        decimal stoktutarDecimal;
        decimal aratutarDecimal;
        decimal kdvtutarDecimal;
        /// <summary>
        /// KDV-inclusive price copied from the selected stock card. SeciliStok's setter divides it
        /// by 1 + KdvOrani / 100 to get BirimFiyati.
        /// </summary>
        decimal Fiyat;
        decimal iskontotutarDecimal;
        decimal kdvorani;
        decimal iskontoorani1;
        decimal iskontoorani2;
        decimal iskontoorani3;
        decimal birimfiyati;
        /// <summary>
        /// Typed line total including KDV. StokTutar_LostFocus writes this field directly, without
        /// the Toplamtutar property, and ToplamTutardanBirimFiyatHesapla reads it.
        /// </summary>
        decimal toplamtutar;
        /// <summary>
        /// The three discount rates are percentages applied one after another; each setter rounds
        /// to 2 places and updates its own editor.
        /// </summary>
        public decimal IskontoOrani1
        {
            get { return iskontoorani1; }
            set
            {
                iskontoorani1 = value;
                iskontoorani1 = Math.Round(iskontoorani1, 2);
                StokIskontoOrani1.EditValue = iskontoorani1;
            }
        }
        public decimal IskontoOrani2
        {
            get { return iskontoorani2; }
            set
            {
                iskontoorani2 = value;
                iskontoorani2 = Math.Round(iskontoorani2, 2);
                StokIskontoOrani2.EditValue = iskontoorani2;
            }
        }
        public decimal IskontoOrani3
        {
            get { return iskontoorani3; }
            set
            {
                iskontoorani3 = value;
                iskontoorani3 = Math.Round(iskontoorani3, 2);
                StokIskontoOrani3.EditValue = iskontoorani3;
            }
        }
        /// <summary>
        /// Unit price before KDV and discounts; the setter rounds it to 2 places and shows it in
        /// StokBirimFiyati.
        /// </summary>
        public decimal BirimFiyati
        {
            get { return birimfiyati; }
            set
            {
                birimfiyati = value;
                birimfiyati = Math.Round(birimfiyati, 2);
                StokBirimFiyati.EditValue = birimfiyati;
            }
        }

        /// <summary>
        /// Shares the StokTutar editor with Tutar but has its own backing field; the getter rounds
        /// the stored value before returning it.
        /// </summary>
        public decimal Toplamtutar
        {
            get
            {
                toplamtutar = Math.Round(toplamtutar, 2);
                return toplamtutar;
            }
            set
            {
                toplamtutar = value;
                toplamtutar = Math.Round(toplamtutar, 2);
                StokTutar.EditValue = toplamtutar;
            }
        }

        /// <summary>
        /// These receive the rounded xx_ values from the calculations and are copied into the row's
        /// xx_ members when a line is committed.
        /// </summary>
        public decimal xx_IskontoTutar { get; set; }
        public decimal xx_KdvTutar { get; set; }
        public decimal xx_Tutar { get; set; }

        /// <summary>
        /// TutarHesapla sets this to IskontoTutar / Miktar, rounded to 2 places.
        /// </summary>
        public decimal IskontoluBirimFiyati { get; set; }
        /// <summary>
        /// Computes the line forward from Miktar, BirimFiyati, three cascading discount rates and
        /// KdvOrani. Example: Miktar 2, BirimFiyati 10, rates 10 and 5, KDV 18 give AraTutar 20, a
        /// remainder of 18 then 17.10, IskontoTutar 2.90, per-unit 1.45, KDV (10 − 1.45) × 0.18 × 2
        /// = 3.078 → 3.08, and Tutar 17.10 × 1.18 = 20.178 → 20.18.
        /// </summary>
        public void TutarHesapla()
        {
            // Runs only while a stock is selected for adding or a grid row is open for editing;
            // otherwise the properties hold no line to compute.
            if (SeciliStok == null && SeciliItemGuid == null)
                return;

            AraTutar = Math.Round(Miktar * BirimFiyati, 2, MidpointRounding.AwayFromZero);
            // Each rate applies to what remains after the previous one, so 10% and then 5% take
            // off 14.5%, not 15%.
            decimal gecicditeniskonto1 = AraTutar - AraTutar * IskontoOrani1 / 100;
            decimal gecicditeniskonto2 = gecicditeniskonto1 - gecicditeniskonto1 * IskontoOrani2 / 100;
            decimal gecicditeniskonto3 = gecicditeniskonto2 - gecicditeniskonto2 * IskontoOrani3 / 100;

            // The discount is what the three steps removed in total; it is rounded away from zero,
            // so an amount of exactly 0.005 becomes 0.01.
            IskontoTutar = Math.Round(AraTutar - gecicditeniskonto3, 2, MidpointRounding.AwayFromZero);
            // A Miktar of zero leaves the per-unit values below at zero.
            IskontoluBirimFiyati = Miktar == 0 ? 0m : Math.Round(IskontoTutar / Miktar, 2, MidpointRounding.AwayFromZero);
            xx_IskontoTutar = IskontoTutar;
            // The discount is spread per unit and subtracted from the unit price, so this equals
            // (AraTutar − IskontoTutar) × KdvOrani / 100.
            xx_KdvTutar = Miktar == 0 ? 0m : (BirimFiyati - IskontoTutar / Miktar) * KdvOrani / 100 * Miktar;
            // After this banker's rounding the value already has 2 decimals, so the away-from-zero
            // rounding below leaves it as it is and KdvTutar equals xx_KdvTutar.
            xx_KdvTutar = Math.Round(xx_KdvTutar, 2);
            KdvTutar = Math.Round(xx_KdvTutar, 2, MidpointRounding.AwayFromZero);
            // The discounted net plus its KDV, rounded the same two ways as the KDV amount above.
            xx_Tutar = (AraTutar - IskontoTutar) + (AraTutar - IskontoTutar) * KdvOrani / 100;
            xx_Tutar = Math.Round(xx_Tutar, 2);
            Tutar = Math.Round(xx_Tutar, 2, MidpointRounding.AwayFromZero);
        }


        /// <summary>
        /// Works backwards from a typed KDV-inclusive total in toplamtutar to the unit price, then
        /// recomputes discounts and KDV. Example: a total of 23.60 with KDV 18 and Miktar 2 gives
        /// 23.60 / 1.18 = 20.00, then / 2 = 10.00 as BirimFiyati.
        /// </summary>
        public void ToplamTutardanBirimFiyatHesapla()
        {
            if (SeciliStok == null && SeciliItemGuid == null)
                return;

            // With a rate of 0 the total is only divided by Miktar. Until it is overwritten below,
            // AraTutar temporarily holds the derived unit price.
            if (KdvOrani != 0)
                AraTutar = Math.Round(((toplamtutar / (1 + KdvOrani / 100)) / Miktar), 2, MidpointRounding.AwayFromZero);
            else
                AraTutar = Math.Round(toplamtutar / Miktar, 2, MidpointRounding.AwayFromZero);


            StokBirimFiyati.EditValue = AraTutar;
            // The BirimFiyati setter rounds the value and writes StokBirimFiyati again, so the
            // editor shows the property's value.
            BirimFiyati = AraTutar;

            AraTutar = Math.Round(Miktar * BirimFiyati, 2, MidpointRounding.AwayFromZero);
            // Same cascading discount as in TutarHesapla, applied to Miktar × the derived unit
            // price.
            decimal gecicditeniskonto1 = AraTutar - AraTutar * IskontoOrani1 / 100;
            decimal gecicditeniskonto2 = gecicditeniskonto1 - gecicditeniskonto1 * IskontoOrani2 / 100;
            decimal gecicditeniskonto3 = gecicditeniskonto2 - gecicditeniskonto2 * IskontoOrani3 / 100;

            IskontoTutar = Math.Round(AraTutar - gecicditeniskonto3, 2, MidpointRounding.AwayFromZero);
            IskontoluBirimFiyati = Math.Round(IskontoTutar / Miktar, 2, MidpointRounding.AwayFromZero);
            xx_IskontoTutar = IskontoTutar;
            // Left unrounded here, while KdvTutar gets the rounded value below.
            xx_KdvTutar = (BirimFiyati - IskontoTutar / Miktar) * KdvOrani / 100 * Miktar;
            KdvTutar = Math.Round(xx_KdvTutar, 2, MidpointRounding.AwayFromZero);
            // Tutar keeps the typed total instead of being recomputed from the discounted net and
            // KDV.
            Tutar = Math.Round(toplamtutar, 2, MidpointRounding.AwayFromZero);
        }


        /// <summary>
        /// Each *_obj field holds the editor's EditValue captured in its GotFocus handler; the
        /// matching LostFocus compares references to decide whether to recompute.
        /// </summary>
        object iskontoorani1_obj;
        object iskontoorani2_obj;
        object iskontoorani3_obj;
        object faturaiskontosu_obj;
        private Vw_Stoklar seciliStok;

        object toplamtutar_obj;
        /// <summary>
        /// Set by any edit to CariKod and cleared after a search or after a customer is assigned;
        /// caribul runs on Return or LostFocus only while it is true.
        /// </summary>
        bool txtcarikodchanced;
        object kdvorani_obj;
        object kdvtutari_obj;
        object miktar_obj;
        object birimfiyati_obj;

        /// <summary>
        /// Guid of the grid row currently open for editing. While it is set and SeciliStok is null,
        /// btn_stok_ekle_my_Click updates that row instead of adding one.
        /// </summary>
        Guid? SeciliItemGuid;
        /// <summary>
        /// Assigning a stock fills the editors, sets Miktar to 1, derives a KDV-exclusive unit
        /// price, zeroes the discounts, computes the line and switches the button to adding.
        /// Assigning null blanks the editors and disables the button.
        /// </summary>
        public Vw_Stoklar SeciliStok
        {
            get { return seciliStok; }
            set
            {
                seciliStok = value;

                if (SeciliStok != null)
                {

                    StokBarkod.EditValue = SeciliStok.Barcode1;
                    StokAdi.EditValue = SeciliStok.Name;
                    StokKodu.EditValue = SeciliStok.Code;
                    StokBirim.EditValue = SeciliStok.BirimAdi;
                    StokMiktar.EditValue = decimal.One;
                    Miktar = decimal.One;

                    // MalAlimFaturasi uses Price1; SatisFaturasi and SatisIrsaliyesi use Price2.
                    // For any other type Fiyat keeps whatever value it last had.
                    if (_belgeTurleri == FaturaBelgeTurleri.MalAlimFaturasi)
                    {
                        Fiyat = SeciliStok.Price1;
                    }
                    else if (_belgeTurleri == FaturaBelgeTurleri.SatisFaturasi || _belgeTurleri == FaturaBelgeTurleri.SatisIrsaliyesi)
                    {
                        Fiyat = SeciliStok.Price2;

                    }







                    KdvOrani = Math.Round(Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(SeciliStok.Vat.GetValueOrDefault()), 2, MidpointRounding.AwayFromZero);
                    // The card price is treated as KDV-inclusive: 11.80 with KDV 18 becomes 11.80
                    // / 1.18 = 10.00.
                    BirimFiyati = Math.Round(Fiyat / ((KdvOrani / 100) + 1), 2, MidpointRounding.AwayFromZero);
                    IskontoOrani1 = 0.00M;
                    IskontoOrani2 = 0.00M;
                    IskontoOrani3 = 0.00M;
                    IskontoluBirimFiyati = 0.00M;
                    // The guard in TutarHesapla passes because seciliStok is already set.
                    TutarHesapla();
                    // Clearing the Guid drops any row edit in progress, so the button adds a new
                    // row.
                    SeciliItemGuid = null;
                    btn_stok_ekle.Content = "EKLE";
                    btn_stok_ekle.IsEnabled = true;

                }
                else
                {
                    StokBarkod.EditValue = null;
                    StokAdi.EditValue = null;
                    StokKodu.EditValue = null;
                    StokBirim.EditValue = null;
                    StokMiktar.EditValue = null;
                    StokBirimFiyati.EditValue = null;
                    StokKdvOrani.EditValue = null;
                    StokKdvTutari.EditValue = null;
                    StokIskontoOrani1.EditValue = null;
                    StokIskontoOrani2.EditValue = null;
                    StokIskontoOrani3.EditValue = null;

                    IskontoluBirimFiyati = 0.00M;
                    StokIskontoTutar.EditValue = null;

                    StokTutar.EditValue = null;
                    btn_stok_ekle.IsEnabled = false;

                }








            }
        }




        private Vw_Cariler seciliCari;
        /// <summary>
        /// Assigning a customer shows its name and code; null blanks both editors.
        /// </summary>
        public Vw_Cariler SeciliCari
        {
            get { return seciliCari; }
            set
            {
                seciliCari = value;


                if (SeciliCari != null)
                {

                    CariAdi.EditValue = SeciliCari.Definition_;
                    CariKod.EditValue = SeciliCari.Code;
                    // Writing CariKod.EditValue can raise CariKod_EditValueChanged, which sets the
                    // flag. Resetting it afterwards stops leaving the field from starting a search
                    // for the code that was just filled in.
                    txtcarikodchanced = false;
                }
                else
                {
                    CariAdi.EditValue = null;
                    CariKod.EditValue = null;
                }


            }
        }

        /// <summary>
        /// Both customer editors open the same picker through CariSecPopup.
        /// </summary>
        private void CariKod_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            CariSecPopup();
        }

        private void CariAdi_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            CariSecPopup();
        }




        /// <summary>
        /// The barcode, code and name editors all open the same stock picker.
        /// </summary>
        private void StokBarkod_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            StokSecPopup();
        }

        private void StokKodu_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            StokSecPopup();
        }

        private void StokAdi_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            StokSecPopup();
        }

        /// <summary>
        /// Runs the reverse calculation when StokTutar has a different EditValue and passes
        /// NullorEmtyCheck; the text goes through ParaBasamak before conversion.
        /// </summary>
        private void StokTutar_LostFocus(object sender, RoutedEventArgs e)
        {
            if (toplamtutar_obj != StokTutar.EditValue && StokTutar.EditValue.NullorEmtyCheck())
            {
                // Writes the backing field directly, because ToplamTutardanBirimFiyatHesapla reads
                // toplamtutar, not the property.
                toplamtutar = Math.Round(Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(StokTutar.Text.ParaBasamak()), 2, MidpointRounding.AwayFromZero);
                ToplamTutardanBirimFiyatHesapla();
            }
        }

        /// <summary>
        /// Snapshot compared by reference in StokTutar_LostFocus.
        /// </summary>
        private void StokTutar_GotFocus(object sender, RoutedEventArgs e)
        {
            toplamtutar_obj = StokTutar.EditValue;
        }

        /// <summary>
        /// A changed unit price replaces BirimFiyati and recomputes the line forward through
        /// TutarHesapla.
        /// </summary>
        private void StokBirimFiyati_LostFocus(object sender, RoutedEventArgs e)
        {
            if (birimfiyati_obj != StokBirimFiyati.EditValue && StokBirimFiyati.EditValue.NullorEmtyCheck())
            {
                BirimFiyati = Math.Round(Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(StokBirimFiyati.Text.ParaBasamak()), 2, MidpointRounding.AwayFromZero);

                TutarHesapla();
            }
        }

        private void StokBirimFiyati_GotFocus(object sender, RoutedEventArgs e)
        {
            birimfiyati_obj = StokBirimFiyati.EditValue;
        }

        /// <summary>
        /// Commits the editor strip. With a selected stock it appends a new row whose
        /// Hareket_LogicalRef is null, so the save inserts it. With no stock but an open row Guid
        /// it writes the computed values back into that row. With neither, it does nothing.
        /// </summary>
        private void btn_stok_ekle_my_Click(object sender, EventArgs e)
        {
            if (SeciliStok != null)
            {
                FaturaStokListesi liste = new FaturaStokListesi();
                // Every amount comes from the page's properties as the last TutarHesapla or
                // ToplamTutardanBirimFiyatHesapla left them.
                liste.AraTutar = AraTutar;
                liste.BirimAdi = SeciliStok.BirimAdi;
                liste.BirimFiyat = BirimFiyati;
                liste.IskontoOrani1 = IskontoOrani1;
                liste.IskontoOrani2 = IskontoOrani2;
                liste.IskontoOrani3 = IskontoOrani3;
                liste.IskontoluBirimFiyati = IskontoluBirimFiyati;
                liste.xx_IskontoTutari = xx_IskontoTutar;
                liste.IskontoTutari = IskontoTutar;
                liste.KdvOrani = KdvOrani;
                liste.xx_KdvTutari = xx_KdvTutar;
                liste.KdvTutari = KdvTutar;
                liste.Stok_LogicalRef = SeciliStok.LogicalRef;
                liste.Hareket_LogicalRef = null;
                liste.Miktar = Miktar;
                liste.xx_Tutar = xx_Tutar;
                liste.Tutar = Tutar;
                liste.UrunAdi = SeciliStok.Name;
                liste.UrunKodu = SeciliStok.Code;
                liste.Guid = Guid.NewGuid();
                faturastoklistesi.Add(liste);

                GridHesapla();
                // Clearing the stock blanks the editors and disables the button until the next
                // selection.
                SeciliStok = null;
                // Clearing the Guid here also keeps the update branch below from running on the
                // same click.
                SeciliItemGuid = null;
                StokBarkod.Focus();
            }



            if (SeciliStok == null && SeciliItemGuid != null)
            {
                // Only amounts and rates are copied back; Stok_LogicalRef, names, BirimAdi and
                // Hareket_LogicalRef stay, so a saved row keeps its movement key and is updated on
                // save.
                FaturaStokListesi duzeltmeliste = faturastoklistesi.Find(a => a.Guid == SeciliItemGuid);
                duzeltmeliste.AraTutar = AraTutar;
                duzeltmeliste.BirimFiyat = BirimFiyati;
                duzeltmeliste.IskontoOrani1 = IskontoOrani1;
                duzeltmeliste.IskontoOrani2 = IskontoOrani2;
                duzeltmeliste.IskontoOrani3 = IskontoOrani3;
                duzeltmeliste.IskontoluBirimFiyati = IskontoluBirimFiyati;
                duzeltmeliste.xx_IskontoTutari = xx_IskontoTutar;
                duzeltmeliste.IskontoTutari = IskontoTutar;
                duzeltmeliste.KdvOrani = KdvOrani;
                duzeltmeliste.xx_KdvTutari = xx_KdvTutar;
                duzeltmeliste.KdvTutari = KdvTutar;
                duzeltmeliste.Miktar = Miktar;
                duzeltmeliste.xx_Tutar = xx_Tutar;
                duzeltmeliste.Tutar = Tutar;
                GridHesapla();
                SeciliStok = null;
                StokBarkod.Focus();
                SeciliItemGuid = null;
                btn_stok_ekle.Content = "EKLE";
            }



        }

        /// <summary>
        /// Rebinds the list and fills the footer. Example: AraTutar 100, line discounts 10, KDV
        /// 16.20 and FaturaIskontosu 9 give a rate of 100 × 9 / 90 = 10%, KDV 16.20 − 1.62 = 14.58,
        /// a discounted total of 100 − 10 − 9 = 81 and a grand total of 95.58.
        /// </summary>
        private void GridHesapla()
        {

            // List<T> raises no change notifications, so the grid is told to refresh after the
            // list has changed.
            grid.ItemsSource = faturastoklistesi;

            grid.RefreshData();
            decimal xx_IskontoTutar = faturastoklistesi.Sum(a => a.xx_IskontoTutari) + FaturaIskontosu;
            decimal xx_toplam = faturastoklistesi.Sum(a => a.AraTutar);
            decimal xx_araToplam = xx_toplam - faturastoklistesi.Sum(a => a.xx_IskontoTutari);

            decimal xx_OranHesaplaIskonto;
            xx_OranHesaplaIskonto = 0;
            // With an empty list or a net of 0 or less the rate stays 0, which also avoids
            // dividing by zero.
            if (xx_araToplam > 0)
                xx_OranHesaplaIskonto = 100 * FaturaIskontosu / xx_araToplam;

            decimal xx_kdvTutari = faturastoklistesi.Sum(a => a.xx_KdvTutari);
            // The invoice-level discount reduces the summed line KDV by the same percentage that
            // it takes from the discounted net.
            decimal xx_kdvTutari_Iskontolu = xx_kdvTutari - (xx_kdvTutari * xx_OranHesaplaIskonto) / 100;

            txt_AraToplam.EditValue = faturastoklistesi.Sum(a => a.AraTutar);
            txt_SatirIskontosu.EditValue = faturastoklistesi.Sum(a => a.xx_IskontoTutari);
            // The footer editors just set are read back and converted, so the displayed sums feed
            // the later totals.
            txt_IskontoluToplam.EditValue = Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(txt_AraToplam.EditValue) - Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(txt_SatirIskontosu.EditValue) - FaturaIskontosu;
            txt_KdvToplam.EditValue = xx_kdvTutari_Iskontolu;
            txt_GenelToplam.EditValue = Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(txt_KdvToplam.EditValue) + Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(txt_IskontoluToplam.EditValue);
        }

        private void StokKdvTutari_LostFocus(object sender, RoutedEventArgs e)
        {
            // Derives a KDV rate from a typed VAT amount on the discounted net, Miktar × BirimFiyati
            // − IskontoTutar, rounded to 2 decimals; a net of zero leaves the rate as it was.
            int carpan = 100;


            // Example: Miktar 2, BirimFiyati 10, IskontoTutar 0 and a typed 3.60 give y = 16.40, x
            // = 2000, y2 = 1640, sonuc = 360 and a rate of 360 / 20 = 18.
            if (kdvtutari_obj != StokKdvTutari.EditValue && StokKdvTutari.EditValue.NullorEmtyCheck())
            {
                decimal? birimfiyati_miktar = (Miktar * BirimFiyati);
                decimal? y = birimfiyati_miktar - Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(StokKdvTutari.Text.ParaBasamak());
                decimal? x = birimfiyati_miktar * carpan;
                decimal? y2 = y * carpan;
                // x − y2 works out to carpan × the typed KDV amount, so dividing by the net gives
                // the rate in percent.
                decimal? sonuc = x - y2; 
                decimal? net = birimfiyati_miktar - IskontoTutar;
                decimal? kdvoran = net == 0 ? null : sonuc / net;
                if (kdvoran != null)
                {
                    KdvOrani = Math.Round(kdvoran.Value, 2, MidpointRounding.AwayFromZero);
                    TutarHesapla();
                }
            }
        }

        /// <summary>
        /// Looks up a stock by barcode on a worker task: first through the barcode table's
        /// ItemsRef, then on the stock view by Barcode1, Barcode2 or that ref. A product with
        /// variants opens a picker; a variant found directly gets its parent's name in front.
        /// </summary>
        private async void stokbul()
        {
            string barkod = StokBarkod.Text;
            Vw_Stoklar stok = null;
            Genel.LoadingPanelOpen();

            await Task.Factory.StartNew(() =>
            {
                // When no barcode row matches, urun_id is null and the view lookup depends on the
                // two barcode columns.
                int? urun_id = new BllBarcode().FirstorDefault(a => a.Barcode == barkod)?.ItemsRef;
                stok = new Bll_Vw_Stoklar().FirstorDefault(a => a.Barcode1 == barkod || a.Barcode2 == barkod || a.LogicalRef == urun_id);
            });



            if (stok != null)
            {
                Genel.LoadingPanelClose();

                int urunID = stok.LogicalRef;
                // After the await this query and the variant dialog run on the UI thread; the
                // panel is already closed so the modal dialog is not covered.
                List<MX_001_ITEMS> varyantListesi = new BllStokKartlari().GetAll_AsNoTracking(a => a.ParentId == urunID, z => z.OrderBy(b => b.Name), a => a.MX_001_Birim, a => a.MX_001_Mark, a => a.MX_001_VatGroup).ToList();
                if (varyantListesi.Count > 0)
                {
                    VelteRel.Wpf.Popup.VaryantSecModal modalVaryant = new VelteRel.Wpf.Popup.VaryantSecModal(varyantListesi, stok.Name);
                    modalVaryant.ShowDialog();
                    if (modalVaryant.SecilenVaryant != null)
                    {
                        stok = new Bll_Vw_Stoklar().FirstorDefault(a => a.LogicalRef == modalVaryant.SecilenVaryant.LogicalRef);
                    }
                    else
                    {
                        MessageBox.Show("Lütfen listeden seçim yapınız.");
                        // Cancelling the variant choice returns with SeciliStok unchanged.
                        return;
                    }
                }
                else
                {
                    if (stok.ParentId != null)
                    {
                        var parentUrun = new BllStokKartlari().GetAll(a => a.LogicalRef == stok.ParentId).FirstOrDefault();
                        // Prefixes the parent's name to the Name shown for this stock before it is
                        // assigned below.
                        if (parentUrun != null)
                            stok.Name = parentUrun.Name + " - " + stok.Name;
                    }
                }

                // Assigning the stock fills the editors and computes the line with Miktar 1; focus
                // then moves to quantity.
                SeciliStok = stok;
                StokMiktar.Focus();

            }
            else
            {
                SeciliStok = null;
                Genel.LoadingPanelClose();
                JalmevexMessageBox.Alert(barkod + " Barkodlu Ürün Bulunamadı");
                StokBarkod.Focus();
            }
        }

        /// <summary>
        /// Searches customers by exact Code on a worker task. Exactly one match is selected; no
        /// match or several matches both clear the customer and show the not-found alert.
        /// </summary>
        private async void caribul()
        {
            string caricode = CariKod.Text;
            List<Vw_Cariler> cari = null;
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                cari = new Bll_Vw_Cariler().GetAll_AsNoTracking(a => a.Code == caricode).ToList();
            });

            if (cari.Count() == 1)
            {
                Genel.LoadingPanelClose();
                SeciliCari = cari.First();
                CariAdi.Focus();
            }
            else
            {

                SeciliCari = null;
                Genel.LoadingPanelClose();
                JalmevexMessageBox.Alert(caricode + " Cari Kod Bulunamadı");
                CariKod.Focus();
            }
        }

        private void CariKod_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The flag is cleared right after starting the search, so the LostFocus that usually
            // follows does not search again.
            if (e.Key == System.Windows.Input.Key.Return && CariKod.Text.NullorEmtyCheck() && txtcarikodchanced)
            {
                caribul();
                txtcarikodchanced = false;
            }
        }

        private void CariKod_LostFocus(object sender, RoutedEventArgs e)
        {
            if (CariKod.Text.NullorEmtyCheck() && txtcarikodchanced)
            {
                caribul();
                txtcarikodchanced = false;
            }
        }

        /// <summary>
        /// Any change to the code, typed or written in code, marks it for a search.
        /// </summary>
        private void CariKod_EditValueChanged(object sender, Editors.EditValueChangedEventArgs e)
        {
            txtcarikodchanced = true;
        }

        private void StokBarkod_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // There is no changed flag here, so every Return with text starts a new lookup.
            if (e.Key == System.Windows.Input.Key.Return && StokBarkod.Text.NullorEmtyCheck())
                stokbul();
        }

        private void StokKdvOrani_GotFocus(object sender, RoutedEventArgs e)
        {
            kdvorani_obj = StokKdvOrani.EditValue;
        }

        private void StokKdvOrani_EditValueChanged(object sender, Editors.EditValueChangedEventArgs e)
        {

        }

        private void StokKdvTutari_GotFocus(object sender, RoutedEventArgs e)
        {
            kdvtutari_obj = StokKdvTutari.EditValue;
        }

        private void StokKdvOrani_LostFocus(object sender, RoutedEventArgs e)
        {
            // The rate is taken from the text through ParaBasamak; the KdvOrani setter rounds it
            // to 2 places before TutarHesapla.
            if (kdvorani_obj != StokKdvOrani.EditValue && StokKdvOrani.EditValue.NullorEmtyCheck())
            {
                KdvOrani = Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(StokKdvOrani.Text.ParaBasamak());

                TutarHesapla();
            }

        }

        private void StokMiktar_GotFocus(object sender, RoutedEventArgs e)
        {
            miktar_obj = StokMiktar.EditValue;
        }

        private void StokMiktar_LostFocus(object sender, RoutedEventArgs e)
        {
            if (miktar_obj != StokMiktar.EditValue && StokMiktar.EditValue.NullorEmtyCheck())
            {
                // Quantity is converted from EditValue rather than from the text, unlike the price
                // and KDV fields.
                Miktar = Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(StokMiktar.EditValue);

                TutarHesapla();
            }

        }

        private void StokIskontoOrani_GotFocus(object sender, RoutedEventArgs e)
        {
            iskontoorani1_obj = StokIskontoOrani1.EditValue;
        }

        private void StokIskontoOrani_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only the first discount rate is handled here; rates 2 and 3 have their own handlers
            // further down.
            if (iskontoorani1_obj != StokIskontoOrani1.EditValue && StokIskontoOrani1.EditValue.NullorEmtyCheck())
            {
                IskontoOrani1 = Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(StokIskontoOrani1.EditValue);

                TutarHesapla();
            }
        }



        /// <summary>
        /// Saves an edited invoice. The invoice row is reloaded by FaturaId, the old BelgeNo is
        /// kept because CariHareketDuzenle finds account movements by it, the header is rewritten
        /// first so NetToplam is current, and then the stock movements are synced.
        /// </summary>
        private async void FaturaDuzeltme()
        {
            MX_001_INVOICE fatura = new MX_001_INVOICE();

            // WPF controls belong to the UI thread, so their values are read before the worker
            // task starts.
            string Aciklama = Text.Text;
            string belgeno = BelgeNo.Text;
            DateTime faturatarihi = FaturaTarihi.DateTime;
            DateTime vadetarihi = VadeTarihi.DateTime;
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                fatura = new BllFaturalar().GetAll_AsNoTracking(a => a.LogicalRef == _fatura.FaturaId).FirstOrDefault();
                string eskibelgeno = fatura.BelgeNo;
                fatura = FaturaDuzenle(fatura, belgeno, faturatarihi, vadetarihi, SeciliCari, faturastoklistesi, null, Aciklama);
                CariHareketDuzenle(eskibelgeno, faturatarihi, fatura, SeciliCari, faturastoklistesi, Aciklama);

                // Satış Faturası
                if (_belgeTurleri == FaturaBelgeTurleri.SatisFaturasi || _belgeTurleri == FaturaBelgeTurleri.SatisIrsaliyesi)
                {
                    // Sales invoices and SatisIrsaliyesi write outgoing Satis movements and
                    // MalAlimFaturasi writes incoming Alis movements; any other type leaves the
                    // stock movements untouched.
                    StokHareketiDuzenle(fatura, Sign.Cikis, StokHareketIslemTuru.Satis, faturatarihi, SeciliCari, faturastoklistesi);
                }
                // Alış Faturası
                else if (_belgeTurleri == FaturaBelgeTurleri.MalAlimFaturasi)
                {
                    StokHareketiDuzenle(fatura, Sign.Giris, StokHareketIslemTuru.Alis, faturatarihi, SeciliCari, faturastoklistesi);
                }
            });
            Genel.LoadingPanelClose();

            JalmevexMessageBox.Information("İşlem Tamamlandı");
            // After saving, the customer, the line editors, the rows and the number are cleared,
            // so the page is ready for a new invoice.
            SeciliCari = null;
            SeciliStok = null;
            faturastoklistesi.Clear();
            GridHesapla();
            StokBarkod.Focus();
            BelgeNo.EditValue = null;
            if (_ispopup)
            {
                // In a popup the window closes with DialogResult false, the same result used when
                // closing without saving.
                popup.DialogResult = false;
                popup.Close();
            }
        }



        /// <summary>
        /// Runs on the worker task. It totals the invoice like GridHesapla and adds the customer's
        /// balance; above RiskLimiti, parameter 1 blocks the sale, 2 only warns and any other value
        /// allows it. Example: limit 1000, balance 950 and an invoice of 95.58 give 1045.58 and,
        /// with 1, false.
        /// </summary>
        public bool risk_asimi_kontrol()
        {
            decimal xx_IskontoTutar = faturastoklistesi.Sum(a => a.xx_IskontoTutari) + FaturaIskontosu;
            decimal xx_toplam = faturastoklistesi.Sum(a => a.AraTutar);

            decimal xx_araToplam = 0;
            // txt_SatirIskontosu belongs to the UI thread, so it is read through its Dispatcher.
            txt_SatirIskontosu.Dispatcher.Invoke(() =>
            {
                xx_araToplam = xx_toplam - Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(txt_SatirIskontosu.EditValue);
            });


            decimal xx_OranHesaplaIskonto;
            xx_OranHesaplaIskonto = 0;
            if (xx_araToplam > 0)
                xx_OranHesaplaIskonto = 100 * FaturaIskontosu / xx_araToplam;

            decimal xx_kdvTutari = faturastoklistesi.Sum(a => a.xx_KdvTutari);
            decimal xx_kdvTutari_Iskontolu = xx_kdvTutari - (xx_kdvTutari * xx_OranHesaplaIskonto) / 100;
            // Rows' AraTutar minus line and invoice discounts plus the discounted KDV, the same
            // figure GridHesapla shows as grand total.
            decimal iskontolu_toplam = Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(xx_toplam - xx_IskontoTutar + xx_kdvTutari_Iskontolu);

            // A missing limit counts as 0. A null Bakiyesi makes cariBakiye null, the lifted
            // comparison below is false and the check passes.
            decimal risklimiti = SeciliCari.RiskLimiti.GetValueOrDefault();
            decimal? cariBakiye = iskontolu_toplam + SeciliCari.Bakiyesi;

            if (cariBakiye > risklimiti)
            {
                int? riskkontrolDurumu = Genel.Parametreler.RiskAsimiKontrol;
                if (riskkontrolDurumu == 1)
                {
                    MessageBox.Show(RiskAsimiKontrolMesaj.SatisaIzinVerme.StringValue());
                    return false;
                }
                else if (riskkontrolDurumu == 2)
                {

                    MessageBox.Show(RiskAsimiKontrolMesaj.SatisOncesiUyariver.StringValue());

                }


            }
            return true;

        }


        /// <summary>
        /// Saves a new invoice on a worker task. For SatisFaturasi the Iade box chooses between a
        /// return invoice and a risk-checked sale; MalAlimFaturasi chooses between AlimIadeFaturasi
        /// and a purchase. A created invoice then gets stock movements and an account movement
        /// whose signs are opposite to each other.
        /// </summary>
        private async void FaturaEkleme()
        {
            MX_001_INVOICE fatura = null;
            string Aciklama = Text.Text;
            string belgeno = BelgeNo.Text;
            DateTime faturatarihi = FaturaTarihi.DateTime;
            DateTime vadetarihi = VadeTarihi.DateTime;
            Genel.LoadingPanelOpen();

            // Read on the UI thread before the task, like the other editor values.
            bool iade = chbIade.IsChecked.Value;

            await Task.Factory.StartNew(() =>
            {


                // Satış Faturası
                if (_belgeTurleri == FaturaBelgeTurleri.SatisFaturasi)
                {
                    // Sales returns skip risk_asimi_kontrol.
                    if (iade)
                        fatura = FaturaOlustur(FaturaBelgeTurleri.SatisIadeFaturasi, belgeno, faturatarihi, vadetarihi, SeciliCari, faturastoklistesi, null, Aciklama);
                    else
                    {
                        bool cari_risk_kontrol_ok = risk_asimi_kontrol();
                        if (cari_risk_kontrol_ok)
                        {
                            fatura = FaturaOlustur(FaturaBelgeTurleri.SatisFaturasi, belgeno, faturatarihi, vadetarihi, SeciliCari, faturastoklistesi, null, Aciklama);
                        }
                        else
                        {
                            // A blocked risk check leaves fatura null, so after its own message
                            // the generic save error is shown too.
                            fatura = null;
                        }
                    }


                    if (fatura != null)
                    {
                        // A sale moves stock out (Cikis) and records the account movement as
                        // Giris; a return swaps both signs.
                        StokHareketleriOlustur(iade ? Sign.Giris : Sign.Cikis, faturatarihi, iade ? StokHareketIslemTuru.Iade : StokHareketIslemTuru.Satis, fatura, SeciliCari, faturastoklistesi, null);
                        var carihareket = CariHareketOlustur(CariHareketIslemTuru.ToptanSatis, faturatarihi, iade ? Sign.Cikis : Sign.Giris, fatura, SeciliCari, faturastoklistesi, Aciklama);
                    }
                }
                // Alış Faturası
                else if (_belgeTurleri == FaturaBelgeTurleri.MalAlimFaturasi)
                {
                    if (iade)
                        fatura = FaturaOlustur(FaturaBelgeTurleri.AlimIadeFaturasi, belgeno, faturatarihi, vadetarihi, SeciliCari, faturastoklistesi, null, Aciklama);
                    else
                        fatura = FaturaOlustur(FaturaBelgeTurleri.MalAlimFaturasi, belgeno, faturatarihi, vadetarihi, SeciliCari, faturastoklistesi, null, Aciklama);
                    if (fatura != null)
                    {
                        // A purchase brings stock in (Giris) with a Cikis account movement, and a
                        // purchase return swaps both.
                        StokHareketleriOlustur(iade ? Sign.Cikis : Sign.Giris, faturatarihi, iade ? StokHareketIslemTuru.Iade : StokHareketIslemTuru.Alis, fatura, SeciliCari, faturastoklistesi, null);
                        var carihareket = CariHareketOlustur(CariHareketIslemTuru.MalAlis, faturatarihi, iade ? Sign.Giris : Sign.Cikis, fatura, SeciliCari, faturastoklistesi, Aciklama, FaturaIskontosu);

                        // With this parameter on, each purchased stock card gets a new Price1
                        // taken from this invoice.
                        if (Genel.Parametreler.AlisFiyatiniSonSatinalmadanAl == true)
                        {
                            var urunids = faturastoklistesi.Select(a => a.Stok_LogicalRef).ToList();
                            var tmp_urunler = new BllStokKartlari().GetAll_AsNoTracking(a => urunids.Contains(a.LogicalRef));
                            foreach (var urun in tmp_urunler)
                            {
                                MX_001_ITEMS tmpurun = urun;
                                // The price is the first matching row's Tutar / Miktar, KDV and
                                // discounts included: 20.18 over 2 gives 10.09. When a stock
                                // appears on several rows only the first row counts.
                                tmpurun.Price1 = (faturastoklistesi.FirstOrDefault(a => a.Stok_LogicalRef == urun.LogicalRef)?.Tutar / faturastoklistesi.FirstOrDefault(a => a.Stok_LogicalRef == urun.LogicalRef)?.Miktar).GetValueOrDefault();
                                tmpurun.FiyatDegisimTarihi = DateTime.Now;
                                new BllStokKartlari().Guncelle(urun);
                            }
                        }



                    }


                }

                // Orders pulled in through SİPARİŞ GETİR are marked as invoiced and linked by
                // document number once the invoice is saved. The list is cleared afterwards so the
                // next save does not process them again; after a failed save it is kept.
                if (fatura != null && SeciliSiparisler.Count > 0)
                {
                    // The order ids selected through the picker are reloaded as MX_001_ORFICHE
                    // rows before they are updated.
                    List<int> ids = SeciliSiparisler.Select(a => a.SiparisId).ToList();
                    List<MX_001_ORFICHE> siparisler = new BllSiparisler().GetAll_AsNoTracking(a => ids.Contains(a.LogicalRef)).ToList();
                    foreach (MX_001_ORFICHE siparis in siparisler)
                    {
                        siparis.Status = true;
                        siparis.FaturalanmaTarihi = DateTime.Now;
                        siparis.FaturaBelgeNo = fatura?.BelgeNo;
                        new BllSiparisler().Guncelle(siparis);
                    }

                    SeciliSiparisler.Clear();
                }
            });

            Genel.LoadingPanelClose();
            // On success the page resets as after an edit; on failure every editor and row stays,
            // so the user can change the number and save again.
            if (fatura != null)
            {
                JalmevexMessageBox.Information("İşlem Tamamlandı");
                SeciliCari = null;
                SeciliStok = null;
                faturastoklistesi.Clear();
                GridHesapla();
                StokBarkod.Focus();
                BelgeNo.EditValue = null;
                if (_ispopup)
                {
                    popup.DialogResult = false;
                    popup.Close();
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Kayıt sırasında bir hata oluştu, Belge Numarası ve benzer değerli kontrol edip tekrar deneyiniz.");

            }



        }
        private void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            // All missing inputs are gathered into one alert instead of stopping at the first.
            StringBuilder uyari = new StringBuilder();

            if (BelgeNo.EditValue == null)
            {
                uyari.AppendLine("Lütfen Belge No Giriniz");
            }


            if (SeciliCari == null)
            {
                uyari.AppendLine("Lütfen Cari Kart Seçiniz");
            }


            if (faturastoklistesi.Count <= 0)
            {
                uyari.AppendLine("Lütfen Stok Bilgisi Ekleyiniz");
            }

            if (uyari.Length != 0)
            {
                JalmevexMessageBox.Alert(uyari.ToString());
            }
            else
            {

                // The page's mode comes from the constructor: with an existing invoice the save
                // updates it, otherwise it inserts a new one.
                if (_fatura != null)
                {
                    FaturaDuzeltme();
                }
                else
                {
                    FaturaEkleme();
                }


            }

        }

        /// <summary>
        /// Rewrites the loaded invoice header from the current rows and FaturaIskontosu and saves
        /// it. With the grid example the header gets Toplam 100, IskontoTutar 10,
        /// FaturaIskontoTutar 9, AraToplam 81, Kdv 14.58 and NetToplam 95.58. BelgeTuru and KasaRef
        /// are not touched.
        /// </summary>
        MX_001_INVOICE FaturaDuzenle(MX_001_INVOICE fatura, string BelgeNo, DateTime faturatarihi, DateTime vadetarihi, Vw_Cariler Musteri, List<FaturaStokListesi> FaturaStokListesi, MX_001_Kasa Kasa, string Aciklama)
        {
            decimal xx_IskontoTutar = faturastoklistesi.Sum(a => a.xx_IskontoTutari) + FaturaIskontosu;
            decimal xx_toplam = faturastoklistesi.Sum(a => a.AraTutar);
            decimal xx_araToplam = xx_toplam - faturastoklistesi.Sum(a => a.xx_IskontoTutari);
            decimal xx_OranHesaplaIskonto;
            xx_OranHesaplaIskonto = 0;
            if (xx_araToplam > 0)
                xx_OranHesaplaIskonto = 100 * FaturaIskontosu / xx_araToplam;

            decimal xx_kdvTutari = faturastoklistesi.Sum(a => a.xx_KdvTutari);
            decimal xx_kdvTutari_Iskontolu = xx_kdvTutari - (xx_kdvTutari * xx_OranHesaplaIskonto) / 100;


            fatura.CardRef = Musteri.LogicalRef;
            // A null number is replaced by one generated with the "SF" prefix.
            fatura.BelgeNo = BelgeNo ?? Genel.FaturaBelgeNoOlustur("SF");
            fatura.SatisTarihi = faturatarihi;
            fatura.VadeTarihi = vadetarihi;
            fatura.Text = Aciklama;
            fatura.IskontoOran = xx_OranHesaplaIskonto;
            fatura.IskontoTutar = faturastoklistesi.Sum(a => a.xx_IskontoTutari);
            fatura.FaturaIskontoTutar = FaturaIskontosu;
            // AraToplam is the amount after both line and invoice discounts, while Toplam stays
            // the sum of the rows' AraTutar.
            fatura.AraToplam = xx_toplam - xx_IskontoTutar;
            fatura.Toplam = xx_toplam;
            fatura.Kdv = xx_kdvTutari_Iskontolu;
            fatura.NetToplam = fatura.AraToplam + xx_kdvTutari_Iskontolu;
            fatura.SlsMan = Genel.AktifKullanici().Name;
            fatura.DepoKodu = 0;

            new BllFaturalar().Guncelle(fatura);
            return fatura;
        }

        /// <summary>
        /// Builds a new invoice header of the given BelgeTuru with the same totals as FaturaDuzenle
        /// and inserts it. Any exception from Ekle gives null, which FaturaEkleme turns into its
        /// save error message.
        /// </summary>
        MX_001_INVOICE FaturaOlustur(FaturaBelgeTurleri BelgeTuru, string BelgeNo, DateTime faturatarihi, DateTime vadetarihi, Vw_Cariler Musteri, List<FaturaStokListesi> FaturaStokListesi, MX_001_Kasa Kasa, string Aciklama)
        {
            decimal xx_IskontoTutar = faturastoklistesi.Sum(a => a.xx_IskontoTutari) + FaturaIskontosu;
            decimal xx_toplam = faturastoklistesi.Sum(a => a.AraTutar);

            decimal xx_araToplam = 0;
            // Called from the worker task, so the footer editor is read through its Dispatcher.
            txt_SatirIskontosu.Dispatcher.Invoke(() =>
            {
                xx_araToplam = xx_toplam - Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(txt_SatirIskontosu.EditValue);
            });


            decimal xx_OranHesaplaIskonto;
            xx_OranHesaplaIskonto = 0;
            if (xx_araToplam > 0)
                xx_OranHesaplaIskonto = 100 * FaturaIskontosu / xx_araToplam;

            decimal xx_kdvTutari = faturastoklistesi.Sum(a => a.xx_KdvTutari);
            decimal xx_kdvTutari_Iskontolu = xx_kdvTutari - (xx_kdvTutari * xx_OranHesaplaIskonto) / 100;


            MX_001_INVOICE fatura = new MX_001_INVOICE();
            fatura.CardRef = Musteri.LogicalRef;
            fatura.BelgeNo = BelgeNo ?? Genel.FaturaBelgeNoOlustur("SF");
            fatura.SatisTarihi = faturatarihi;
            fatura.VadeTarihi = vadetarihi;
            fatura.Text = Aciklama;
            fatura.BelgeTuru = (int)BelgeTuru;
            // Kasa is null from FaturaEkleme, so KasaRef stays null.
            fatura.KasaRef = Kasa?.LogicalRef;
            fatura.IskontoOran = xx_OranHesaplaIskonto;
            fatura.IskontoTutar = faturastoklistesi.Sum(a => a.xx_IskontoTutari);
            fatura.FaturaIskontoTutar = FaturaIskontosu;
            fatura.AraToplam = xx_toplam - xx_IskontoTutar;
            fatura.Toplam = xx_toplam;
            fatura.Kdv = xx_kdvTutari_Iskontolu;
            fatura.NetToplam = fatura.AraToplam + xx_kdvTutari_Iskontolu;
            fatura.SlsMan = Genel.AktifKullanici().Name;
            fatura.DepoKodu = 0;

            try
            {
                new BllFaturalar().Ekle(fatura);
                return fatura;

            }
            catch (Exception)
            {

                return null;

            }


        }

        /// <summary>
        /// Syncs an edited invoice's Satis and Alis stock movements with the rows. Movements of
        /// removed rows are deleted, movements whose key is still in a row are overwritten with its
        /// values, and rows without a key are inserted with the given Sign and IslemTuru.
        /// </summary>
        void StokHareketiDuzenle(MX_001_INVOICE fatura, Sign Sign, StokHareketIslemTuru IslemTuru, DateTime faturatarihi, Vw_Cariler Musteri, List<FaturaStokListesi> FaturaStokListesi)
        {

            // Movements of other IslemTuru values, such as Iade, are not loaded, so this method
            // neither updates nor deletes them.
            List<MX_001_STLINE> StokHareketleri = new BllStokHareketleri().GetAll_AsNoTracking(a => a.InvoiceRef == fatura.LogicalRef && (a.IslemTuru == (int)StokHareketIslemTuru.Satis || a.IslemTuru == (int)StokHareketIslemTuru.Alis)).ToList();
            foreach (var hareket in StokHareketleri)
            {
                if (silinen_faturastoklistesi.Any(a => a.Hareket_LogicalRef == hareket.LogicalRef))
                {
                    new BllStokHareketleri().Sil(a => a.LogicalRef == hareket.LogicalRef);
                }

                if (FaturaStokListesi.Any(a => a.Hareket_LogicalRef == hareket.LogicalRef))
                {
                    var item = FaturaStokListesi.Find(a => a.Hareket_LogicalRef == hareket.LogicalRef);

                    // Existing movements keep their Sign, IslemTuru and ItemsRef; only amounts,
                    // date, customer and SlsMan are rewritten.
                    hareket.IslemTarihi = faturatarihi;
                    hareket.AraTutar = item.AraTutar;
                    hareket.CLCardRef = Musteri.LogicalRef;
                    hareket.Miktar = item.Miktar;
                    hareket.BirimFiyat = item.BirimFiyat;
                    hareket.IskontoOran1 = item.IskontoOrani1;
                    hareket.IskontoOran2 = item.IskontoOrani2;
                    hareket.IskontoOran3 = item.IskontoOrani3;
                    hareket.IskontoluBirimFiyati = item.IskontoluBirimFiyati;
                    hareket.IskontoTutar = item.IskontoTutari;
                    hareket.Kdv = item.KdvTutari;
                    hareket.Tutar = item.Tutar;
                    hareket.KdvOran = item.KdvOrani;
                    hareket.SlsMan = Genel.AktifKullanici().Name;
                    // NetFiyat is the KDV-inclusive net per unit, and 0 when the quantity is 0.
                    hareket.NetFiyat = hareket.Miktar == 0 ? 0 : hareket.Tutar / hareket.Miktar;

                    new BllStokHareketleri().Guncelle(hareket);
                }
            }
            #region Yeni Eklenen Sipariş Hareketleri
            // Rows added by hand or taken from an order during the edit have no movement key yet
            // and are inserted here.
            foreach (var item in FaturaStokListesi.Where(a => !a.Hareket_LogicalRef.HasValue))
            {
                MX_001_STLINE stokhareket = new MX_001_STLINE();
                stokhareket.ItemsRef = item.Stok_LogicalRef;
                stokhareket.IslemTarihi = faturatarihi;
                stokhareket.IslemTuru = (int)IslemTuru;
                stokhareket.AraTutar = item.AraTutar;
                stokhareket.InvoiceRef = fatura.LogicalRef;
                stokhareket.CLCardRef = Musteri.LogicalRef;
                stokhareket.DepoKodu = 0;
                stokhareket.Miktar = item.Miktar;
                stokhareket.BirimFiyat = item.BirimFiyat;
                stokhareket.IskontoOran1 = item.IskontoOrani1;
                stokhareket.IskontoOran2 = item.IskontoOrani2;
                stokhareket.IskontoOran3 = item.IskontoOrani3;
                stokhareket.IskontoTutar = item.IskontoTutari;
                stokhareket.IskontoluBirimFiyati = item.IskontoluBirimFiyati;
                stokhareket.Kdv = item.KdvTutari;
                stokhareket.Tutar = item.Tutar;
                stokhareket.KdvOran = item.KdvOrani;
                stokhareket.SlsMan = Genel.AktifKullanici().Name;
                stokhareket.Sign = (byte)Sign;
                stokhareket.NetFiyat = stokhareket.Miktar == 0 ? 0 : stokhareket.Tutar / stokhareket.Miktar;
                new BllStokHareketleri().Ekle(stokhareket);


            }
            #endregion




        }
        /// <summary>
        /// static, one new movement per row, all with the same Sign and IslemTuru. FaturaEkleme
        /// passes null for satisdanismani, so SaticiRef stays null.
        /// </summary>
        public static void StokHareketleriOlustur(Sign Sign, DateTime faturatarihi, StokHareketIslemTuru IslemTuru, MX_001_INVOICE fatura, Vw_Cariler Musteri, List<FaturaStokListesi> FaturaStokListesi,MX_001_Saticilar satisdanismani)
        {
            foreach (var item in FaturaStokListesi)
            {
                MX_001_STLINE stokhareket = new MX_001_STLINE();
                stokhareket.ItemsRef = item.Stok_LogicalRef;
                stokhareket.IslemTarihi = faturatarihi;
                stokhareket.IslemTuru = (int)IslemTuru;
                stokhareket.AraTutar = item.AraTutar;
                stokhareket.InvoiceRef = fatura.LogicalRef;
                stokhareket.CLCardRef = Musteri.LogicalRef;
                stokhareket.DepoKodu = 0;
                stokhareket.Miktar = item.Miktar;
                stokhareket.BirimFiyat = item.BirimFiyat;
                stokhareket.IskontoOran1 = item.IskontoOrani1;
                stokhareket.IskontoOran2 = item.IskontoOrani2;
                stokhareket.IskontoOran3 = item.IskontoOrani3;
                stokhareket.IskontoluBirimFiyati = item.IskontoluBirimFiyati;
                stokhareket.IskontoTutar = item.IskontoTutari;
                stokhareket.Kdv = item.KdvTutari;
                stokhareket.Tutar = item.Tutar;
                stokhareket.KdvOran = item.KdvOrani;
                stokhareket.SlsMan = Genel.AktifKullanici().Name;
                stokhareket.Sign = (byte)Sign;
                stokhareket.SaticiRef = satisdanismani?.LogicalRef;
                stokhareket.NetFiyat = stokhareket.Miktar == 0 ? 0 : stokhareket.Tutar / stokhareket.Miktar;
                new BllStokHareketleri().Ekle(stokhareket);
            }
        }

        /// <summary>
        /// Every account movement found under the old number gets the new number, date and account,
        /// and the same amount: the invoice's NetToplam, as when the movement was created.
        /// </summary>
        void CariHareketDuzenle(string eskibelgeno, DateTime faturatarihi, MX_001_INVOICE fatura, Vw_Cariler Musteri, List<FaturaStokListesi> FaturaStokListesi, string Aciklama)
        {
            // Only ToptanSatis, MalAlis and PerakendeSatis movements are matched; their Sign and
            // IslemTuru are left as they were.
            var cariHareketler = new BLLCariHareketler().GetAll_AsNoTracking(a => a.IslemCode == eskibelgeno && (a.IslemTuru == (int)CariHareketIslemTuru.ToptanSatis || a.IslemTuru == (int)CariHareketIslemTuru.MalAlis || a.IslemTuru == (int)CariHareketIslemTuru.PerakendeSatis)).ToList();
            foreach (var cariHareket in cariHareketler)
            {
                cariHareket.CLCardRef = Musteri.LogicalRef;
                cariHareket.IslemCode = fatura.BelgeNo;
                cariHareket.IslemTarihi = faturatarihi;
                cariHareket.Tutar = fatura.NetToplam;
                cariHareket.SlsMan = Genel.AktifKullanici().Name;
                cariHareket.Text = Aciklama;
                new BLLCariHareketler().Guncelle(cariHareket);
            }
        }

        /// <summary>
        /// static get-or-create: if a movement with this BelgeNo and sign already exists, it is
        /// returned as it is and nothing is written. Otherwise a new one is inserted with Tutar set
        /// to the invoice's NetToplam and no cash account.
        /// </summary>
        public static MX_001_CLFLINE CariHareketOlustur(CariHareketIslemTuru IslemTuru, DateTime faturatarihi, Sign sign, MX_001_INVOICE fatura, Vw_Cariler Musteri, List<FaturaStokListesi> FaturaStokListesi, string Aciklama, decimal faturaIskonto = 0)
        {

            MX_001_CLFLINE carihareket = new BLLCariHareketler().GetAll(a => a.IslemCode == fatura.BelgeNo && a.Sign == (byte)sign).FirstOrDefault();
            if (carihareket == null)
            {
                carihareket = new MX_001_CLFLINE();
                carihareket.CLCardRef = Musteri.LogicalRef;
                carihareket.IslemCode = fatura.BelgeNo;
                carihareket.IslemTarihi = faturatarihi;
                carihareket.IslemTuru = (byte)IslemTuru;
                carihareket.Sign = (byte)sign;
                carihareket.Tutar = fatura.NetToplam;
                carihareket.SlsMan = Genel.AktifKullanici().Name;
                carihareket.Text = Aciklama;
                carihareket.KsCardRef = null;
                new BLLCariHareketler().Ekle(carihareket);
            }
            return carihareket;
        }



        /// <summary>
        /// Removes the selected row. A row that already has a stock movement is remembered, so that
        /// saving an edited invoice deletes the movement. Any line edit in progress is dropped and
        /// the footer is recomputed.
        /// </summary>
        private void btn_satirsil_my_Click(object sender, EventArgs e)
        {
            FaturaStokListesi fatura = (FaturaStokListesi)grid.SelectedItem;
            if (fatura != null)
            {
                if (fatura.Hareket_LogicalRef != null)
                {
                    silinen_faturastoklistesi.Add(fatura);
                }

                faturastoklistesi.Remove(fatura);
                SeciliStok = null;
                StokBarkod.Focus();
                SeciliItemGuid = null;
                btn_stok_ekle.Content = "EKLE";
                GridHesapla();
            }
        }

        /// <summary>
        /// Asks for confirmation only when rows exist; an empty page closes at once, as a popup or
        /// as the active tab.
        /// </summary>
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            if (faturastoklistesi.Count > 0)
            {
                bool resultYornek = JalmevexMessageBox.Confirm("Fatura İşlemini İptal Etmek İstiyormusunuz?");
                if (resultYornek)
                {
                    if (_ispopup)
                    {
                        popup.DialogResult = false;
                        popup.Close();
                    }
                    else
                    {
                        Genel.AktifTabKapat();
                    }
                }
            }
            else
            {
                if (_ispopup)
                {
                    popup.DialogResult = false;
                    popup.Close();
                }
                else
                {
                    Genel.AktifTabKapat();
                }
            }
        }

        private void grid_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {

        }

        /// <summary>
        /// Opens a grid row for editing. SeciliStok is cleared first, because its setter blanks the
        /// editors and disables the button; then the row's values are loaded, the button is
        /// re-enabled as DÜZELT and the line is recomputed.
        /// </summary>
        private void grid_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            FaturaStokListesi item_faturastoklistesi = grid.SelectedItem as FaturaStokListesi;


            if (item_faturastoklistesi != null)
            {

                SeciliStok = null;
                StokBarkod.EditValue = null;
                StokAdi.EditValue = item_faturastoklistesi.UrunAdi;
                StokKodu.EditValue = item_faturastoklistesi.UrunKodu;
                StokBirim.EditValue = item_faturastoklistesi.BirimAdi;
                StokMiktar.EditValue = item_faturastoklistesi.Miktar;
                StokBirimFiyati.EditValue = item_faturastoklistesi.BirimFiyat;
                StokKdvOrani.EditValue = item_faturastoklistesi.KdvOrani;
                StokKdvTutari.EditValue = item_faturastoklistesi.KdvTutari;
                StokIskontoOrani1.EditValue = item_faturastoklistesi.IskontoOrani1;
                StokIskontoOrani2.EditValue = item_faturastoklistesi.IskontoOrani2;
                StokIskontoOrani3.EditValue = item_faturastoklistesi.IskontoOrani3;

                StokIskontoTutar.EditValue = item_faturastoklistesi.IskontoTutari;
                StokTutar.EditValue = item_faturastoklistesi.Tutar;


                // Must be set before TutarHesapla below, whose guard returns while both SeciliStok
                // and SeciliItemGuid are null.
                SeciliItemGuid = item_faturastoklistesi.Guid;
                btn_stok_ekle.IsEnabled = true;
                btn_stok_ekle.Content = "DÜZELT";

                BirimFiyati = item_faturastoklistesi.BirimFiyat;
                AraTutar = item_faturastoklistesi.AraTutar;
                KdvOrani = item_faturastoklistesi.KdvOrani;
                KdvTutar = item_faturastoklistesi.KdvTutari;
                IskontoOrani1 = item_faturastoklistesi.IskontoOrani1;
                IskontoOrani2 = item_faturastoklistesi.IskontoOrani2;
                IskontoOrani3 = item_faturastoklistesi.IskontoOrani3;
                IskontoluBirimFiyati = item_faturastoklistesi.IskontoluBirimFiyati;
                IskontoTutar = item_faturastoklistesi.IskontoTutari;
                Miktar = item_faturastoklistesi.Miktar;
                // The editors then show freshly computed discount, KDV and total, which replace
                // the row's stored amounts if they differ.
                TutarHesapla();


            }
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {

        }

        private void button_Click(object sender, RoutedEventArgs e)
        {
        }

        private void StokIskontoOrani2_GotFocus(object sender, RoutedEventArgs e)
        {
            iskontoorani2_obj = StokIskontoOrani2.EditValue;
        }

        private void StokIskontoOrani2_LostFocus(object sender, RoutedEventArgs e)
        {
            // Same rule as the first discount rate: recompute only for a changed, non-empty value.
            if (iskontoorani2_obj != StokIskontoOrani2.EditValue && StokIskontoOrani2.EditValue.NullorEmtyCheck())
            {
                IskontoOrani2 = Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(StokIskontoOrani2.EditValue);
                TutarHesapla();
            }
        }

        private void StokIskontoOrani3_GotFocus(object sender, RoutedEventArgs e)
        {
            iskontoorani3_obj = StokIskontoOrani3.EditValue;
        }

        private void StokIskontoOrani3_LostFocus(object sender, RoutedEventArgs e)
        {
            if (iskontoorani3_obj != StokIskontoOrani3.EditValue && StokIskontoOrani3.EditValue.NullorEmtyCheck())
            {
                IskontoOrani3 = Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(StokIskontoOrani3.EditValue);
                TutarHesapla();
            }
        }

        private void txt_FaturaIskontosu_GotFocus(object sender, RoutedEventArgs e)
        {
            faturaiskontosu_obj = txt_FaturaIskontosu.EditValue;
        }
        /// <summary>
        /// An amount in currency, not a rate. GridHesapla, risk_asimi_kontrol and the header
        /// builders subtract it from the discounted total and turn it into a percentage to reduce
        /// KDV.
        /// </summary>
        public decimal FaturaIskontosu { get; set; }
        private void txt_FaturaIskontosu_LostFocus(object sender, RoutedEventArgs e)
        {
            // Unlike the line fields there is no NullorEmtyCheck, so any changed EditValue is
            // converted and the footer is recomputed.
            if (faturaiskontosu_obj != txt_FaturaIskontosu.EditValue)
            {
                FaturaIskontosu = Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(txt_FaturaIskontosu.EditValue);
                GridHesapla();
            }
        }

        /// <summary>
        /// In the rate, price and quantity fields, Return first applies that field's LostFocus
        /// logic so that the committed row carries the new value, then commits through
        /// btn_stok_ekle_my_Click.
        /// </summary>
        private void StokMiktar_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {

            if (e.Key == System.Windows.Input.Key.Return)
            {
                StokMiktar_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokBirimFiyati_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                StokBirimFiyati_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokKdvOrani_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                StokKdvOrani_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokKdvTutari_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                StokKdvTutari_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }

        }

        private void StokIskontoOrani1_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                StokIskontoOrani_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokIskontoOrani2_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                StokIskontoOrani2_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokIskontoOrani3_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                StokIskontoOrani3_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokIskontoTutar_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        /// <summary>
        /// Unlike the price and rate fields, Return here goes straight to btn_stok_ekle_my_Click
        /// without running StokTutar_LostFocus first.
        /// </summary>
        private void StokTutar_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokKodu_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                btn_stok_ekle_my_Click(sender, e);

            }
        }

        private void StokAdi_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                btn_stok_ekle_my_Click(sender, e);
            }
        }


        /// <summary>
        /// Dims the host window while the customer picker is open modally. Accepting sets the
        /// picked customer, cancelling clears the current one, and focus goes to the name when a
        /// customer is set and to the code otherwise.
        /// </summary>
        public void CariSecPopup()
        {
            Window dlw = Window.GetWindow(this);
            dlw.Opacity = 0.9;
            JalmevexPopup Popup = new JalmevexPopup(new CariKartlariPage(true, false, null));
            Popup.Baslik = "Cari Kartlar";
            Popup.ShowDialog();
            if (Popup.DialogResult == true)
            {
                SeciliCari = Popup.SeciliVeresiye;
            }
            else
            {
                SeciliCari = null;
            }
            dlw.Opacity = 1;

            if (SeciliCari != null)
            {
                CariAdi.Focus();
                CariAdi.SelectAll();
            }
            else
            {
                CariKod.Focus();
                CariKod.SelectAll();
            }

        }

        /// <summary>
        /// Same variant handling as stokbul, for a card picked in the stock list. The picked card
        /// is assigned first and may then be replaced by a variant; cancelling the variant choice
        /// clears the stock and restores the window before returning early.
        /// </summary>
        public void StokSecPopup()
        {
            Window dlw = Window.GetWindow(this);
            dlw.Opacity = 0.9;
            JalmevexPopup Popup = new JalmevexPopup(new StokKartlariPage(true));
            Popup.Baslik = "Stok Kartlar";
            Popup.ShowDialog();
            if (Popup.DialogResult == true)
            {
                SeciliStok = Popup.SeciliStokKarti;

                int urunID = SeciliStok.LogicalRef;
                List<MX_001_ITEMS> varyantListesi = new BllStokKartlari().GetAll_AsNoTracking(a => a.ParentId == urunID, z => z.OrderBy(b => b.Name),a=>a.MX_001_Birim, a => a.MX_001_Mark, a => a.MX_001_VatGroup).ToList();
                if (varyantListesi.Count > 0)
                {
                    VelteRel.Wpf.Popup.VaryantSecModal modalVaryant = new VelteRel.Wpf.Popup.VaryantSecModal(varyantListesi, SeciliStok.Name);
                    modalVaryant.ShowDialog();
                    if (modalVaryant.SecilenVaryant != null)
                    {
                        SeciliStok = new Bll_Vw_Stoklar().FirstorDefault(a => a.LogicalRef == modalVaryant.SecilenVaryant.LogicalRef);
                    }
                    else
                    {
                        MessageBox.Show("Lütfen listeden seçim yapınız.");
                        SeciliStok = null;
                        StokBarkod.Focus();
                        dlw.Opacity = 1;
                        return;
                    }
                }
                else
                {

                    if (SeciliStok.ParentId != null)
                    {
                        var parentUrun = new BllStokKartlari().GetAll(a => a.LogicalRef == SeciliStok.ParentId).FirstOrDefault();
                        if (parentUrun != null)
                            SeciliStok.Name = parentUrun.Name + " - " + SeciliStok.Name;
                    }


                }



                StokMiktar.Focus();
            }
            else
            {
                SeciliStok = null;
                StokBarkod.Focus();
            }
            dlw.Opacity = 1;

            if (SeciliStok != null)
            {
                StokMiktar.Focus();
                StokMiktar.SelectAll();
            }
            else
            {
                StokBarkod.Focus();
                StokBarkod.SelectAll();
            }
        }

        /// <summary>
        /// Needs a customer and lists that customer's orders. An accepted order is remembered in
        /// SeciliSiparisler and its lines, read on a worker task, are appended as new rows without
        /// movement keys. Cancelling the picker clears the selected customer.
        /// </summary>
        private async void btn_siparis_getir_my_Click(object sender, EventArgs e)
        {
            if (SeciliCari != null)
            {
                Window ana = Window.GetWindow(this);
                ana.Opacity = 0.9;
                JalmevexPopup Popup = new JalmevexPopup(new SiparislerPage(SeciliCari.LogicalRef, true));
                Popup.Baslik = "Cari Siparişleri";
                Popup.ShowDialog();
                if (Popup.DialogResult == true)
                {

                    List<SiparisHareket> siparis_urunleri = new List<SiparisHareket>();
                    SeciliSiparisler.Add(Popup.SeciliSiparis);
                    var siparis = Popup.SeciliSiparis;


                    Genel.LoadingPanelOpen();
                    await Task.Factory.StartNew(() =>
                    {
                        siparis_urunleri = new VelteRel.BLL.View.SiparisHareketView().TumListe(a => a.OrficheRef == siparis.SiparisId).ToList();
                    });
                    Genel.LoadingPanelClose();


                    foreach (var item in siparis_urunleri)
                    {
                        FaturaStokListesi stok = new FaturaStokListesi();
                        stok.AraTutar = item.AraTutar.GetValueOrDefault();
                        stok.BirimAdi = item.BirimAdi;
                        stok.BirimFiyat = item.BirimFiyat.GetValueOrDefault();
                        stok.IskontoOrani1 = item.IskontoOran1.GetValueOrDefault();
                        stok.IskontoOrani2 = item.IskontoOran2.GetValueOrDefault();
                        stok.IskontoOrani3 = item.IskontoOran3.GetValueOrDefault();
                        stok.IskontoluBirimFiyati = item.IskontoluBirimFiyati.GetValueOrDefault();
                        stok.xx_IskontoTutari = item.IskontoTutar.GetValueOrDefault();
                        stok.IskontoTutari = item.IskontoTutar.GetValueOrDefault();
                        stok.KdvOrani = item.KdvOrani.GetValueOrDefault();
                        stok.xx_KdvTutari = item.Kdv.GetValueOrDefault();
                        stok.KdvTutari = item.Kdv.GetValueOrDefault();
                        stok.Stok_LogicalRef = item.Stok_LogicalRef;
                        stok.Miktar = item.Miktar.GetValueOrDefault();
                        stok.xx_Tutar = item.Tutar;
                        stok.Tutar = item.Tutar;
                        stok.UrunAdi = item.StokAdi;
                        stok.UrunKodu = item.StokKodu;
                        stok.Guid = Guid.NewGuid();
                        faturastoklistesi.Add(stok);
                    }
                    GridHesapla();
                }
                else
                {
                    SeciliCari = null;
                }
                ana.Opacity = 1;
            }
            else
            {
                JalmevexMessageBox.Alert("Lütfen Cari Seçiniz");

            }
        }

        private void StokTutar_KeyUp_1(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Opens the stock card editor for the last row clicked in the grid; the row's own values
        /// are not reloaded from the card afterwards.
        /// </summary>
        private void btnStokDuzelt_my_Click(object sender, EventArgs e)
        {
            if (secilenFaturaSatiri != null)
            {
                int stokID = secilenFaturaSatiri.Stok_LogicalRef;

                MX_001_ITEMS stok = new BllStokKartlari().GetAll(a => a.LogicalRef == stokID).FirstOrDefault();
                if (stok != null)
                {
                    JalmevexPopup Popup = new JalmevexPopup(new VelteRel.Wpf.Popup.StokKartiTanimlamaPopup(stok, false, null));
                    Popup.Baslik = "Stok Karti Düzenle";
                    Popup.ShowDialog();

                    this.Opacity = 1;
                }
                else
                    System.Windows.Forms.MessageBox.Show("Lütfen seçim yapınız.");
            }
        }

        private void grid_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Records the clicked row, or null when the selection is not an invoice row, for
            // btnStokDuzelt_my_Click.
            secilenFaturaSatiri = grid.SelectedItem as FaturaStokListesi;
        }
    }
}
