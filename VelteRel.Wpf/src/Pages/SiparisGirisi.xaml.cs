/*
 * Runs a WPF order-entry screen that builds an order's lines in memory, works out each line's
 * discount, VAT and total, and then saves the order header and its lines through the BLL classes.
 * Picking a stock, whether by barcode, by popup or by double-clicking a grid row, fills the line
 * editors. Each edited value goes through a backing property, TutarHesapla recalculates the line,
 * and btn_stok_ekle_my_Click either appends the line to faturastoklistesi or updates it in place.
 * GridHesapla then refreshes the grid and the totals. On save, a non-null Siparis from the
 * constructor sends the work to the update path, which updates, deletes and inserts line rows;
 * otherwise a new header is written and every line is inserted.
 */
namespace VelteRel.Wpf.Pages
{
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Editors.Helpers;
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
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Threading.Tasks;

    /// <summary>
    /// SiparisPage.xaml etkileşim mantığı
    /// </summary>
    public partial class SiparisGirisi : UserControl
    {

        /// <summary>
        /// True when the control is hosted in a JalmevexPopup; save and close then shut that window
        /// instead of the active tab.
        /// </summary>
        private readonly bool _ispopup;

        /// <summary>
        /// The order being edited; it stays null for a new order, and that null picks the insert
        /// path on save and skips loading at startup.
        /// </summary>
        private readonly Siparis _siparis;

        /// <summary>
        /// Set only in popup mode by the Loaded handler; the save and close paths use it to set
        /// DialogResult and close.
        /// </summary>
        JalmevexPopup popup;

        /// <summary>
        ///     Constructor
        /// </summary>
        public SiparisGirisi(Siparis siparis, bool ispopup)
        {
            _ispopup = ispopup;
            InitializeComponent();

            // A null argument leaves _siparis null, so the page starts as a blank new order.
            if (siparis != null)
            {
                _siparis = siparis;
            }

            // Setup waits for Loaded because Window.GetWindow needs the control to already be
            // placed in a window.
            Loaded += FaturaGirisiPage_Loaded;
        }

        /// <summary>
        /// One order line as it is held in memory and bound to the grid. The xx_ members keep
        /// unrounded amounts that the header totals add up, and the plain members keep the
        /// two-decimal amounts written to each line row.
        /// </summary>
        public class FaturaStokListesi
        {
            /// <summary>
            /// Null for a line added in this session; StokHareketiDuzenle inserts such lines, and
            /// those with a value are updated or deleted by matching it.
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

            public decimal xx_Tutar { get; set; }

            public decimal Tutar { get; set; }

            /// <summary>
            /// Identifies the row within the session so an edited row can be found again in
            /// faturastoklistesi; a new value is made for each row, loaded ones included.
            /// </summary>
            public Guid Guid { get; set; }
        }

        /// <summary>
        /// Sets both dates to now and wires F2, F3 and DEL to save, close and delete-row. In popup
        /// mode it keeps the hosting JalmevexPopup so save and close can shut it. An existing order
        /// is loaded last, so its dates overwrite the defaults.
        /// </summary>
        private void FaturaGirisiPage_Loaded(object sender, RoutedEventArgs e)
        {
            dtSiparisTarihi.EditValue = DateTime.Now;
            VadeTarihi.EditValue = DateTime.Now;

            // The bindings are added to this control's CommandBindings, so F2, F3 and DEL are
            // handled through this control.
            HotKeyPress press = new HotKeyPress();
            CommandBindings.AddRange(press.HotKeyPressList());
            press.F2_Press += btn_kaydet_my_Click;//F2
            press.F3_Press += btn_kapat_my_Click;// F3
            press.Delete_Press += btn_satirsil_my_Click;// DEL

            if (_ispopup)
            {
                // The hosting window must be a JalmevexPopup when ispopup is true; any other
                // window throws InvalidCastException.
                popup = (JalmevexPopup)Window.GetWindow(this);
            }

            if(_siparis != null)
            {
                // Being async void, this returns at its first await, so Loaded finishes before the
                // stored lines arrive.
                SiparisDuzetmeDoldur();

            }
        }

        async void SiparisDuzetmeDoldur()
        {
            // The loading panel stays open until every stored line has been copied into the list.
            Genel.LoadingPanelOpen();
            BelgeNo.EditValue = _siparis.BelgeNo;
            dtSiparisTarihi.EditValue = _siparis.SiparisTarihi;
            VadeTarihi.EditValue = _siparis.VadeTarihi;
            txt_FaturaIskontosu.EditValue = _siparis.FaturaIskontoTutar;
            // GridHesapla reads the FaturaIskontosu property rather than the editor, so the stored
            // invoice discount has to be copied here as well.
            FaturaIskontosu = ObjectToDecimalConverter.TryConvertToDecimal(_siparis.FaturaIskontoTutar);

            Text.Text = _siparis.Aciklama;
            // The customer is rebuilt from the reference, code and name kept on the order, with no
            // database lookup; the setter also fills the customer editors and clears the
            // changed-code flag.
            SeciliCari = !_siparis.CariRef.HasValue ? null : new Vw_Cariler() { LogicalRef = _siparis.CariRef.Value, Code = _siparis.CariKod, Definition_ = _siparis.CariAdi };

            List<SiparisHareket> siparisdekiurunler = new List<SiparisHareket>();
            await Task.Factory.StartNew(() =>
            {

                // The query runs on a worker thread and its result is read only after the await.
                siparisdekiurunler = new SiparisHareketView().TumListe(a => a.OrficheRef == _siparis.SiparisId).ToList();

            });

            // Null numeric fields come back as 0 through GetValueOrDefault.
            foreach (var faturaurun in siparisdekiurunler)
            {
                FaturaStokListesi stok = new FaturaStokListesi();
                stok.AraTutar = faturaurun.AraTutar.GetValueOrDefault();
                stok.BirimAdi = faturaurun.BirimAdi;
                stok.BirimFiyat = faturaurun.BirimFiyat.GetValueOrDefault();
                stok.IskontoOrani1 = faturaurun.IskontoOran1.GetValueOrDefault();
                stok.IskontoOrani2 = faturaurun.IskontoOran2.GetValueOrDefault();
                stok.IskontoOrani3 = faturaurun.IskontoOran3.GetValueOrDefault();
                stok.IskontoluBirimFiyati = faturaurun.IskontoluBirimFiyati.GetValueOrDefault();
                // Both the xx_ and the rounded member take the same stored value, so on a loaded
                // line the unrounded amounts equal the rounded ones.
                stok.xx_IskontoTutari = faturaurun.IskontoTutar.GetValueOrDefault();
                stok.IskontoTutari = faturaurun.IskontoTutar.GetValueOrDefault();
                stok.KdvOrani = faturaurun.KdvOrani.GetValueOrDefault();
                stok.xx_KdvTutari = faturaurun.Kdv.GetValueOrDefault();
                stok.KdvTutari = faturaurun.Kdv.GetValueOrDefault();
                stok.Stok_LogicalRef = faturaurun.Stok_LogicalRef;
                // The stored line reference is kept so the save path updates this row instead of
                // inserting a copy.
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
            // The totals are computed only after all lines have been added.
            GridHesapla();
        }
        private void btn_barkod_yazdır_Click(object sender, RoutedEventArgs e)
        {

        }

        private void BelgeNo_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            // The button beside BelgeNo fills in a generated document number.
            BelgeNo.EditValue = Genel.SiparisBelgeNoOlustur();
        }

        /// <summary>
        /// The single in-memory list of lines; GridHesapla binds it to the grid and both save paths
        /// read it.
        /// </summary>
        List<FaturaStokListesi> faturastoklistesi = new List<FaturaStokListesi>();

        /// <summary>
        /// Holds removed lines that already had a database row, so StokHareketiDuzenle can delete
        /// those rows on save.
        /// </summary>
        List<FaturaStokListesi> silinen_faturastoklistesi = new List<FaturaStokListesi>();

        /// <summary>
        /// Opens the stock-card list as a modal dialog while the host window is dimmed to 0.9. A
        /// confirmed pick fills the line through SeciliStok and moves focus to the quantity; a
        /// cancel clears the line and moves focus back to the barcode.
        /// </summary>
        public void StokSecPopup()
        {
            Window window = Window.GetWindow(this);
            window.Opacity = 0.9;
            // This local popup is separate from the popup field that holds the hosting window.
            JalmevexPopup popup = new JalmevexPopup(new StokKartlariPage(true))
            {
                Baslik = "Stok Kartlar"
            };
            popup.ShowDialog();
            if (popup.DialogResult == true)
            {
                SeciliStok = popup.SeciliStokKarti;
                StokMiktar.Focus();
            }
            else
            {
                SeciliStok = null;
                StokBarkod.Focus();
            }
            // Opacity is restored only after the modal dialog returns.
            window.Opacity = 1;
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
        /// Same modal pattern as StokSecPopup, for customers. A confirmed pick goes through the
        /// SeciliCari setter, and a cancel clears the customer and moves focus back to the code
        /// box.
        /// </summary>
        public void CariSecPopup()
        {
            Window window = Window.GetWindow(this);
            window.Opacity = 0.9;
            JalmevexPopup popup = new JalmevexPopup(new CariKartlariPage(true, false,null)) { Baslik = "Cari Kartlar" };
            popup.ShowDialog();
            if (popup.DialogResult == true)
            {
                SeciliCari = popup.SeciliVeresiye;

            }
            else
            {
                SeciliCari = null;
            }
            window.Opacity = 1;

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
        /// Backing fields for the line properties below; each setter that has one also writes the
        /// value into its editor.
        /// </summary>
        private decimal stoktutarDecimal;

        private decimal aratutarDecimal;

        private decimal kdvtutarDecimal;

        /// <summary>
        /// Holds the picked stock's Price2, from which BirimFiyati is derived.
        /// </summary>
        private decimal Fiyat;

        private decimal iskontotutarDecimal;

        private decimal kdvorani;

        private decimal iskontoorani1;

        private decimal iskontoorani2;

        private decimal iskontoorani3;

        private decimal birimfiyati;

        private void CariKod_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            CariSecPopup();
        }

        private Vw_Cariler seciliCari;

        /// <summary>
        /// The setter keeps the CariAdi and CariKod editors in step with the selected customer, and
        /// a null value clears both.
        /// </summary>
        public Vw_Cariler SeciliCari
        {
            get
            {
                return seciliCari;
            }
            set
            {
                seciliCari = value;

                if (SeciliCari != null)
                {
                    CariAdi.EditValue = SeciliCari.Definition_;
                    CariKod.EditValue = SeciliCari.Code;
                    // This is cleared after CariKod is written, so a code filled in by a pick is
                    // not looked up again on the next Enter or focus loss.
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
        /// The setter mirrors the value into StokTutar; KdvTutar, IskontoTutar, KdvOrani, the three
        /// IskontoOrani properties and BirimFiyati follow the same pattern with their own editors.
        /// </summary>
        public decimal Tutar
        {
            get
            {
                return stoktutarDecimal;
            }
            set
            {
                this.stoktutarDecimal = value;

                StokTutar.EditValue = stoktutarDecimal;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this one writes to no editor, so the subtotal is visible only in
        /// the grid and the totals.
        /// </summary>
        public decimal AraTutar
        {
            get
            {
                return this.aratutarDecimal;
            }
            set
            {
                this.aratutarDecimal = value;


            }
        }

        public decimal KdvTutar
        {
            get
            {
                return this.kdvtutarDecimal;
            }
            set
            {
                this.kdvtutarDecimal = value;

                StokKdvTutari.EditValue = kdvtutarDecimal;
            }
        }

        public decimal IskontoTutar
        {
            get
            {
                return iskontotutarDecimal;
            }
            set
            {
                iskontotutarDecimal = value;

                StokIskontoTutar.EditValue = iskontotutarDecimal;
            }
        }

        /// <summary>
        /// A plain property with no editor sync, so callers set StokMiktar.EditValue themselves
        /// whenever they change it.
        /// </summary>
        public decimal Miktar { get; set; }

        public decimal KdvOrani
        {
            get
            {
                return this.kdvorani;
            }
            set
            {
                this.kdvorani = value;

                StokKdvOrani.EditValue = kdvorani;
            }
        }

        public decimal IskontoOrani1
        {
            get
            {
                return iskontoorani1;
            }
            set
            {
                iskontoorani1 = value;


                StokIskontoOrani1.EditValue = iskontoorani1;
            }
        }

        public decimal IskontoOrani2
        {
            get
            {
                return iskontoorani2;
            }
            set
            {
                iskontoorani2 = value;

                StokIskontoOrani2.EditValue = iskontoorani2;
            }
        }

        public decimal IskontoOrani3
        {
            get
            {
                return iskontoorani3;
            }
            set
            {
                iskontoorani3 = value;


                StokIskontoOrani3.EditValue = iskontoorani3;
            }
        }

        public decimal BirimFiyati
        {
            get
            {
                return birimfiyati;
            }
            set
            {
                birimfiyati = value;


                StokBirimFiyati.EditValue = birimfiyati;
            }
        }


        /// <summary>
        /// Unrounded working values from TutarHesapla; xx_IskontoTutar always equals the rounded
        /// IskontoTutar.
        /// </summary>
        public decimal xx_IskontoTutar { get; set; }
        public decimal xx_KdvTutar
        {
            get; set;
        }

        public decimal xx_Tutar { get; set; }

        /// <summary>
        /// Holds IskontoTutar divided by Miktar as TutarHesapla computes it; zero quantity gives 0.
        /// </summary>
        public decimal IskontoluBirimFiyati { get; set; }
        public void TutarHesapla()
        {
            // Runs only while a stock is picked or a grid row is being edited; otherwise the
            // fields keep what they showed. A Miktar of zero leaves the per-unit values below at
            // zero.
            if (SeciliStok != null || SeciliItemGuid != null)
            {
                // Worked example: Miktar 2, BirimFiyati 50.00, discounts 10, 5 and 0, and KdvOrani
                // 18 give an AraTutar of 100.00.
                AraTutar = decimal.Round(Miktar * BirimFiyati, 2, MidpointRounding.AwayFromZero);

                // The discounts compound, each one applied to what the previous left: 100 → 90 →
                // 85.5 → 85.5, so IskontoTutar is 14.50 and IskontoluBirimFiyati is 7.25.
                decimal iskonto1 = AraTutar - (AraTutar * IskontoOrani1 / 100);
                decimal iskonto2 = iskonto1 - (iskonto1 * IskontoOrani2 / 100);
                decimal iskonto3 = iskonto2 - (iskonto2 * IskontoOrani3 / 100);

                IskontoTutar = decimal.Round(AraTutar - iskonto3, 2, MidpointRounding.AwayFromZero);
                IskontoluBirimFiyati = Miktar == 0 ? 0m : decimal.Round(IskontoTutar / Miktar, 2, MidpointRounding.AwayFromZero);
                xx_IskontoTutar = IskontoTutar;

                // The VAT base is the quantity times the unit price less the per-unit discount:
                // (50 − 7.25) × 18 / 100 × 2 = 15.39.
                xx_KdvTutar = Miktar == 0 ? 0m : ((BirimFiyati - IskontoTutar / Miktar) * KdvOrani / 100) * Miktar;
                KdvTutar = decimal.Round(xx_KdvTutar, 2, MidpointRounding.AwayFromZero);

                // The net after discount plus VAT on it: 85.50 + 15.39 = 100.89 becomes Tutar;
                // xx_Tutar and xx_KdvTutar keep the unrounded figures.
                xx_Tutar = (AraTutar - IskontoTutar) + ((AraTutar - IskontoTutar) * KdvOrani / 100);

                Tutar = decimal.Round(xx_Tutar, 2, MidpointRounding.AwayFromZero);
            }
        }

        private Vw_Stoklar seciliStok;

        /// <summary>
        /// Assigning a stock fills the editors and recalculates the line in add mode; assigning
        /// null clears the editors and disables the add button.
        /// </summary>
        public Vw_Stoklar SeciliStok
        {
            get
            {
                return this.seciliStok;
            }
            set
            {
                // The field is set first so the guard in TutarHesapla sees a selected stock.
                this.seciliStok = value;

                if (SeciliStok != null)
                {

                    StokBarkod.EditValue = SeciliStok.Barcode1;
                    StokAdi.EditValue = SeciliStok.Name;
                    StokKodu.EditValue = SeciliStok.Code;
                    StokBirim.EditValue = SeciliStok.BirimAdi;
                    // Quantity defaults to 1 in both the editor and Miktar, since Miktar does not
                    // update the editor.
                    StokMiktar.EditValue = 1m;
                    Miktar = 1;

                    Fiyat = SeciliStok.Price2;

                    // A stock with no VAT rate is taken with a rate of 0.
                    KdvOrani = decimal.Round(ObjectToDecimalConverter.TryConvertToDecimal(SeciliStok.Vat.GetValueOrDefault()), 2, MidpointRounding.AwayFromZero);

                    // Price2 is treated as VAT-inclusive and the net unit price is backed out of
                    // it. Example: 118 at 18 % gives 118 / 1.18 = 100.00.
                    BirimFiyati = decimal.Round(Fiyat / ((KdvOrani / 100) + 1), 2, MidpointRounding.AwayFromZero);

                    // A fresh pick starts with no line discounts.
                    IskontoOrani1 = 0.00m;
                    IskontoOrani2 = 0.00m;
                    IskontoOrani3 = 0.00m;

                    IskontoluBirimFiyati = 0;
                    TutarHesapla();

                    // This is cleared after the recalculation so a new pick always leaves row-edit
                    // mode and the button reads EKLE.
                    SeciliItemGuid = null;
                    btn_stok_ekle.Content = "EKLE";
                    btn_stok_ekle.IsEnabled = true;
                }
                else
                {
                    // Only the editors are cleared here; the backing numbers keep their values
                    // until the next pick or row edit.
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
                    IskontoluBirimFiyati = 0;
                    StokIskontoTutar.EditValue = null;
                    StokTutar.EditValue = null;
                    btn_stok_ekle.IsEnabled = false;
                }
            }
        }

        private void CariAdi_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            CariSecPopup();
        }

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
        /// This and the other *_obj fields keep an editor's value from GotFocus, so the matching
        /// LostFocus recalculates only when the editor holds something else.
        /// </summary>
        private object birimfiyati_obj;
        private void StokBirimFiyati_LostFocus(object sender, RoutedEventArgs e)
        {
            // The != here compares object references, so any new value object counts as a change
            // even when the number is the same; NullorEmtyCheck must also pass on the new value.
            if (birimfiyati_obj != StokBirimFiyati.EditValue && StokBirimFiyati.EditValue.NullorEmtyCheck())
            {
                // The typed text passes through ParaBasamak before it is converted and rounded to
                // two decimals.
                BirimFiyati = decimal.Round(ObjectToDecimalConverter.TryConvertToDecimal(StokBirimFiyati.Text.ParaBasamak()), 2, MidpointRounding.AwayFromZero);
                TutarHesapla();
            }
        }

        private void StokBirimFiyati_GotFocus(object sender, RoutedEventArgs e)
        {
            birimfiyati_obj = StokBirimFiyati.EditValue;
        }

        /// <summary>
        /// Works in two modes: with a picked stock it appends a new line, and with a grid row under
        /// edit it writes the current values back into that row. The first branch clears both
        /// selections, so at most one branch runs per call.
        /// </summary>
        private void btn_stok_ekle_my_Click(object sender, EventArgs e)
        {
            if (SeciliStok != null)
            {
                FaturaStokListesi ekle = new FaturaStokListesi
                {
                    AraTutar = AraTutar,
                    BirimAdi = SeciliStok.BirimAdi,
                    BirimFiyat = BirimFiyati,
                    IskontoOrani1 = IskontoOrani1,
                    IskontoOrani2 = IskontoOrani2,
                    IskontoOrani3 = IskontoOrani3,
                    IskontoluBirimFiyati = IskontoluBirimFiyati,
                    xx_IskontoTutari = xx_IskontoTutar,
                    IskontoTutari = IskontoTutar,
                    KdvOrani = KdvOrani,
                    xx_KdvTutari = xx_KdvTutar,
                    KdvTutari = KdvTutar,
                    Stok_LogicalRef = SeciliStok.LogicalRef,
                    Hareket_LogicalRef = null,
                    Miktar = Miktar,
                    xx_Tutar = xx_Tutar,
                    Tutar = Tutar,
                    UrunAdi = SeciliStok.Name,
                    UrunKodu = SeciliStok.Code,
                    Guid = Guid.NewGuid()
                };
                // Hareket_LogicalRef is null, so the save path treats this line as a new row.
                faturastoklistesi.Add(ekle);

                GridHesapla();

                // Clearing the stock resets the editors and disables the button, ready for the
                // next barcode.
                SeciliStok = null;

                SeciliItemGuid = null;

                StokBarkod.Focus();
            }

            // Row-edit mode, entered by a grid double-click, which leaves SeciliStok null and sets
            // SeciliItemGuid.
            if (SeciliStok == null && SeciliItemGuid != null)
            {
                // The row is the same object the grid shows, so changing it in place and calling
                // GridHesapla is enough; stock, unit, line reference and Guid stay untouched.
                FaturaStokListesi duzenle = faturastoklistesi.Find(a => a.Guid == SeciliItemGuid);
                duzenle.AraTutar = AraTutar;
                duzenle.BirimFiyat = BirimFiyati;
                duzenle.IskontoOrani1 = IskontoOrani1;
                duzenle.IskontoOrani2 = IskontoOrani2;
                duzenle.IskontoOrani3 = IskontoOrani3;
                duzenle.IskontoluBirimFiyati = IskontoluBirimFiyati;
                duzenle.xx_IskontoTutari = xx_IskontoTutar;
                duzenle.IskontoTutari = IskontoTutar;
                duzenle.KdvOrani = KdvOrani;
                duzenle.xx_KdvTutari = xx_KdvTutar;
                duzenle.KdvTutari = KdvTutar;
                duzenle.Miktar = Miktar;
                duzenle.xx_Tutar = xx_Tutar;
                duzenle.Tutar = Tutar;
                GridHesapla();

                SeciliStok = null;

                StokBarkod.Focus();

                SeciliItemGuid = null;

                btn_stok_ekle.Content = "EKLE";
            }
        }

        /// <summary>
        /// Rebinds and refreshes the grid so changes made in place show up, then recomputes every
        /// total from the list; an empty list gives zeros. With the single line from TutarHesapla
        /// and an invoice discount of 5, the totals are 100.00, 14.50, 80.50, 15.39 and 95.89.
        /// </summary>
        private void GridHesapla()
        {
            grid.ItemsSource = faturastoklistesi;
            grid.RefreshData();
            txt_AraToplam.EditValue = faturastoklistesi.Sum(a => a.AraTutar);
            txt_SatirIskontosu.EditValue = faturastoklistesi.Sum(a => a.xx_IskontoTutari);
            // The invoice discount is taken only from the discounted total; the VAT total is
            // summed from the lines and is not reduced by it.
            txt_IskontoluToplam.EditValue = ObjectToDecimalConverter.TryConvertToDecimal(txt_AraToplam.EditValue) - ObjectToDecimalConverter.TryConvertToDecimal(txt_SatirIskontosu.EditValue) - FaturaIskontosu;
            txt_KdvToplam.EditValue = faturastoklistesi.Sum(a => a.xx_KdvTutari);
            txt_GenelToplam.EditValue = ObjectToDecimalConverter.TryConvertToDecimal(txt_KdvToplam.EditValue) + ObjectToDecimalConverter.TryConvertToDecimal(txt_IskontoluToplam.EditValue);
        }

        private object kdvtutari_obj;

        private void StokKdvTutari_LostFocus(object sender, RoutedEventArgs e)
        {
            // yuz is the percentage scale, 100.
            int yuz = 100;
            if (kdvtutari_obj != StokKdvTutari.EditValue && StokKdvTutari.EditValue.NullorEmtyCheck())
            {
                // Derives the VAT rate from a typed VAT amount on the discounted net, Miktar ×
                // BirimFiyati − IskontoTutar. y − x reduces to amount × 100, which is then divided
                // by that net. Example: net 100.00 and amount 18.00 give 1800 / 100 = 18.
                // A net of zero leaves the rate as it was.
                var x = ((Miktar * BirimFiyati) - ObjectToDecimalConverter.TryConvertToDecimal(StokKdvTutari.Text.ParaBasamak())) * yuz;
                var y = (Miktar * BirimFiyati) * yuz;

                var z = y - x;

                // The divisor is the discounted net on which TutarHesapla computes VAT.
                var bolunen = (Miktar * BirimFiyati) - IskontoTutar;
                if (bolunen == 0)
                    return;

                var sonuc = z / bolunen;

                // The rate is rounded to 2 decimals and the line is recalculated from it.
                KdvOrani = decimal.Round(sonuc, 2, MidpointRounding.AwayFromZero);
                TutarHesapla();
            }
        }


        /// <summary>
        /// Looks up a stock by the barcode typed into StokBarkod and either fills the line or
        /// reports that nothing matched.
        /// </summary>
        private async void stokbul()
        {
            // The text is read on the UI thread before the worker task starts.
            var barkod = StokBarkod.Text;
            Vw_Stoklar stok = null;
            Genel.LoadingPanelOpen();

            await Task.Factory.StartNew(() =>
            {
                // A match in the barcode table gives an ItemsRef; the stock query then accepts
                // either barcode field or that reference, and the first match wins.
                var barkoobj = new BllBarcode().FirstorDefault(x => x.Barcode == barkod);
                var urun_id = barkoobj?.ItemsRef;
                stok = new Bll_Vw_Stoklar().FirstorDefault(a => a.Barcode1 == barkod || a.Barcode2 == barkod || a.LogicalRef == urun_id);
            });

            if (stok != null)
            {
                // The panel closes before SeciliStok is set, since the setter triggers the line
                // recalculation.
                Genel.LoadingPanelClose();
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
        /// Looks up a customer by the code typed into CariKod and selects it only when there is a
        /// single match.
        /// </summary>
        private async void caribul()
        {
            var caricode = CariKod.Text;
            List<Vw_Cariler> cari = null;
            Genel.LoadingPanelOpen();

            await Task.Factory.StartNew(() =>
            {
                cari = new Bll_Vw_Cariler().GetAll_AsNoTracking(a => a.Code == caricode).ToList();
            });

            // Both zero and several matches give the same not-found alert and clear the customer.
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

        /// <summary>
        /// Enter starts a lookup only when the code text has changed since the last pick or lookup.
        /// </summary>
        private void CariKod_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && CariKod.Text.NullorEmtyCheck() && txtcarikodchanced == true)
            {
                // caribul returns at its first await, so the flag is cleared before the lookup
                // finishes; a LostFocus right after Enter therefore does not search a second time.
                caribul();
                txtcarikodchanced = false;
            }
        }

        /// <summary>
        /// Set by every CariKod edit and cleared after each lookup and by a customer pick, so it
        /// marks codes typed by hand.
        /// </summary>
        private bool txtcarikodchanced;

        private void CariKod_LostFocus(object sender, RoutedEventArgs e)
        {
            if (CariKod.Text.NullorEmtyCheck() && txtcarikodchanced == true)
            {
                caribul();
                txtcarikodchanced = false;
            }
        }

        private void CariKod_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            txtcarikodchanced = true;
        }

        /// <summary>
        /// This has no change flag, so each Enter with a barcode runs a new lookup.
        /// </summary>
        private void StokBarkod_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && StokBarkod.Text.NullorEmtyCheck())
            {
                stokbul();
            }
        }

        private object kdvorani_obj;

        private void StokKdvOrani_GotFocus(object sender, RoutedEventArgs e)
        {
            kdvorani_obj = StokKdvOrani.EditValue;
        }

        private void StokKdvOrani_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
        }

        private void StokKdvTutari_GotFocus(object sender, RoutedEventArgs e)
        {
            kdvtutari_obj = StokKdvTutari.EditValue;
        }

        private void StokKdvOrani_LostFocus(object sender, RoutedEventArgs e)
        {
            if (kdvorani_obj != StokKdvOrani.EditValue && StokKdvOrani.EditValue.NullorEmtyCheck())
            {
                // The rate typed here is not rounded, unlike the rate that comes from a stock
                // pick.
                KdvOrani = ObjectToDecimalConverter.TryConvertToDecimal(StokKdvOrani.Text.ParaBasamak());
                TutarHesapla();
            }
        }

        private object miktar_obj;
        private void StokMiktar_GotFocus(object sender, RoutedEventArgs e)
        {
            miktar_obj = StokMiktar.EditValue;
        }

        private void StokMiktar_LostFocus(object sender, RoutedEventArgs e)
        {
            if (miktar_obj != StokMiktar.EditValue && StokMiktar.EditValue.NullorEmtyCheck())
            {
                // Quantity is converted from EditValue, while the price, VAT rate and VAT amount
                // handlers convert the editor text through ParaBasamak.
                Miktar = ObjectToDecimalConverter.TryConvertToDecimal(StokMiktar.EditValue);
                TutarHesapla();
            }
        }

        private object iskontoorani1_obj;
        private void StokIskontoOrani_GotFocus(object sender, RoutedEventArgs e)
        {
            iskontoorani1_obj = StokIskontoOrani1.EditValue;
        }

        /// <summary>
        /// Handles discount 1 through StokIskontoOrani1.
        /// </summary>
        private void StokIskontoOrani_LostFocus(object sender, RoutedEventArgs e)
        {
            if (iskontoorani1_obj != StokIskontoOrani1.EditValue && StokIskontoOrani1.EditValue.NullorEmtyCheck())
            {
                IskontoOrani1 = ObjectToDecimalConverter.TryConvertToDecimal(StokIskontoOrani1.EditValue);
                TutarHesapla();
            }
        }

        /// <summary>
        /// The Guid of the grid row being edited; a non-null value means edit mode, in which the
        /// add button reads DÜZELT and updates that row.
        /// </summary>
        private Guid? SeciliItemGuid;

        /// <summary>
        /// Saves changes to an existing order: the header is reloaded and rewritten, its line rows
        /// are reconciled with the list on a worker thread, and the form is then reset.
        /// </summary>
        private async void SiparisDuzeltme()
        {
            MX_001_ORFICHE siparis = new MX_001_ORFICHE();
            // The editor values are read on the UI thread before the worker task starts.
            var Aciklama = Text.Text;
            var belgeno = BelgeNo.Text;
            var SiparisTarihi = dtSiparisTarihi.DateTime;
            var vadetarihi = VadeTarihi.DateTime;
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                // The header is read again by SiparisId, so the update starts from the stored
                // record rather than from the Siparis view passed in.
                siparis = new BllSiparisler().GetAll_AsNoTracking(a => a.LogicalRef == _siparis.SiparisId).FirstOrDefault();
                var eskibelgeno = siparis.BelgeNo;
                // The header is written first and then passed on, so the line rows link to
                // siparis.LogicalRef.
                siparis = SiparisDuzenle(siparis, belgeno, SiparisTarihi, vadetarihi, SeciliCari, faturastoklistesi, null, Aciklama);
                StokHareketiDuzenle(siparis, Sign.Cikis, SiparisHareketIslemTuru.Siparis, SiparisTarihi, SeciliCari, faturastoklistesi);

            });
            Genel.LoadingPanelClose();
            JalmevexMessageBox.Information("İşlem Tamamlandı");
            // Resetting the customer and stock also clears their editors; the cleared list gives
            // zero totals.
            SeciliCari = null;
            SeciliStok = null;
            faturastoklistesi.Clear();
            GridHesapla();
            StokBarkod.Focus();
            this.BelgeNo.EditValue = null;
            // In popup mode the window closes with DialogResult false.
            if (_ispopup)
            {
                popup.DialogResult = false;
                popup.Close();
            }
        }

        /// <summary>
        /// Saves a new order: the header is inserted, then every line is inserted against it, and
        /// the form is reset in the same way as the update path.
        /// </summary>
        private async void SiparisEkleme()
        {
            MX_001_ORFICHE siparis = new MX_001_ORFICHE();
            var Aciklama = Text.Text;
            var belgeno = BelgeNo.Text;
            var siparistarihi = dtSiparisTarihi.DateTime;
            var vadetarihi = VadeTarihi.DateTime;
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                // The lines are linked through siparis.LogicalRef as it stands after Ekle returns.
                siparis = SiparisOlustur(SiparisBelgeTurleri.Siparis, belgeno, siparistarihi, vadetarihi, SeciliCari, faturastoklistesi, null, Aciklama);
                SiparisStokHareketleriOlustur(siparistarihi, SiparisHareketIslemTuru.Siparis, siparis, SeciliCari, faturastoklistesi, null);
            });
            Genel.LoadingPanelClose();
            JalmevexMessageBox.Information("İşlem Tamamlandı");
            SeciliCari = null;
            SeciliStok = null;
            faturastoklistesi.Clear();
            GridHesapla();
            StokBarkod.Focus();
            this.BelgeNo.EditValue = null;
            if (_ispopup)
            {
                popup.DialogResult = false;
                popup.Close();
            }
        }

        /// <summary>
        /// Reached by the save button or F2. Every missing item goes into one alert; with nothing
        /// missing, an existing order goes to the update path and a new one to the insert path.
        /// </summary>
        private void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            StringBuilder hatalar = new StringBuilder();

            #region kontroller

            // This checks EditValue, while the save paths pass BelgeNo.Text.
            if (this.BelgeNo.EditValue == null)
            {
                hatalar.AppendLine("Lütfen Belge No Giriniz");
            }

            if (SeciliCari == null)
            {
                hatalar.AppendLine("Lütfen Cari Kart Seçiniz");
            }

            if (faturastoklistesi.Count <= 0)
            {
                hatalar.AppendLine("Lütfen Stok Bilgisi Ekleyiniz");
            }

            #endregion kontroller

            if (hatalar.Length > 0)
            {
                JalmevexMessageBox.Alert(hatalar.ToString());
            }
            else
            {
                if(_siparis != null)
                {
                    SiparisDuzeltme();
                }
                else
                {
                    SiparisEkleme();

                }
            }
        }

        /// <summary>
        /// Copies the header fields and totals onto the reloaded order and persists it. Musteri
        /// must be non-null, which the save checks make sure of.
        /// </summary>
        private MX_001_ORFICHE SiparisDuzenle(MX_001_ORFICHE siparis, string BelgeNo, DateTime faturatarihi, DateTime vadetarihi, Vw_Cariler Musteri, List<FaturaStokListesi> FaturaStokListesi, MX_001_Kasa Kasa, string Aciklama)
        {
            siparis.CardRef = Musteri.LogicalRef;
            // A null document number is replaced by one generated with the "SP" prefix.
            siparis.BelgeNo = BelgeNo ?? Genel.FaturaBelgeNoOlustur("SP");
            siparis.SiparisTarihi = faturatarihi;
            siparis.VadeTarihi = vadetarihi;
            siparis.Text = Aciklama;
            siparis.IskontoOran = 0m;
            // The totals use the unrounded xx_ amounts; for the example line, IskontoTutar 14.50,
            // AraToplam 100.00, Kdv 15.39 and NetToplam 100.89. IskontoOran is fixed at 0, and the
            // invoice discount is stored on its own without being taken out of NetToplam.
            siparis.IskontoTutar = FaturaStokListesi.Sum(a => a.xx_IskontoTutari);
            siparis.FaturaIskontoTutar = FaturaIskontosu;
            siparis.AraToplam = FaturaStokListesi.Sum(a => a.AraTutar);
            siparis.Toplam = siparis.AraToplam;
            siparis.Kdv = FaturaStokListesi.Sum(a => a.xx_KdvTutari);
            siparis.NetToplam = FaturaStokListesi.Sum(a => a.xx_Tutar);
            siparis.SlsMan = Genel.AktifKullanici().Name;
            new BllSiparisler().Guncelle(siparis);
            return siparis;
        }
        /// <summary>
        /// Builds a new order header from the form values and list totals, inserts it and returns
        /// it so its lines can be linked.
        /// </summary>
        private MX_001_ORFICHE SiparisOlustur(SiparisBelgeTurleri BelgeTuru, string BelgeNo, DateTime faturatarihi, DateTime vadetarihi, Vw_Cariler Musteri, List<FaturaStokListesi> FaturaStokListesi, MX_001_Kasa Kasa, string Aciklama)
        {
            MX_001_ORFICHE ekle = new MX_001_ORFICHE();
            ekle.CardRef = Musteri.LogicalRef;
            ekle.BelgeNo = BelgeNo ?? Genel.SiparisBelgeNoOlustur();
            ekle.SiparisTarihi = faturatarihi;
            ekle.VadeTarihi = vadetarihi;
            ekle.Text = Aciklama;
            // BelgeTuru is stored as the enum's integer value.
            ekle.BelgeTuru = (int)BelgeTuru;
            ekle.IskontoOran = 0m;
            ekle.IskontoTutar = FaturaStokListesi.Sum(a => a.xx_IskontoTutari);
            ekle.FaturaIskontoTutar = FaturaIskontosu;
            ekle.AraToplam = FaturaStokListesi.Sum(a => a.AraTutar);
            ekle.Toplam = ekle.AraToplam;
            ekle.Kdv = FaturaStokListesi.Sum(a => a.xx_KdvTutari);
            ekle.NetToplam = FaturaStokListesi.Sum(a => a.xx_Tutar);
            ekle.SlsMan = Genel.AktifKullanici().Name;
            // New orders are always inserted with Status false.
            ekle.Status = false;
            new BllSiparisler().Ekle(ekle);
            return ekle;
        }

        /// <summary>
        /// Brings the stored line rows into line with the list. Rows whose reference is in
        /// silinen_faturastoklistesi are deleted, rows still in the list get the edited values, and
        /// list lines with no reference are inserted; stored rows in neither list are left as they
        /// are.
        /// </summary>
        private void StokHareketiDuzenle(MX_001_ORFICHE siparis, Sign Sign, SiparisHareketIslemTuru IslemTuru, DateTime faturatarihi, Vw_Cariler Musteri, List<FaturaStokListesi> FaturaStokListesi)
        {
            var siparishareketleri = new BllSiparisHareketleri().GetAll_AsNoTracking(a => a.OrficheRef == siparis.LogicalRef).ToList();
            foreach (var hareket in siparishareketleri)
            {
                // A removed line is never in the current list as well, because
                // btn_satirsil_my_Click takes it out of faturastoklistesi.
                if (silinen_faturastoklistesi.Any(a => a.Hareket_LogicalRef == hareket.LogicalRef))
                {
                    new BllSiparisHareketleri().Sil(a => a.LogicalRef == hareket.LogicalRef);
                }

                // The update changes date, customer, quantities and amounts only; ItemsRef and
                // IslemTuru on the row stay as stored.
                if (FaturaStokListesi.Any(a => a.Hareket_LogicalRef == hareket.LogicalRef))
                {

                    var item = FaturaStokListesi.Find(a => a.Hareket_LogicalRef == hareket.LogicalRef);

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
                    new BllSiparisHareketleri().Guncelle(hareket);
                }
            }

            // Only lines added during this session have no row reference yet.
            foreach (var faturaurun in FaturaStokListesi.Where(a => a.Hareket_LogicalRef == null))
            {
                MX_001_ORFLINE ekle = new MX_001_ORFLINE();
                ekle.ItemsRef = faturaurun.Stok_LogicalRef;
                ekle.IslemTarihi = faturatarihi;
                ekle.IslemTuru = (int)IslemTuru;
                ekle.AraTutar = faturaurun.AraTutar;
                ekle.OrficheRef = siparis.LogicalRef;
                ekle.CLCardRef = Musteri.LogicalRef;
                ekle.Miktar = faturaurun.Miktar;
                ekle.BirimFiyat = faturaurun.BirimFiyat;
                ekle.IskontoOran1 = faturaurun.IskontoOrani1;
                ekle.IskontoOran2 = faturaurun.IskontoOrani2;
                ekle.IskontoOran3 = faturaurun.IskontoOrani3;
                ekle.IskontoTutar = faturaurun.IskontoTutari;
                ekle.IskontoluBirimFiyati = faturaurun.IskontoluBirimFiyati;
                ekle.Kdv = faturaurun.KdvTutari;
                ekle.Tutar = faturaurun.Tutar;
                ekle.KdvOran = faturaurun.KdvOrani;
                ekle.SlsMan = Genel.AktifKullanici().Name;
                new BllSiparisHareketleri().Ekle(ekle);
            }
        }

        /// <summary>
        /// Inserts one line row for each list entry, with the current user as SlsMan on each row.
        /// </summary>
        public static void SiparisStokHareketleriOlustur(DateTime faturatarihi, SiparisHareketIslemTuru IslemTuru, MX_001_ORFICHE siparis, Vw_Cariler Musteri, List<FaturaStokListesi> FaturaStokListesi, MX_001_Saticilar satisdanismani)
        {
            foreach (var faturaurun in FaturaStokListesi)
            {
                MX_001_ORFLINE ekle = new MX_001_ORFLINE();
                ekle.ItemsRef = faturaurun.Stok_LogicalRef;
                ekle.IslemTarihi = faturatarihi;
                ekle.IslemTuru = (int)IslemTuru;
                ekle.AraTutar = faturaurun.AraTutar;
                ekle.OrficheRef = siparis.LogicalRef;
                ekle.CLCardRef = Musteri.LogicalRef;
                ekle.Miktar = faturaurun.Miktar;
                ekle.BirimFiyat = faturaurun.BirimFiyat;
                ekle.IskontoOran1 = faturaurun.IskontoOrani1;
                ekle.IskontoOran2 = faturaurun.IskontoOrani2;
                ekle.IskontoOran3 = faturaurun.IskontoOrani3;
                ekle.IskontoluBirimFiyati = faturaurun.IskontoluBirimFiyati;
                ekle.IskontoTutar = faturaurun.IskontoTutari;
                ekle.Kdv = faturaurun.KdvTutari;
                ekle.Tutar = faturaurun.Tutar;
                ekle.KdvOran = faturaurun.KdvOrani;
                ekle.SlsMan = Genel.AktifKullanici().Name;
                new BllSiparisHareketleri().Ekle(ekle);
            }
        }

        /// <summary>
        /// Reached by the delete button or DEL. It removes the selected grid row, leaves edit mode
        /// and recomputes the totals.
        /// </summary>
        private void btn_satirsil_my_Click(object sender, EventArgs e)
        {
            FaturaStokListesi listegriditem = grid.SelectedItem as FaturaStokListesi;
            if (listegriditem != null)
            {
                // Only a line that already has a database row is remembered for deletion on save;
                // a line added in this session is simply dropped.
                if (listegriditem.Hareket_LogicalRef != null)
                {
                    silinen_faturastoklistesi.Add(listegriditem);
                }
                faturastoklistesi.Remove(listegriditem);

                SeciliStok = null;

                StokBarkod.Focus();

                SeciliItemGuid = null;

                btn_stok_ekle.Content = "EKLE";

                GridHesapla();
            }
        }

        /// <summary>
        /// Reached by the close button or F3. Confirmation is asked only when the list has lines;
        /// then the popup closes with DialogResult false, or the active tab closes when the page is
        /// not in a popup.
        /// </summary>
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            if (faturastoklistesi.Count > 0)
            {
                bool result = JalmevexMessageBox.Confirm("Fatura İşlemini İptal Etmek İstiyormusunuz?");
                if (result)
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

        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {

        }

        /// <summary>
        /// Loads the selected grid row into the line editors in edit mode so btn_stok_ekle_my_Click
        /// can write the changes back.
        /// </summary>
        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            FaturaStokListesi item = grid.SelectedItem as FaturaStokListesi;
            if (item != null)
            {
                // Clearing the stock first disables the add button and resets the editors, and the
                // next lines then refill them from the row.
                SeciliStok = null;
                StokBarkod.EditValue = null;
                StokAdi.EditValue = item.UrunAdi;
                StokKodu.EditValue = item.UrunKodu;
                StokBirim.EditValue = item.BirimAdi;
                StokMiktar.EditValue = item.Miktar;
                StokBirimFiyati.EditValue = item.BirimFiyat;
                StokKdvOrani.EditValue = item.KdvOrani;
                StokKdvTutari.EditValue = item.KdvTutari;
                StokIskontoOrani1.EditValue = item.IskontoOrani1;
                StokIskontoOrani2.EditValue = item.IskontoOrani2;
                StokIskontoOrani3.EditValue = item.IskontoOrani3;
                StokIskontoTutar.EditValue = item.IskontoTutari;
                StokTutar.EditValue = item.Tutar;
                // A non-null Guid here lets TutarHesapla run with no stock selected.
                SeciliItemGuid = item.Guid;
                btn_stok_ekle.IsEnabled = true;
                btn_stok_ekle.Content = "DÜZELT";

                // The backing properties are set so the recalculation starts from the row's
                // values; their setters write the same values into the editors again.
                BirimFiyati = item.BirimFiyat;
                AraTutar = item.AraTutar;
                KdvOrani = item.KdvOrani;
                KdvTutar = item.KdvTutari;

                IskontoOrani1 = item.IskontoOrani1;
                IskontoOrani2 = item.IskontoOrani2;
                IskontoOrani3 = item.IskontoOrani3;
                IskontoluBirimFiyati = item.IskontoluBirimFiyati;
                IskontoTutar = item.IskontoTutari;
                Miktar = item.Miktar;
                TutarHesapla();
            }
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
        }

        private void button_Click(object sender, RoutedEventArgs e)
        {

        }

        private object iskontoorani2_obj;

        private void StokIskontoOrani2_GotFocus(object sender, RoutedEventArgs e)
        {
            iskontoorani2_obj = StokIskontoOrani2.EditValue;
        }

        private void StokIskontoOrani2_LostFocus(object sender, RoutedEventArgs e)
        {
            if (iskontoorani2_obj != StokIskontoOrani2.EditValue && StokIskontoOrani2.EditValue.NullorEmtyCheck())
            {
                IskontoOrani2 = ObjectToDecimalConverter.TryConvertToDecimal(StokIskontoOrani2.EditValue);
                TutarHesapla();
            }
        }

        private object iskontoorani3_obj;
        private void StokIskontoOrani3_GotFocus(object sender, RoutedEventArgs e)
        {
            iskontoorani3_obj = StokIskontoOrani3.EditValue;
        }

        private void StokIskontoOrani3_LostFocus(object sender, RoutedEventArgs e)
        {
            if (iskontoorani3_obj != StokIskontoOrani3.EditValue && StokIskontoOrani3.EditValue.NullorEmtyCheck())
            {
                IskontoOrani3 = ObjectToDecimalConverter.TryConvertToDecimal(StokIskontoOrani3.EditValue);
                TutarHesapla();
            }
        }

        private object faturaiskontosu_obj;

        private void txt_FaturaIskontosu_GotFocus(object sender, RoutedEventArgs e)
        {
            faturaiskontosu_obj = txt_FaturaIskontosu.EditValue;
        }

        /// <summary>
        /// The invoice-level discount amount, used by GridHesapla and stored on the order header.
        /// </summary>
        public decimal FaturaIskontosu { get; set; }

        private void txt_FaturaIskontosu_LostFocus(object sender, RoutedEventArgs e)
        {
            if (faturaiskontosu_obj != txt_FaturaIskontosu.EditValue && txt_FaturaIskontosu.EditValue.NullorEmtyCheck())
            {
                FaturaIskontosu = ObjectToDecimalConverter.TryConvertToDecimal(txt_FaturaIskontosu.EditValue);
                // Only the totals change here; the line amounts do not depend on this discount.
                GridHesapla();
            }
        }

        /// <summary>
        /// Enter commits the typed value by calling the LostFocus handler directly, since the
        /// editor still has focus, and then adds or updates the line; the other Enter handlers
        /// below follow the same pattern.
        /// </summary>
        private void StokMiktar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                StokMiktar_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokBirimFiyati_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                StokBirimFiyati_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokKdvOrani_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                StokKdvOrani_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokKdvTutari_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                StokKdvTutari_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokIskontoOrani1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                StokIskontoOrani_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokIskontoOrani2_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                StokIskontoOrani2_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokIskontoOrani3_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                StokIskontoOrani3_LostFocus(sender, e);
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        /// <summary>
        /// The amount editors below have no LostFocus handler, so Enter only adds or updates the
        /// line with the values already computed.
        /// </summary>
        private void StokIskontoTutar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokTutar_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokKodu_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btn_stok_ekle_my_Click(sender, e);
            }
        }

        private void StokAdi_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btn_stok_ekle_my_Click(sender, e);
            }
        }
    }
}
