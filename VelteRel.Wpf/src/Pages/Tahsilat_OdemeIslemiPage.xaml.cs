/*
 * Records one cash, bank or account (cari) movement of the kind passed to the constructor, either
 * as a new entry or, given an id, by overwriting the stored rows. The constructor fills the combos
 * and collapses every layout item. Loaded then shows only the fields that kind needs and, in edit
 * mode, loads the stored row and its partner on a worker task into the editors. Saving reads the
 * editors on the UI thread. A per-kind method then validates into a shared StringBuilder and
 * writes one or two rows under one document code through the three writer methods, which set
 * OperasyonTamammi for the success path.
 */
using DevExpress.Xpf.Editors.Helpers;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.Enums;
using VelteRel.DAL.MyType;
using VelteRel.Report;
using VelteRel.Wpf.Classes;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Dynamic;
using System.IO.Ports;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TextBox = System.Windows.Controls.TextBox;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for Tahsilat_OdemeIslemiPage.xaml
    /// </summary>
    public partial class Tahsilat_OdemeIslemiPage : UserControl
    {
        /// <summary>
        /// Carries the outcome of a cash collection or payment. Mesaj is set only when validation
        /// fails; on success NakitTahsilat or NakitOdeme fill the amount, document code, time and
        /// account. The save handler then adds balances and texts and hands the object to FisBas as
        /// receipt parameters.
        /// </summary>
        public class TahsilatOdemeResult
        {
            public string Mesaj { get; set; }
            public decimal Tutar { get; set; }
            public string FisNo { get; set; }
            public DateTime Tarih { get; set; }
            public Vw_Cariler Musteri { get; set; }
            public string Aciklama { get; set; }
            /// <summary>
            /// Already formatted with ToPara by the save handler: the account balance read after
            /// saving, minus the amount for a payment and plus it otherwise.
            /// </summary>
            public string SonBakiye { get; set; }
            /// <summary>
            /// The account balance as read after saving, formatted with ToPara, with the amount
            /// neither added nor subtracted.
            /// </summary>
            public string KalanBakiye { get; set; }
            public string Baslik { get; set; }
            public string IslemYapanLabel { get; set; }

        }
        /// <summary>
        /// Pads a label to 16 characters with dots and adds a colon. For example, "Tarih" (5
        /// characters) gets 11 dots and then ":", for 17 characters in all. A label of 16 or more
        /// characters is not cut; it only gets the colon.
        /// </summary>
        public string JalmevexLabelFormat(string str) { return str.PadRight(16, '.') + ":"; }
        /// <summary>
        /// Null means a new entry; otherwise it is the LogicalRef of a stored row to edit. It
        /// switches Loaded from number generation to loading, switches each writer from Ekle to an
        /// update, and is excluded when Loaded looks for the partner row that shares the document
        /// number.
        /// </summary>
        private readonly int? _parametreid;
        /// <summary>
        /// Backing fields for the two selected accounts; they are set through the properties so the
        /// text boxes follow.
        /// </summary>
        Vw_Cariler secilicari1;
        Vw_Cariler secilicari2;
        /// <summary>
        /// Host window, taken in Loaded and null until then. A null here makes Close throw in
        /// btn_kapat_my_Click, which then closes the active tab instead.
        /// </summary>
        JalmevexPopup popup;
        MX_Parameters Parametreler;
        /// <summary>
        /// Copied from Genel when the page loads. FisBas reads its printer switch and printer name,
        /// so a receipt can only print after Loaded has run.
        /// </summary>
        TerminalAyar TerminalAyar;
        /// <summary>
        /// Set to true by each writer method after it stores a row. The save handler shows the
        /// success message, prints and closes only when this is true and no message was collected.
        /// </summary>
        bool OperasyonTamammi;
        /// <summary>
        /// Setting a non-null account writes its Definition_ and ToPara-formatted balance into
        /// txt_cari1. Setting null clears the selection but leaves the box text as it was.
        /// </summary>
        public Vw_Cariler SeciliCari1
        {
            get
            {
                return secilicari1;
            }
            set
            {
                secilicari1 = value;
                if (secilicari1!=null)
                {
                    txt_cari1.Text= secilicari1.Definition_ +" Bakiyesi:"+ secilicari1.Bakiyesi.ToPara();

                }
            }
        }
        /// <summary>
        /// Second account, used only by the account transfer kind and mirrored into txt_cari2 the
        /// same way as SeciliCari1.
        /// </summary>
        public Vw_Cariler SeciliCari2
        {
            get
            {
                return secilicari2;
            }
            set
            {
                secilicari2 = value;
                if (secilicari2 != null)
                {
                    txt_cari2.Text = secilicari2.Definition_ + " Bakiyesi:" + secilicari2.Bakiyesi.ToPara();

                }
            }
        }

        /// <summary>
        /// Chooses both the field layout in Loaded and the writer method in the save handler; it is
        /// assigned in the constructor, before Loaded can run.
        /// </summary>
        public JalmevexIslemTurleri IslemTuru { get; set; }

        /// <summary>
        /// Kept as fields so Loaded can turn stored references back into combo items. SelectedItem
        /// has to be an instance from ItemsSource, so each stored LogicalRef is matched against
        /// these lists. Each list feeds both combos of its kind, and AciklamaListesi stays empty
        /// unless the kind is income or expense.
        /// </summary>
        List<MX_001_Aciklamalar> AciklamaListesi = new List<MX_001_Aciklamalar>();
        IList<MX_001_Bank> BankaListesi = new List<MX_001_Bank>();
        IList<MX_001_Kasa> KasaListesi = new List<MX_001_Kasa>();

        /// <summary>
        /// The lists are filled right after InitializeComponent, because the combos exist only from
        /// then on. Every LayoutItem in cont is collapsed here so Loaded can make visible only the
        /// rows of the chosen kind. The date starts at the current time and is replaced by the
        /// stored date in edit mode.
        /// </summary>
        public Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri islemTuru, int? parametreid = null)
        {
            _parametreid = parametreid;
            InitializeComponent();
            KasaDoldur();
            BankaDoldur();
            AciklamaDoldur(islemTuru);

            IslemTuru = islemTuru;

            // Matches on the runtime type name, so only children whose exact type is LayoutItem
            // are collapsed; other children keep their visibility.
            foreach (var item in cont.Children)
            {
                if (item.GetType().Name=="LayoutItem")
                {
                   DevExpress.Xpf.LayoutControl.LayoutItem layoutItem = (DevExpress.Xpf.LayoutControl.LayoutItem)item;
                    layoutItem.Visibility = Visibility.Collapsed;
                }
            }

            // Field setup needs the host window and the Genel settings, so it runs when the page
            // is loaded rather than here.
            this.Loaded += Tahsilat_OdemeIslemiPage_Loaded;
            tarih.EditValue = DateTime.Now;
        }

        /// <summary>
        /// Only the income kind (Type 2) and the expense kind (Type 1) load descriptions. For every
        /// other kind the list stays empty and the combo gets no items source; only those two kinds
        /// show that combo.
        /// </summary>
        private void AciklamaDoldur(JalmevexIslemTurleri jalmevexIslemTurleri)
        {
            if (jalmevexIslemTurleri == JalmevexIslemTurleri.GenelGelir)
            {
                AciklamaListesi = new BllAciklamalar().GetAll_AsNoTracking(a => a.Type == 2).ToList();
                ComboAciklamaTur.ItemsSource = AciklamaListesi;
            }
            else if (jalmevexIslemTurleri == JalmevexIslemTurleri.GenelGider)
            {
                AciklamaListesi = new BllAciklamalar().GetAll_AsNoTracking(a => a.Type == 1).ToList();
                ComboAciklamaTur.ItemsSource = AciklamaListesi;
            }
        }

        /// <summary>
        /// One query result serves both bank combos, so both offer the same banks and Loaded can
        /// look up either selection in BankaListesi.
        /// </summary>
        private void BankaDoldur()
        {
            BankaListesi = new BllBankalar().GetAll_AsNoTracking();
            ComboBanka1.ItemsSource = BankaListesi;
            ComboBanka2.ItemsSource = BankaListesi;
        }

        private void KasaDoldur()
        {
            KasaListesi = new BllKasalar().GetAll_AsNoTracking();
            ComboKasa1.ItemsSource = KasaListesi;
            ComboKasa2.ItemsSource = KasaListesi;
        }

        /// <summary>
        /// Wires the hot keys (ESC and F3 both close) and takes settings from Genel. Then one
        /// branch per kind reveals the needed layout rows, sets their labels and the page height,
        /// and fills the editors. With an id, it locks the document number, loads the rows on a
        /// worker task behind the loading panel, and copies them in after the await, which resumes
        /// on the UI thread. Without an id, it asks Genel for a new number from the generator that
        /// matches the table the kind writes to.
        /// </summary>
        private async void Tahsilat_OdemeIslemiPage_Loaded(object sender, RoutedEventArgs e)
        {
            // Window.GetWindow returns the window hosting this page; the cast expects a
            // JalmevexPopup, whose Close ends the operation.
            popup = (JalmevexPopup)Window.GetWindow(this);
            var Press = new Wpf.Classes.HotKeyPress();
            this.CommandBindings.AddRange(Press.HotKeyPressList());
            Press.ESC_Press += btn_kapat_my_Click;
            Press.F3_Press += btn_kapat_my_Click;
            Parametreler = Genel.Parametreler;
            TerminalAyar = Genel.TerminalAyar;

            if (IslemTuru == JalmevexIslemTurleri.NakitTahsilat)
            {
                //Musteri Panelimi Aktif hale getiriyorum;
                cari1.Visibility = Visibility.Visible;
                kasa1.Visibility = Visibility.Visible;
                cari1.Label = "Cari:";
                kasa1.Label = "Ödeme Yeri:";
                // Kinds that show two field rows use a height of 330; kinds with a single account
                // row use 300.
                this.Height = 330;
                if (_parametreid!=null)
                {
                    // The document code is the key each writer uses to find the stored rows to
                    // overwrite, so it must not change while editing.
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_KSLINES model = null;
                    Vw_Cariler cari = null;
                    // Database reads run off the UI thread. The lambda captures the locals, and
                    // they are read only after the await, once both queries have finished. The
                    // account is looked up by the movement's CardRef, so the second query needs
                    // the first one's result.
                    await Task.Factory.StartNew(() =>
                   {
                       model = new BllKasaHareketleri().FirstorDefault(a=>a.LogicalRef==_parametreid);
                       cari = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == model.CardRef);
                   });
                    Genel.LoadingPanelClose();

                    // Assigned through the property so txt_cari1 shows the account and its current
                    // balance.
                    SeciliCari1 = cari;
                    BelgeNo.EditValue = model.BelgeNo;
                    // Matches the stored KasaRef against the cached list; a cash box absent from
                    // the list leaves the combo empty.
                    ComboKasa1.SelectedItem = KasaListesi.FirstOrDefault(a => a.LogicalRef == model.KasaRef);
                    Price1.EditValue = model.Tutar;
                    tarih.EditValue = model.IslemTarihi;
                    Text.EditValue = model.Text;
                }
                else
                {
                    // New entries get a fresh number from the account-movement generator; the save
                    // method adds the kind's prefix later.
                    BelgeNo.EditValue = Genel.CariHareketBelgeNoOlustur();
                }
            }
            else if (IslemTuru == JalmevexIslemTurleri.NakitOdeme)
            {
                //Musteri Panelimi Aktif hale getiriyorum;
                cari1.Visibility = Visibility.Visible;
                kasa1.Visibility = Visibility.Visible;
                cari1.Label = "Cari:";
                kasa1.Label = "Ödeme Yeri:";
                this.Height = 330;
                // Edit mode loads exactly as for a collection, the cash row by id and then its
                // account; only the direction of the rows written on saving differs.
                if (_parametreid != null)
                {
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_KSLINES model = null;
                    Vw_Cariler cari = null;
                    await Task.Factory.StartNew(() =>
                    {
                        model = new BllKasaHareketleri().FirstorDefault(a => a.LogicalRef == _parametreid);
                        cari = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == model.CardRef);
                    });
                    Genel.LoadingPanelClose();

                    SeciliCari1 = cari;
                    BelgeNo.EditValue = model.BelgeNo;
                    ComboKasa1.SelectedItem = KasaListesi.FirstOrDefault(a => a.LogicalRef == model.KasaRef);
                    Price1.EditValue = model.Tutar;
                    tarih.EditValue = model.IslemTarihi;
                    Text.EditValue = model.Text;
                }
                else
                {
                    BelgeNo.EditValue = Genel.CariHareketBelgeNoOlustur();
                }
            }
            else if (IslemTuru == JalmevexIslemTurleri.BorcDekontu)
            {
                //Musteri Panelimi Aktif hale getiriyorum;
                cari1.Visibility = Visibility.Visible;
                // Debit and credit notes touch only the account table, so only the account row is
                // shown and the page is shorter.
                cari1.Label = "Cari:";
                this.Height = 300;

                if (_parametreid != null)
                {
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_CLFLINE model = null;
                    Vw_Cariler cari = null;
                    await Task.Factory.StartNew(() =>
                    {
                        // Loads from the account movement table. The document number comes from
                        // IslemCode instead of BelgeNo, and no cash box is selected.
                        model = new BLLCariHareketler().FirstorDefault(a => a.LogicalRef == _parametreid);
                        cari = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == model.CLCardRef);
                    });
                    Genel.LoadingPanelClose();

                    SeciliCari1 = cari;
                    BelgeNo.EditValue = model.IslemCode;
                    Price1.EditValue = model.Tutar;
                    tarih.EditValue = model.IslemTarihi;
                    Text.EditValue = model.Text;
                }
                else
                {
                    BelgeNo.EditValue = Genel.CariHareketBelgeNoOlustur();
                }
            }
            else if (IslemTuru == JalmevexIslemTurleri.AlacakDekontu)
            {
                //Musteri Panelimi Aktif hale getiriyorum;
                cari1.Visibility = Visibility.Visible;
                // Same layout and loading as the debit note branch; only the sign used on saving
                // differs.
                cari1.Label = "Cari:";
                this.Height = 300;

                if (_parametreid != null)
                {
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_CLFLINE model = null;
                    Vw_Cariler cari = null;
                    await Task.Factory.StartNew(() =>
                    {
                       model = new BLLCariHareketler().FirstorDefault(a => a.LogicalRef == _parametreid);
                        cari = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == model.CLCardRef);
                    });
                    Genel.LoadingPanelClose();

                    SeciliCari1 = cari;
                    BelgeNo.EditValue = model.IslemCode;
                    Price1.EditValue = model.Tutar;
                    tarih.EditValue = model.IslemTarihi;
                    Text.EditValue = model.Text;
                }
                else
                {
                    BelgeNo.EditValue = Genel.CariHareketBelgeNoOlustur();
                }
            }
            else if (IslemTuru == JalmevexIslemTurleri.KasalarArasiVirman)
            {
                //kasakisminacombobox getir
                kasa1.Visibility = Visibility.Visible;
                kasa2.Visibility = Visibility.Visible;
                kasa1.Label = "Çıkış Ödeme Yeri:";
                kasa2.Label = "Giriş Ödeme Yeri:";
                // The Text editor is disabled and dimmed for a cash transfer, because the save
                // writes descriptions built from the two cash box names instead.
                Text.IsEnabled = false;
                Text.Opacity = 0.3;
                this.Height = 330;
                if (_parametreid!=null)
                {
                    BelgeNo.IsEnabled = false;
                    // Both cash rows are read on the worker task; the second query needs model1's
                    // BelgeNo.
                    Genel.LoadingPanelOpen();
                    MX_001_KSLINES model1 = null;
                    MX_001_KSLINES model2 = null;
                    await Task.Factory.StartNew(() =>
                    {
                       model1 = new BllKasaHareketleri().FirstorDefault(a => a.LogicalRef == _parametreid);
                        // The partner is the other cash row with the same document number. Since
                        // the id may point to either side, model1 is the opened row and model2 the
                        // other, and they fill the first and second cash combos in that order.
                        model2 = new BllKasaHareketleri().FirstorDefault(a => a.BelgeNo == model1.BelgeNo && a.LogicalRef != _parametreid);
                    });
                    Genel.LoadingPanelClose();

                    BelgeNo.EditValue = model1.BelgeNo;
                    ComboKasa1.SelectedItem = KasaListesi.FirstOrDefault(a => a.LogicalRef == model1.KasaRef);
                    ComboKasa2.SelectedItem = KasaListesi.FirstOrDefault(a => a.LogicalRef == model2.KasaRef);
                    Price1.EditValue = model1.Tutar;
                    tarih.EditValue = model1.IslemTarihi;
                    Text.EditValue = model1.Text;
                }
                else
                {
                    // Kinds that touch only cash take their number from the cash movement
                    // generator.
                    BelgeNo.EditValue = Genel.KasaHareketBelgeNoOlustur();
                }
            }
            else if (IslemTuru == JalmevexIslemTurleri.BankayaYatan)
            {
                //kasakisminacombobox getir
                kasa1.Visibility = Visibility.Visible;
                banka1.Visibility = Visibility.Visible;
                kasa1.Label = "Çıkış Kasası:";
                banka1.Label = "Giriş Bankası:";
                this.Height = 330;

                if (_parametreid != null)
                {
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_KSLINES model = null;
                    MX_001_BANKLINE bankamodel = null;
                    await Task.Factory.StartNew(() =>
                    {
                        model = new BllKasaHareketleri().FirstorDefault(a => a.LogicalRef == _parametreid);
                        // The bank row lives in another table, so it is found by document number
                        // alone, with no id exclusion; the first match is used.
                        bankamodel = new BllBankaHareketleri().FirstorDefault(a => a.BelgeNo == model.BelgeNo);
                    });
                    Genel.LoadingPanelClose();

                    BelgeNo.EditValue = model.BelgeNo;
                    ComboKasa1.SelectedItem = KasaListesi.FirstOrDefault(a => a.LogicalRef == model.KasaRef);
                    ComboBanka1.SelectedItem = BankaListesi.FirstOrDefault(a => a.LogicalRef == bankamodel.BankRef);
                    Price1.EditValue = model.Tutar;
                    tarih.EditValue = model.IslemTarihi;
                    Text.EditValue = model.Text;
                }
                else
                {
                    // Kinds that write a bank row take their number from the bank movement
                    // generator.
                    BelgeNo.EditValue = Genel.BankaHareketBelgeNoOlustur();
                }
            }
            else if (IslemTuru == JalmevexIslemTurleri.BankadanCekilen)
            {
                //kasakisminacombobox getir
                banka1.Visibility = Visibility.Visible;
                kasa1.Visibility = Visibility.Visible;
                // Same tables as a bank deposit with the roles reversed in the labels: the bank is
                // the source and the cash box the target.
                banka1.Label = "Çekilen Banka:";
                kasa1.Label = "Giriş Kasası:";
                this.Height = 330;

                if (_parametreid != null)
                {
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_KSLINES model = null;
                    MX_001_BANKLINE bankamodel = null;
                    await Task.Factory.StartNew(() =>
                    {
                        model = new BllKasaHareketleri().FirstorDefault(a => a.LogicalRef == _parametreid);
                        bankamodel = new BllBankaHareketleri().FirstorDefault(a => a.BelgeNo == model.BelgeNo);
                    });
                    Genel.LoadingPanelClose();

                    BelgeNo.EditValue = model.BelgeNo;
                    ComboKasa1.SelectedItem = KasaListesi.FirstOrDefault(a => a.LogicalRef == model.KasaRef);
                    ComboBanka1.SelectedItem = BankaListesi.FirstOrDefault(a => a.LogicalRef == bankamodel.BankRef);
                    Price1.EditValue = model.Tutar;
                    tarih.EditValue = model.IslemTarihi;
                    Text.EditValue = model.Text;
                }
                else
                {
                    BelgeNo.EditValue = Genel.BankaHareketBelgeNoOlustur();
                }
            }
            else if (IslemTuru == JalmevexIslemTurleri.CariVirman)
            {
                cari1.Visibility = Visibility.Visible;
                cari2.Visibility = Visibility.Visible;
                // Unlike the cash and bank transfers, the Text editor stays enabled here and is
                // set back to full opacity.
                Text.IsEnabled = true;
                Text.Opacity = 1;
                cari1.Label = "Borçlu Cari:";
                cari2.Label = "Alacaklı Cari:";
                this.Height = 330;

                if (_parametreid != null)
                {
                   
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_CLFLINE model1 = null;
                    MX_001_CLFLINE model2 = null;
                    // Inside this block the names cari1 and cari2 refer to these locals rather
                    // than to the layout items, so the layout items are set before the block.
                    Vw_Cariler cari1 = null;
                    Vw_Cariler cari2 = null;
                    await Task.Factory.StartNew(() =>
                    {
                        model1 = new BLLCariHareketler().FirstorDefault(a => a.LogicalRef == _parametreid);
                        // The partner account row shares IslemCode and has a different LogicalRef.
                        // model1 is the opened row and fills the first account; model2 fills the
                        // second.
                        model2 = new BLLCariHareketler().FirstorDefault(a => a.IslemCode == model1.IslemCode && a.LogicalRef != _parametreid);
                        cari1 = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == model1.CLCardRef);
                        cari2 = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == model2.CLCardRef);
                    });
                    Genel.LoadingPanelClose();

                    BelgeNo.EditValue = model1.IslemCode;
                    SeciliCari1 = cari1;
                    SeciliCari2 = cari2;
                    Price1.EditValue = model1.Tutar;
                    tarih.EditValue = model1.IslemTarihi;
                    Text.EditValue = model1.Text;
                }
                else
                {
                    BelgeNo.EditValue = Genel.CariHareketBelgeNoOlustur();
                }
            }
            else if (IslemTuru == JalmevexIslemTurleri.BankaVirman)
            {
                //kasakisminacombobox getir
                banka1.Visibility = Visibility.Visible;
                banka2.Visibility = Visibility.Visible;
                banka1.Label = "Aktaran Banka:";
                banka2.Label = "Aktarılan Banka:";
                // Disabled as for the cash transfer, since both bank rows get descriptions built
                // from the bank names.
                Text.IsEnabled = false;
                Text.Opacity = 0.3;
                this.Height = 330;

                if (_parametreid != null)
                {
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_BANKLINE model1 = null;
                    MX_001_BANKLINE model2 = null;
                    await Task.Factory.StartNew(() =>
                    {
                        model1 = new BllBankaHareketleri().FirstorDefault(a => a.LogicalRef == _parametreid);
                        // Same partner rule as the cash transfer (same BelgeNo, other LogicalRef),
                        // applied within the bank movement table.
                        model2 = new BllBankaHareketleri().FirstorDefault(a => a.BelgeNo == model1.BelgeNo && a.LogicalRef != _parametreid);
                    });
                    Genel.LoadingPanelClose();

                    BelgeNo.EditValue = model1.BelgeNo;
                    ComboBanka1.SelectedItem = BankaListesi.FirstOrDefault(a => a.LogicalRef == model1.BankRef);
                    ComboBanka2.SelectedItem = BankaListesi.FirstOrDefault(a => a.LogicalRef == model2.BankRef);
                    Price1.EditValue = model1.Tutar;
                    tarih.EditValue = model1.IslemTarihi;
                    Text.EditValue = model1.Text;
                }
                else
                {
                    BelgeNo.EditValue = Genel.BankaHareketBelgeNoOlustur();
                }
            }
            else if (IslemTuru == JalmevexIslemTurleri.GenelGelir)
            {
                //kasakisminacombobox getir
                aciklamatur.Visibility = Visibility.Visible;
                // Income and expense show the description type combo, whose items AciklamaDoldur
                // filtered by kind in the constructor.
                kasa1.Visibility = Visibility.Visible;
                aciklamatur.Label = "Gelir Türü:";
                kasa1.Label = "Kasa:";
                this.Height = 330;
                if (_parametreid != null)
                {
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_KSLINES model = null;
                    await Task.Factory.StartNew(() =>
                    {
                        model = new BllKasaHareketleri().FirstorDefault(a => a.LogicalRef == _parametreid);
                    });
                    Genel.LoadingPanelClose();

                    BelgeNo.EditValue = model.BelgeNo;
                    ComboKasa1.SelectedItem = KasaListesi.FirstOrDefault(a => a.LogicalRef == model.KasaRef);
                    // The stored AciklamaRef is matched against the filtered list, so a row whose
                    // description type is not of this kind leaves the combo empty.
                    ComboAciklamaTur.SelectedItem = AciklamaListesi.FirstOrDefault(a => a.LogicalRef == model.AciklamaRef);
                    Price1.EditValue = model.Tutar;
                    tarih.EditValue = model.IslemTarihi;
                    Text.EditValue = model.Text;
                }
                else
                {
                    BelgeNo.EditValue = Genel.KasaHareketBelgeNoOlustur();
                }
            }
            else if (IslemTuru == JalmevexIslemTurleri.GenelGider)
            {
                //kasakisminacombobox getir
                aciklamatur.Visibility = Visibility.Visible;
                // Mirrors the income branch with the expense label; the save writes an outgoing
                // cash row instead of an incoming one.
                kasa1.Visibility = Visibility.Visible;
                aciklamatur.Label = "Gider Türü:";
                kasa1.Label = "Kasa:";
                this.Height = 330;

                if (_parametreid != null)
                {
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_KSLINES model = null;
                    await Task.Factory.StartNew(() =>
                    {
                        model = new BllKasaHareketleri().FirstorDefault(a => a.LogicalRef == _parametreid);
                    });
                    Genel.LoadingPanelClose();

                    BelgeNo.EditValue = model.BelgeNo;
                    ComboKasa1.SelectedItem = KasaListesi.FirstOrDefault(a => a.LogicalRef == model.KasaRef);
                    ComboAciklamaTur.SelectedItem = AciklamaListesi.FirstOrDefault(a => a.LogicalRef == model.AciklamaRef);
                    Price1.EditValue = model.Tutar;
                    tarih.EditValue = model.IslemTarihi;
                    Text.EditValue = model.Text;
                }
                else
                {
                    BelgeNo.EditValue = Genel.KasaHareketBelgeNoOlustur();
                }

            }
            else if (IslemTuru == JalmevexIslemTurleri.GelenHavale_EFT)
            {
                cari1.Visibility = Visibility.Visible;
                banka1.Visibility = Visibility.Visible;
                cari1.Label = "Gönderen Cari:";
                banka1.Label = "Alıcı Banka:";
                // Only the two money-transfer kinds resize the host window as well as the page.
                popup.Height = 380;
                this.Height = 330;

                if (_parametreid != null)
                {
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_BANKLINE model = null;
                    Vw_Cariler cari = null;
                    await Task.Factory.StartNew(() =>
                    {
                        // Edit mode reads the bank row by id, then its account through CardRef,
                        // since the bank row itself carries the account reference.
                        model = new BllBankaHareketleri().FirstorDefault(a => a.LogicalRef == _parametreid);
                        cari = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == model.CardRef);
                    });
                    Genel.LoadingPanelClose();

                    SeciliCari1 = cari;
                    BelgeNo.EditValue = model.BelgeNo;
                    ComboBanka1.SelectedItem = BankaListesi.FirstOrDefault(a => a.LogicalRef == model.BankRef);
                    Price1.EditValue = model.Tutar;
                    tarih.EditValue = model.IslemTarihi;
                    Text.EditValue = model.Text;
                }
                else
                {
                    BelgeNo.EditValue = Genel.BankaHareketBelgeNoOlustur();
                }
            }
            else if (IslemTuru == JalmevexIslemTurleri.GidenHavale_EFT)
            {
                cari1.Visibility = Visibility.Visible;
                banka1.Visibility = Visibility.Visible;
                cari1.Label = "Alıcı Cari:";
                banka1.Label = "Gönderen Banka:";
                // Same as the incoming transfer, with the roles of account and bank swapped in the
                // labels.
                popup.Height = 380;
                this.Height = 330;

                if (_parametreid != null)
                {
                    BelgeNo.IsEnabled = false;
                    Genel.LoadingPanelOpen();
                    MX_001_BANKLINE model = null;
                    Vw_Cariler cari = null;
                    await Task.Factory.StartNew(() =>
                    {
                       model = new BllBankaHareketleri().FirstorDefault(a => a.LogicalRef == _parametreid);
                        cari = new Bll_Vw_Cariler().FirstorDefault(a => a.LogicalRef == model.CardRef);
                    }); 
                    Genel.LoadingPanelClose();

                    SeciliCari1 = cari;
                    BelgeNo.EditValue = model.BelgeNo;
                    ComboBanka1.SelectedItem = BankaListesi.FirstOrDefault(a => a.LogicalRef == model.BankRef);
                    Price1.EditValue = model.Tutar;
                    tarih.EditValue = model.IslemTarihi;
                    Text.EditValue = model.Text;
                }
                else
                {
                    BelgeNo.EditValue = Genel.BankaHareketBelgeNoOlustur();
                }

            }



        }
        private void ButtonEdit_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// ESC, F3 and a successful save all end here. Close is tried first; any exception from it,
        /// including popup still being null, makes the handler close the active tab through Genel
        /// instead.
        /// </summary>
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                popup.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }
        /// <summary>
        /// Writes one account movement row. In edit mode it first loads the stored row with the
        /// same IslemCode and sign; the two rows of an account transfer share a code and are told
        /// apart by their sign. Otherwise it starts from a new row. Every field below is then
        /// overwritten, including the user name and a cleared cash reference, and the row is
        /// updated or inserted. The anonymous object holds the code and sign for the query
        /// expression.
        /// </summary>
        public MX_001_CLFLINE CariHareketOlustur(DateTime tarih,string IslemCode, Vw_Cariler Musteri, CariHareketIslemTuru islemTuru, Sign sign, decimal Tutar,string aciklama)
        {
            var info = new
            {
                IslemCode = IslemCode,
                sign=sign
            };

            // A fresh row is created first and replaced by the stored one in edit mode, so fields
            // not set below, such as LogicalRef, keep their stored values on update.
            MX_001_CLFLINE model = new MX_001_CLFLINE();
            if (_parametreid != null)
            {
                 // The sign is compared as int? in the query but stored as byte? below.
                 model = new BLLCariHareketler().FirstorDefault(a => a.IslemCode == info.IslemCode && a.Sign == (int?)info.sign);
            }
            model.CLCardRef = Musteri.LogicalRef;
            model.IslemCode = info.IslemCode;
            model.IslemTarihi = tarih;
            model.IslemTuru = (byte?)islemTuru;
            model.Sign = (byte?)info.sign;
            model.Tutar = Tutar;
            model.SlsMan = Genel.AktifKullanici().Name;
            model.Text = aciklama;
            // Account rows written here carry no cash box reference, even when a cash row is
            // written alongside them.
            model.KsCardRef = null;

            if (_parametreid != null)
            {
                new BLLCariHareketler().Guncelle(model);
            }
            else
            {
                new BLLCariHareketler().Ekle(model);
            }
            OperasyonTamammi = true;
            return model;
        }
        /// <summary>
        /// Uses the same update-or-insert rule as the account writer, keyed by BelgeNo and sign in
        /// the cash movement table. The cash box is required, since kasa.LogicalRef is read without
        /// a null check. The account and description type are optional and are stored as null when
        /// absent. Updates go through Update rather than Guncelle.
        /// </summary>
        public MX_001_KSLINES KasaHareketiOlustur(DateTime tarih,MX_001_Kasa kasa,string IslemCode, Vw_Cariler Musteri, KasaHareketiIslemTuru islemTuru, Sign sign, decimal Tutar, string aciklama,MX_001_Aciklamalar aciklamatur)
        {
            var info = new
            {
                IslemCode = IslemCode,
                sign = sign
            };

            MX_001_KSLINES model = new MX_001_KSLINES();
            if (_parametreid != null)
            {
                model = new BllKasaHareketleri().FirstorDefault(a => a.BelgeNo == info.IslemCode && a.Sign == (int?)info.sign);
            }
            model.KasaRef = kasa.LogicalRef;
            model.IslemTuru = (int?)islemTuru;
            model.Sign = (byte?)info.sign;
            model.CardRef = Musteri?.LogicalRef;
            model.Tutar = Tutar;
            model.SlsMan = Genel.AktifKullanici().Name;
            model.IslemTarihi = tarih;
            model.Text = aciklama;
            model.BelgeNo = info.IslemCode;
            model.AciklamaRef = aciklamatur?.LogicalRef;
            if (_parametreid != null)
            {
                new BllKasaHareketleri().Update(model);
            }
            else
            {
                new BllKasaHareketleri().Ekle(model);
            }
            OperasyonTamammi = true;
            return model;
        }
        /// <summary>
        /// Keyed the same way in the bank movement table. Bank, cash box and account are all
        /// optional and are stored as null when missing, so a deposit can record its cash box and a
        /// transfer to or from an account can record that account.
        /// </summary>
        public MX_001_BANKLINE BankaHareketiOlustur(DateTime tarih,MX_001_Bank banka,string IslemCode, MX_001_Kasa kasa, Vw_Cariler Musteri, BankaHareketIslemTuru islemTuru, Sign sign, decimal Tutar, string aciklama)
        {
            var info = new
            {
                IslemCode = IslemCode,
                sign = sign
            };

            MX_001_BANKLINE model = new MX_001_BANKLINE();
            if (_parametreid != null)
            {
                model = new BllBankaHareketleri().FirstorDefault(a => a.BelgeNo == info.IslemCode && a.Sign == (int?)info.sign);
            }
            model.KasaRef = kasa?.LogicalRef;
            model.IslemTuru = (int?)islemTuru;
            model.Sign = (byte?)info.sign;
            model.CardRef = Musteri?.LogicalRef;
            model.Tutar = Tutar;
            model.SlsMan = Genel.AktifKullanici().Name;
            model.IslemTarihi = tarih;
            model.Text = aciklama;
            model.BelgeNo = info.IslemCode;
            model.BankRef = banka?.LogicalRef;
            if (_parametreid != null)
            {
                new BllBankaHareketleri().Update(model);
            }
            else
            {
                new BllBankaHareketleri().Ekle(model);
            }
            OperasyonTamammi = true;
            return model;
        }

        /// <summary>
        /// Validation messages join whatever the save handler already put in mesaj, so a missing
        /// document number or amount also stops the write. On success, the account row is written
        /// as outgoing and the cash row as incoming under one code. The result carries a null
        /// Mesaj, which adds nothing when the caller appends it.
        /// </summary>
        private TahsilatOdemeResult NakitTahsilat(StringBuilder mesaj, string belgeno, Vw_Cariler SeciliCari1, decimal tutar, DateTime tarih, MX_001_Kasa kasa, string txt)
        {
            var result = new TahsilatOdemeResult();
            if (SeciliCari1 == null)
            {
                mesaj.AppendLine("Lütfen Cari Seçiniz");
            }
            if (kasa == null)
            {
                mesaj.AppendLine("Lütfen Ödeme Yeri Seçiniz");
            }
            if (mesaj.Length > 0)
            {
                result.Mesaj = mesaj.ToString();
                return result;
            }
            else
            {
                // The prefix is added unless the text already contains it anywhere. For example,
                // "123" becomes "THS123", while a stored "THS123" in edit mode stays as it is,
                // keeping the key the writers search by.
                var islemcode = belgeno.Contains("THS") ? belgeno : "THS" + belgeno;
                CariHareketOlustur(tarih, islemcode, SeciliCari1, CariHareketIslemTuru.NakitTahsilat, Sign.Cikis, tutar, txt);
                KasaHareketiOlustur(tarih, kasa, islemcode, SeciliCari1, KasaHareketiIslemTuru.NakitTahsilat, Sign.Giris, tutar, txt,null);
                result.Tutar = tutar;
                result.FisNo = islemcode;
                // The receipt time is the moment of saving, not the date chosen in the form.
                result.Tarih = DateTime.Now;
                result.Musteri = SeciliCari1;
                return result;
            }

        }
        /// <summary>
        /// Mirror of the collection with the signs swapped: the account row is incoming and the
        /// cash row outgoing, under the ODM prefix.
        /// </summary>
        private TahsilatOdemeResult NakitOdeme(StringBuilder mesaj, string belgeno, Vw_Cariler SeciliCari1, decimal tutar, DateTime tarih, MX_001_Kasa kasa, string txt)
        {
            var result = new TahsilatOdemeResult();

            if (SeciliCari1 == null)
            {
                mesaj.AppendLine("Lütfen Cari Seçiniz");
            }
            if (kasa == null)
            {
                mesaj.AppendLine("Lütfen Ödeme Yeri Seçiniz");
            }
            if (mesaj.Length > 0)
            {
                result.Mesaj = mesaj.ToString();
                return result;
            }
            else
            {
                var islemcode = belgeno.Contains("ODM") ? belgeno : "ODM" + belgeno;
                CariHareketOlustur(tarih, islemcode, SeciliCari1, CariHareketIslemTuru.NakitOdeme, Sign.Giris, tutar, txt);
                KasaHareketiOlustur(tarih, kasa, islemcode, SeciliCari1, KasaHareketiIslemTuru.NakitOdeme, Sign.Cikis, tutar, txt,null);
                result.Tutar = tutar;
                result.FisNo = islemcode;
                result.Tarih = DateTime.Now;
                result.Musteri = SeciliCari1;
                return result;
            }
        }
        /// <summary>
        /// Writes a single incoming account row under the BD prefix and returns the collected text.
        /// An empty result means nothing stopped the write.
        /// </summary>
        private string BorcDekontu(StringBuilder mesaj, string belgeno, Vw_Cariler SeciliCari1, decimal tutar, DateTime tarih, MX_001_Kasa kasa, string txt)
        {
            if (SeciliCari1 == null)
            {
                mesaj.AppendLine("Lütfen Cari Seçiniz");
            }
            if (mesaj.Length > 0)
            {
                return mesaj.ToString();
            }
            else
            {
                var islemcode = belgeno.Contains("BD") ? belgeno : "BD" + belgeno;
        
                CariHareketOlustur(tarih, islemcode, SeciliCari1, CariHareketIslemTuru.BorcDekontu, Sign.Giris, tutar, txt);
                return mesaj.ToString();
            }
        }
        /// <summary>
        /// Same as the debit note, but the single account row is outgoing and prefixed AD.
        /// </summary>
        private string AlacakDekontu(StringBuilder mesaj, string belgeno, Vw_Cariler SeciliCari1, decimal tutar, DateTime tarih, MX_001_Kasa kasa, string txt)
        {
            if (SeciliCari1 == null)
            {
                mesaj.AppendLine("Lütfen Cari Seçiniz");
            }
            if (mesaj.Length > 0)
            {
                return mesaj.ToString();
            }
            else
            {
                var islemcode = belgeno.Contains("AD") ? belgeno : "AD" + belgeno;

                CariHareketOlustur(tarih, islemcode, SeciliCari1, CariHareketIslemTuru.AlacakDekontu, Sign.Cikis, tutar, txt);
                return mesaj.ToString();
            }
        }
        /// <summary>
        /// Both cash boxes are required. It writes an outgoing row on the first box and an incoming
        /// row on the second under one KSV code, each described by the other box's name. For
        /// example, the first row's text is the second box's Name followed by "'e Yapılan Kasa
        /// Virman".
        /// </summary>
        private string KasalarArasiVirman(StringBuilder mesaj, string belgeno, decimal tutar, DateTime tarih, MX_001_Kasa Kasa1, MX_001_Kasa Kasa2, string txt)
        {
            if (Kasa1 == null)
            {
                mesaj.AppendLine("Lütfen Çıkış Ödeme Yeri Seçiniz");
            }
            if (Kasa2 == null)
            {
                mesaj.AppendLine("Lütfen Giriş Ödeme Yeri Seçiniz");
            }
            if (mesaj.Length > 0)
            {
                return mesaj.ToString();
            }
            else
            {
                var islemcode = belgeno.Contains("KSV") ? belgeno : "KSV" + belgeno;

                KasaHareketiOlustur(tarih, Kasa1, islemcode, null, KasaHareketiIslemTuru.KasalarArasiVirman, Sign.Cikis, tutar, Kasa2.Name + "'e Yapılan Kasa Virman",null);
                KasaHareketiOlustur(tarih, Kasa2, islemcode, null, KasaHareketiIslemTuru.KasalarArasiVirman, Sign.Giris, tutar, Kasa1.Name + "'den Yapılan Kasa Virman",null);
                return mesaj.ToString();
            }
        }
        /// <summary>
        /// Only the bank is checked here. The cash row is written first as outgoing, then an
        /// incoming bank row that also records the cash box; both use the BY code.
        /// </summary>
        private string BankayaYatan(StringBuilder mesaj, string belgeno, decimal tutar, DateTime tarih, MX_001_Kasa Kasa1, MX_001_Bank Banka1, string txt)
        {
            if (Banka1 == null)
            {
                mesaj.AppendLine("Lütfen Yatan Banka Seçiniz");
            }
            if (mesaj.Length > 0)
            {
                return mesaj.ToString();
            }
            else
            {
                var islemcode = belgeno.Contains("BY") ? belgeno : "BY" + belgeno;

                KasaHareketiOlustur(tarih,Kasa1, islemcode, null, KasaHareketiIslemTuru.BankayaYatan, Sign.Cikis, tutar, txt,null);
                BankaHareketiOlustur(tarih, Banka1, islemcode, Kasa1, null, BankaHareketIslemTuru.BankaYatan, Sign.Giris, tutar, txt);
                return mesaj.ToString();
            }
        }
        /// <summary>
        /// Reverse of a deposit: an incoming cash row and an outgoing bank row recording the cash
        /// box, under BC. Again, only the bank is checked.
        /// </summary>
        private string BankadanCekilen(StringBuilder mesaj, string belgeno, decimal tutar, DateTime tarih, MX_001_Kasa Kasa1, MX_001_Bank Banka1, string txt)
        {
            if (Banka1 == null)
            {
                mesaj.AppendLine("Lütfen Çekilen Banka Seçiniz");
            }
            if (mesaj.Length > 0)
            {
                return mesaj.ToString();
            }
            else
            {
                var islemcode = belgeno.Contains("BC") ? belgeno : "BC" + belgeno;

                KasaHareketiOlustur(tarih, Kasa1, islemcode, null, KasaHareketiIslemTuru.BankadanCekilen, Sign.Giris, tutar, txt,null);
                BankaHareketiOlustur(tarih, Banka1, islemcode, Kasa1, null, BankaHareketIslemTuru.BankadanCekilen, Sign.Cikis, tutar, txt);
                return mesaj.ToString();
            }
        }
        /// <summary>
        /// The debtor gets an outgoing row and the creditor an incoming one under one CV code. Each
        /// row describes the other account by its Definition_. Because the two rows share the code,
        /// the writer tells them apart by sign in edit mode.
        /// </summary>
        private string CariVirman(StringBuilder mesaj, string belgeno, Vw_Cariler SeciliCari1, Vw_Cariler SeciliCari2, decimal tutar, DateTime tarih, string txt)
        {
            if (SeciliCari1 == null)
                mesaj.AppendLine("Lütfen Borçlu Cari Seçiniz");
            if (SeciliCari2 == null)
                mesaj.AppendLine("Lütfen Alacaklı Cari Seçiniz");

            if (mesaj.Length > 0)
                return mesaj.ToString();
            else
            {
                var islemcode = belgeno.Contains("CV") ? belgeno : "CV" + belgeno;

                CariHareketOlustur(tarih, islemcode, SeciliCari1, CariHareketIslemTuru.CariVirman, Sign.Cikis, tutar, SeciliCari2.Definition_ + "'e Yapılan Cari Virman");
                CariHareketOlustur(tarih, islemcode, SeciliCari2, CariHareketIslemTuru.CariVirman, Sign.Giris, tutar, SeciliCari1.Definition_ + "'den Yapılan Cari Virman");
                return mesaj.ToString();
            }
        }
        /// <summary>
        /// Writes an outgoing row on the sending bank and an incoming row on the receiving one,
        /// under BV. Each row is described by the other bank's name and has no cash box or account.
        /// </summary>
        private string BankaVirman(StringBuilder mesaj, string belgeno, MX_001_Bank Banka1, MX_001_Bank Banka2, decimal tutar, DateTime tarih, string txt)
        {
            if (Banka1 == null)
                mesaj.AppendLine("Lütfen Aktaran Banka Seçiniz");
            if (Banka2 == null)
                mesaj.AppendLine("Lütfen Aktarılan Banka Seçiniz");

            if (mesaj.Length > 0)
                return mesaj.ToString();
            else
            {
                var islemcode = belgeno.Contains("BV") ? belgeno : "BV" + belgeno;

                BankaHareketiOlustur(tarih, Banka1, islemcode, null, null, BankaHareketIslemTuru.BankalarArasiVİrman, Sign.Cikis, tutar, Banka2.Name + "'e Yapılan Banka Virman");
                BankaHareketiOlustur(tarih, Banka2, islemcode, null, null, BankaHareketIslemTuru.BankalarArasiVİrman, Sign.Giris, tutar, Banka1.Name + "'den Yapılan Banka Virman");
                return mesaj.ToString();
            }
        }
        /// <summary>
        /// Has no checks of its own; only the save handler's document number and amount messages
        /// can stop it. It writes one incoming cash row under GG carrying the chosen description
        /// type, which may be null.
        /// </summary>
        private string GenelGelir(StringBuilder mesaj, string belgeno, decimal tutar, DateTime tarih, MX_001_Kasa Kasa1, MX_001_Aciklamalar AciklamaTur, string txt)
        {
            if (mesaj.Length > 0)
                return mesaj.ToString();
            else
            {
                var islemcode = belgeno.Contains("GG") ? belgeno : "GG" + belgeno;

                KasaHareketiOlustur(tarih, Kasa1, islemcode, null, KasaHareketiIslemTuru.GenelGelir, Sign.Giris, tutar, txt, AciklamaTur);
                return mesaj.ToString();
            }
        }
        /// <summary>
        /// Works as income does, but the cash row is outgoing and prefixed GD.
        /// </summary>
        private string GenelGider(StringBuilder mesaj, string belgeno, decimal tutar, DateTime tarih, MX_001_Kasa Kasa1, MX_001_Aciklamalar AciklamaTur, string txt)
        {
            if (mesaj.Length > 0)
                return mesaj.ToString();
            else
            {
                var islemcode = belgeno.Contains("GD") ? belgeno : "GD" + belgeno;

                KasaHareketiOlustur(tarih, Kasa1, islemcode, null, KasaHareketiIslemTuru.GenelGider, Sign.Cikis, tutar, txt, AciklamaTur);
                return mesaj.ToString();
            }
        }
        /// <summary>
        /// The account row is outgoing, as for a cash collection, and the bank row is incoming and
        /// linked to the account. The account row's text names the bank, while the bank row gets
        /// the user's text.
        /// </summary>
        private string GelenHavale_EFT(StringBuilder mesaj, string belgeno, decimal tutar, DateTime tarih, Vw_Cariler SeciliCari1, MX_001_Bank Banka1, string txt)
        {
            if (SeciliCari1 == null)
                mesaj.AppendLine("Lütfen Gönderen Cari Seçiniz");
            if (Banka1 == null)
                mesaj.AppendLine("Lütfen Alıcı Bankayı Seçiniz");

            if (mesaj.Length > 0)
                return mesaj.ToString();
            else
            {
                // The prefix is checked with Contains, as for every kind here; for example, "77"
                // becomes "GELENNHEFT77".
                var islemcode = belgeno.Contains("GELENNHEFT") ? belgeno : "GELENNHEFT" + belgeno;

                CariHareketOlustur(tarih, islemcode, SeciliCari1, CariHareketIslemTuru.Gelen_Havale_EFT, Sign.Cikis, tutar, Banka1.Name + "'e Gelen Havale/EFT");
                BankaHareketiOlustur(tarih, Banka1, islemcode, null, SeciliCari1, BankaHareketIslemTuru.Gelen_Havale_EFT, Sign.Giris, tutar, txt);
                return mesaj.ToString();
            }

        }
        /// <summary>
        /// Writes an incoming account row, as for a cash payment, and an outgoing bank row, with
        /// the texts split as in the incoming case.
        /// </summary>
        private string GidenHavale_EFT(StringBuilder mesaj, string belgeno, decimal tutar, DateTime tarih, Vw_Cariler SeciliCari1, MX_001_Bank Banka1, string txt)
        {
            if (SeciliCari1 == null)
                mesaj.AppendLine("Lütfen Alıcı Cari Seçiniz");
            if (Banka1 == null)
                mesaj.AppendLine("Lütfen Gönderen Bankayı Seçiniz");

            if (mesaj.Length > 0)
                return mesaj.ToString();
            else
            {
                var islemcode = belgeno.Contains("GIDENHEFT") ? belgeno : "GIDENHEFT" + belgeno;

                CariHareketOlustur(tarih, islemcode, SeciliCari1, CariHareketIslemTuru.Giden_Havale_EFT, Sign.Giris, tutar, Banka1.Name + "'den Yapılan Havale/EFT");
                BankaHareketiOlustur(tarih, Banka1, islemcode, null, SeciliCari1, BankaHareketIslemTuru.Giden_Havale_EFT, Sign.Cikis, tutar, txt);
                return mesaj.ToString();
            }
        }

        /// <summary>
        /// The document number and amount checks go into mesaj without returning, so the per-kind
        /// method sees them and skips writing. Every control value is read before the worker task,
        /// since WPF controls may only be touched from the UI thread; the kind's method then runs
        /// off that thread. Any exception from the task is rethrown at the await and lands in the
        /// catch, which closes the loading panel and shows the message.
        /// </summary>
        private async void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            StringBuilder mesaj = new StringBuilder();

            if (BelgeNo.EditValue == null)
            {
                mesaj.AppendLine("Lütfen Belge No Giriniz");
            }

            if (Price1.EditValue == null || Price1.Text == "0")
            {
                mesaj.AppendLine("Lütfen Tutar Giriniz");
            }
            string donenmesaj = "";
            TahsilatOdemeResult TahsilatOdemeResult = null;
            try
            {
                // Convert.ToDecimal of null gives 0, so a missing amount still converts; the
                // message added above is what blocks the write.
                var tutar = Convert.ToDecimal(Price1.EditValue);
                DateTime tarihh = ObjectToDateTimeConverter.TryConvertToDateTime(tarih.EditValue);
                var kasa1 = (MX_001_Kasa)ComboKasa1.SelectedItem;
                var kasa2 = (MX_001_Kasa)ComboKasa2.SelectedItem;
                var banka1 = (MX_001_Bank)ComboBanka1.SelectedItem;
                var banka2 = (MX_001_Bank)ComboBanka2.SelectedItem;
                var aciklamatur = (MX_001_Aciklamalar)ComboAciklamaTur.SelectedItem;
                string txt = Text.EditValue?.ToString();
                // The typed text is used as the document number; each kind's method adds its own
                // prefix to it.
                string belgeno = BelgeNo.Text;
                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {

                    if (IslemTuru == JalmevexIslemTurleri.NakitTahsilat)
                    {
                        TahsilatOdemeResult = NakitTahsilat(mesaj, belgeno, SeciliCari1, tutar, tarihh, kasa1, txt);
                        // Only the two cash kinds return a result object. Its Mesaj is null on
                        // success, so appending it leaves donenmesaj empty.
                        donenmesaj += TahsilatOdemeResult.Mesaj;
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.NakitOdeme)
                    {
                        TahsilatOdemeResult = NakitOdeme(mesaj, belgeno, SeciliCari1, tutar, tarihh, kasa1, txt);
                        donenmesaj += TahsilatOdemeResult.Mesaj;
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.BorcDekontu)
                    {
                        // The other kinds return their message text directly and leave
                        // TahsilatOdemeResult null.
                        donenmesaj += BorcDekontu(mesaj, belgeno, SeciliCari1, tutar, tarihh, kasa1, txt);
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.AlacakDekontu)
                    {
                        donenmesaj += AlacakDekontu(mesaj, belgeno, SeciliCari1, tutar, tarihh, kasa1, txt);
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.KasalarArasiVirman)
                    {
                        donenmesaj += KasalarArasiVirman(mesaj, belgeno, tutar, tarihh, kasa1, kasa2, txt);
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.BankayaYatan)
                    {
                        donenmesaj += BankayaYatan(mesaj, belgeno, tutar, tarihh, kasa1, banka1, txt);
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.BankadanCekilen)
                    {
                        donenmesaj += BankadanCekilen(mesaj, belgeno, tutar, tarihh, kasa1, banka1, txt);
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.CariVirman)
                    {
                        donenmesaj += CariVirman(mesaj, belgeno, SeciliCari1, SeciliCari2, tutar, tarihh, txt);
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.BankaVirman)
                    {
                        donenmesaj += BankaVirman(mesaj, belgeno, banka1, banka2, tutar, tarihh, txt);
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.GenelGelir)
                        {
                        donenmesaj += GenelGelir(mesaj, belgeno, tutar, tarihh, kasa1, aciklamatur, txt);
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.GenelGider)
                    {
                        donenmesaj += GenelGider(mesaj, belgeno, tutar, tarihh, kasa1, aciklamatur, txt);
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.GidenHavale_EFT)
                    {
                        donenmesaj += GidenHavale_EFT(mesaj, belgeno, tutar, tarihh, SeciliCari1, banka1, txt);
                    }
                    else if (IslemTuru == JalmevexIslemTurleri.GelenHavale_EFT)
                    {
                        donenmesaj += GelenHavale_EFT(mesaj, belgeno, tutar, tarihh, SeciliCari1, banka1, txt);
                    }
                });
  
                // donenmesaj holds the whole mesaj text, including the save handler's own
                // messages, because each method returns mesaj.ToString().
                if (donenmesaj.Length > 0)
                {
                    JalmevexMessageBox.Alert(donenmesaj);
                }
                else
                {
                    // Success path: nothing was collected and at least one writer ran.
                    if (OperasyonTamammi)
                    {
                        JalmevexMessageBox.Information("İşlem Tamamlandı");
                        // A result object exists only for collections and payments, so the other
                        // kinds skip the receipt.
                        if (TahsilatOdemeResult!=null)
                        {
                            // Reloads the account after saving to get its current balance for the
                            // receipt.
                            var mevcut_musteri = new Bll_Vw_Cariler().GetAll_AsNoTracking_Top(a => a.LogicalRef == TahsilatOdemeResult.Musteri.LogicalRef).FirstOrDefault();
                            if (IslemTuru == JalmevexIslemTurleri.NakitOdeme)
                            {
                                // With a read balance of 500 and an amount of 100, a payment gives
                                // SonBakiye 400 and a collection gives 600, while KalanBakiye is
                                // 500 in both cases; each value is formatted with ToPara.
                                TahsilatOdemeResult.SonBakiye = (mevcut_musteri.Bakiyesi - tutar).ToPara();
                            }
                            else
                            {
                                TahsilatOdemeResult.SonBakiye = (mevcut_musteri.Bakiyesi + tutar).ToPara();
                            }
                            TahsilatOdemeResult.KalanBakiye = mevcut_musteri.Bakiyesi.ToPara();
                            if (IslemTuru == JalmevexIslemTurleri.NakitTahsilat)
                            {
                                TahsilatOdemeResult.IslemYapanLabel = "Tahsil Eden";
                                // Both cash kinds print the same report; only the title, the text
                                // and the operator label differ.
                                TahsilatOdemeResult.Aciklama = "Yukarıda tutarı yazılı olan bedel tarafımdan tahsil edilmiştir.";
                                TahsilatOdemeResult.Baslik = "Tahsilat Makbuzu";
                                FisBas(TahsilatOdemeResult);
                            }
                            else if (IslemTuru == JalmevexIslemTurleri.NakitOdeme)
                            {
                                TahsilatOdemeResult.IslemYapanLabel = "Ödeme Yapan";
                                TahsilatOdemeResult.Aciklama = "Yukarıda tutarı yazılı olan bedel tarafımdan ödeme yapılmıştır.";
                                TahsilatOdemeResult.Baslik = "Ödeme Makbuzu";
                                FisBas(TahsilatOdemeResult);
                            }
                        }
                        // FisBas is async void, so this close runs without waiting for the receipt
                        // task to finish.
                        btn_kapat_my_Click(sender, e);
                    }
                }
                // The loading panel is closed on both the normal and the error path.
                Genel.LoadingPanelClose();
            }
            catch (Exception ee)
            {
                Genel.LoadingPanelClose();
                JalmevexMessageBox.Alert("Hatalar Oluştu \n" + ee.Message);
            }


        }
        /// <summary>
        /// Does nothing unless the terminal's receipt printer switch is on. The report parameters
        /// are filled and the document is built on a worker task. Back on the UI thread, an empty
        /// printer name opens a preview dialog, and any other name prints directly to that printer.
        /// Any error is shown as an alert.
        /// </summary>
        public async void FisBas(TahsilatOdemeResult Result)
        {
            if (TerminalAyar.FisYaziciAktifMi)//fisaktif==1ysa
            {
                try
                {
                    TahsilatOdemeMakbuzuReport fis = new TahsilatOdemeMakbuzuReport();
                    Genel.LoadingPanelOpen();
                    await Task.Factory.StartNew(() =>
                    {
                        fis.PrinterName = TerminalAyar.FisYazici;//yazical isminieal
                        fis.Parameters["Tarih"].Value = Result.Tarih;
                        fis.Parameters["Aciklama"].Value = Result.Aciklama;
                        fis.Parameters["FisNo"].Value = Result.FisNo;
                        // Musteri is read here, which works because the save handler calls FisBas
                        // only with collection and payment results, and those carry the validated
                        // account.
                        fis.Parameters["Musteri"].Value = Result.Musteri.Definition_.ToUpper();
                        fis.Parameters["TahsilEdilen"].Value = Result.Tutar.ToPara();
                        fis.Parameters["KalanBakiye"].Value = Result.KalanBakiye.ToPara();
                        fis.Parameters["SonBakiye"].Value = Result.SonBakiye.ToPara();
                        fis.Parameters["Baslik"].Value = Result.Baslik;
                        fis.Parameters["Kasiyer"].Value = Genel.AktifKullanici().Name;
                        fis.Parameters["IslemYapanLabel"].Value = Result.IslemYapanLabel;
                        fis.CreateDocument();
                    });
                    Genel.LoadingPanelClose();
                    if (string.IsNullOrEmpty(TerminalAyar.FisYazici))
                    {
                        fis.ShowPreviewDialog();
                    }
                    else
                    {
                        fis.Print();
                    }
                   
                }
                catch (Exception ee)
                {

                    JalmevexMessageBox.Alert(ee.Message);
                }
            }

        }
        /// <summary>
        /// Dims the host window and opens CariKartlariPage modally, seeded with the box's current
        /// text. A true dialog result copies the picked account into SeciliCari1. Any other way of
        /// closing clears the selection, but the box text stays unchanged because the setter only
        /// writes non-null values. Opacity is restored afterwards.
        /// </summary>
        private void txt_cari1_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            var wname = (JalmevexPopup)Window.GetWindow(this);
            wname.Opacity = 0.9;
            // This local popup hides the page's popup field inside this method.
            JalmevexPopup popup = new JalmevexPopup(new CariKartlariPage(true, false,txt_cari1.Text));
            popup.Baslik = "Cari Kartlar";
            popup.ShowDialog();

            if (popup.DialogResult == true)
            {
                // SeciliVeresiye is the account the picker hands back when it closes with a true
                // result.
                SeciliCari1 = popup.SeciliVeresiye;
            }
            else
            {
                SeciliCari1 = null;
            }
            wname.Opacity = 1;
        }
        /// <summary>
        /// Same picker flow for the second account of an account transfer, writing SeciliCari2 and
        /// txt_cari2.
        /// </summary>
        private void txt_cari2_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            var wname = (JalmevexPopup)Window.GetWindow(this);
            wname.Opacity = 0.9;
            JalmevexPopup popup = new JalmevexPopup(new CariKartlariPage(true, false,txt_cari2.Text));
            popup.Baslik = "Cari Kartlar";
            popup.ShowDialog();

            if (popup.DialogResult == true)
            {
                SeciliCari2 = popup.SeciliVeresiye;
            }
            else
            {
                SeciliCari2 = null;
            }
            wname.Opacity = 1;
        }


    }
}
