/*
 * Creates or edits a stock card (MX_001_ITEMS) inside a JalmevexPopup window, and can also create
 * a variant under a given parent card. The constructor decides which fields are locked. The Loaded
 * handler hooks ESC/F1 to the popup, fills in a new code or the existing card's values, and then
 * loads the lookup combos on a worker task. Saving goes through KaydetButonu, which collects every
 * validation message before it dispatches. A card with no LogicalRef goes to Ekle and an existing
 * one goes to Duzelt. Both of those write the auto-barcode counter back to the parameters when the
 * card's Barcode1 is the number produced by btn_oto_barkod_Click.
 */
using MahApps.Metro.Controls;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Pages;
using System;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Globalization;
using System.Windows.Input;

namespace VelteRel.Wpf.Popup
{
    public partial class StokKartiTanimlamaPopup : UserControl
    {
        #region PROPERTY

        /// <summary>
        /// The card being edited. Null or a LogicalRef of 0 means the save inserts a new card; any
        /// other LogicalRef means the save updates that card.
        /// </summary>
        private MX_001_ITEMS Urun { get; }
        /// <summary>
        /// When true, Ekle offers to clear the form for another card instead of closing the popup
        /// after a successful insert.
        /// </summary>
        private bool TekrarEklensini;
        /// <summary>
        /// The hosting window. It is assigned only once the control is loaded, so the close and
        /// shortcut handlers depend on Loaded having run first.
        /// </summary>
        private JalmevexPopup popup;
        /// <summary>
        /// Application parameters taken from Genel. They are read for the last barcode number and
        /// written back when an auto barcode is saved.
        /// </summary>
        private MX_Parameters Parametreler;

        #endregion

        #region FUNCTION
        /// <summary>
        /// _tekrar turns on repeat-add mode. _parentUrun, when given, makes the new card a variant
        /// of that stock item.
        /// </summary>
        public StokKartiTanimlamaPopup(MX_001_ITEMS _urun, bool _tekrar = false, Vw_Stoklar _parentUrun = null)
        {
            InitializeComponent();
            TekrarEklensini = _tekrar;
            Parametreler = Genel.Parametreler;
            Urun = _urun;
            parentUrun = _parentUrun;
            this.Loaded += StokKartiTanimlamaPopup_Loaded;
            // Name is the stock-name input control here, which is why it has Text and Focus.
            Name.Focus();
            if (Urun != null)
            {
                // A variant card (ParentId set) cannot change brand, VAT, VAT group, category or
                // unit. Duzelt copies these five values from the parent card down to its variants.
                if (Urun.ParentId != null)
                {
                    #region





                    MarkId.IsEnabled = false;
                    Vat.IsEnabled = false;
                    VatGrupId.IsEnabled = false;
                    CategoriId.IsEnabled = false;
                    BirimId.IsEnabled = false;
                    #endregion
                }
            }

            // Creating a variant under a parent locks the same five inherited fields and starts
            // from the parent's code.
            if (parentUrun != null)
            {
                MarkId.IsEnabled = false;
                Vat.IsEnabled = false;
                VatGrupId.IsEnabled = false;
                CategoriId.IsEnabled = false;
                BirimId.IsEnabled = false;
                Code.Text = parentUrun.Code;
            }

            #region ÖZEL VARYANT TANIMLAMA KISMI

            // The variants button is shown only when Genel.UygulamaID is 4; in every other case it
            // is collapsed.
            if (Genel.UygulamaID == 4)

            {
                btnVaryantlar.Visibility = Visibility.Visible;
            }
            else
            {
                btnVaryantlar.Visibility = Visibility.Collapsed;
            }

            #endregion
        }
        /// <summary>
        /// Runs Genel.StokkartKodOlustur on a worker task while the loading panel is open. The
        /// awaiting caller gets the generated code back on the UI thread.
        /// </summary>
        public async Task<string> KodOlustur()
        {
            string code = "";
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                code = Genel.StokkartKodOlustur();
            });
            Genel.LoadingPanelClose();
            return code;
        }
        /// <summary>
        /// Set only by the constructor. Ekle uses it to give new cards a ParentId, and to refill
        /// the form after a repeat add.
        /// </summary>
        private Vw_Stoklar parentUrun = null;
        /// <summary>
        /// The last number offered by the auto-barcode button. Saving compares Barcode1 with this
        /// value's text to decide whether to store it as the new BarkodlamaNo.
        /// </summary>
        long OtoBarkod = 1;
        private async void StokKartiTanimlamaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // Window.GetWindow returns the hosting window, which is cast directly to
            // JalmevexPopup. The control therefore has to be shown inside that popup type.
            popup = (JalmevexPopup)Window.GetWindow(this);


            #region KISAYOLLAR
            popup.Press.ESC_Press += btn_kapat_Click;
            popup.Press.F1_Press += btn_kaydet_Click;
            #endregion

            if (Urun != null)
            {
                // An item that was passed in but not yet saved gets a freshly generated code. It
                // keeps only the barcode it arrived with, and the rest of its data is not bound to
                // the form.
                if (Urun.LogicalRef == 0)
                {
                    #region KOD OLSUTUR

                    Code.EditValue = await KodOlustur();
                    #endregion
                    Barcode1.EditValue = Urun.Barcode1;
                }
                else
                {
                    UrunBilgileriDoldur();
                }
            }
            else
            {
                Code.EditValue = await KodOlustur();
            }

            // A new variant copies the parent's values into the form but clears both barcodes. If
            // they were kept, the uniqueness check in KaydetButonu would reject the parent's own
            // barcodes.
            if (Urun == null && parentUrun != null)
            {
                AutoBind.ControlDoldur(parentUrun, content);
                Barcode1.Text = "";
                Barcode2.Text = "";
            }

            #region COMBOX DOLDUR
            // Combos are loaded after the form values are filled. ComboDoldur is async void, so
            // Loaded does not wait for it to finish.
            ComboDoldur();
            #endregion

        }

        /// <summary>
        /// Reads all five lookup tables on a worker task, then assigns the ItemsSource properties
        /// after the await, back on the UI thread. The unit list is shared by the main unit and the
        /// sub-unit combo. The definition popups call this again so that newly added entries
        /// appear.
        /// </summary>
        private async void ComboDoldur()
        {
            List<MX_001_VatGroup> vatgruplistesi = new List<MX_001_VatGroup>();
            List<MX_001_Categories> kategorilistesi = new List<MX_001_Categories>();
            List<MX_001_Mark> markalistesi = new List<MX_001_Mark>();
            List<MX_001_Mensei> menseiListesi = new List<MX_001_Mensei>();
            IList<MX_001_Birim> birimlistesi = null;
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                vatgruplistesi = new BllKdvGruplari().GetAll_AsNoTracking().ToList();
                kategorilistesi = new BllKategoriler().GetAll_AsNoTracking().ToList();
                markalistesi = new BllMarkalar().GetAll_AsNoTracking().ToList();
                birimlistesi = new BllBirimler().GetAll_AsNoTracking();
                menseiListesi = new BllMenseiler().GetAll_AsNoTracking().ToList();

            });

            VatGrupId.ItemsSource = vatgruplistesi;
            CategoriId.ItemsSource = kategorilistesi;
            MarkId.ItemsSource = markalistesi;
            BirimId.ItemsSource = birimlistesi;
            AltBirimId1.ItemsSource = birimlistesi;
            MenseiId.ItemsSource = menseiListesi;
            Genel.LoadingPanelClose();
        }

        private void StokKartiTanimlamaPopup_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        private void UrunBilgileriDoldur()
        {
            // Copies the existing card's property values into the matching controls under content.
            AutoBind.ControlDoldur(Urun, content);
        }



        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            popup.Close();
        }

        private void btn_sil_Click(object sender, RoutedEventArgs e)
        {


        }

        /// <summary>
        /// Every failed rule appends a line to dmr, so all problems are reported together and
        /// nothing is saved while any remain. In this method, NullorEmtyCheck returning true means
        /// the field has text, as the empty-name rule shows.
        /// </summary>
        private void KaydetButonu()
        {

            StringBuilder dmr = new StringBuilder();
            if (!Name.Text.NullorEmtyCheck())
            {
                dmr.AppendLine("Stok Adı Boş Geçilemez");
                Name.Focus();
            }

            // A filled Barcode1 must not appear as Barcode1 or Barcode2 of any stock card, nor in
            // the barcode table. For an existing card the check runs only when the barcode differs
            // from the stored one, so the card does not collide with its own saved barcode.
            if (Barcode1.Text.NullorEmtyCheck())
            {
                if (Urun != null)
                {
                    if (Urun.Barcode1 != Barcode1.Text)
                    {

                        #region BARKOD 1 KONTROL
                        // Stokkartlarını Barkodlarını Kontrol hem Barcode Tablosundaki Barkodları KOntrol et
                        var kayitvarsaState1StokKartlari = new BllStokKartlari().Count(a => a.Barcode1 == Barcode1.Text || a.Barcode2 == Barcode1.Text);
                        var kayitvarsaStteBarcodes = new BllBarcode().Count(a => a.Barcode == Barcode1.Text);

                        if (kayitvarsaState1StokKartlari >= 1 || kayitvarsaStteBarcodes >= 1)
                        {
                            dmr.AppendLine(Barcode1.Text + " Barkod Daha Önce Girilmiştir.");
                            Barcode1.Focus();
                        }

                        #endregion

                    }
                }
                else
                {
                    #region BARKOD 1 KONTROL
                    // Stokkartlarını Barkodlarını Kontrol hem Barcode Tablosundaki Barkodları KOntrol et
                    var kayitvarsaState1StokKartlari = new BllStokKartlari().Count(a => a.Barcode1 == Barcode1.Text || a.Barcode2 == Barcode1.Text);
                    var kayitvarsaStteBarcodes = new BllBarcode().Count(a => a.Barcode == Barcode1.Text);

                    if (kayitvarsaState1StokKartlari >= 1 || kayitvarsaStteBarcodes >= 1)
                    {
                        dmr.AppendLine(Barcode1.Text + " Barkod Daha Önce Girilmiştir.");
                        Barcode1.Focus();
                    }

                    #endregion
                }


            }

            // Barcode2 gets the same uniqueness rule as Barcode1, checked against both barcode
            // columns of the stock cards and against the barcode table.
            if (Barcode2.Text.NullorEmtyCheck())
            {
                if (Urun != null)
                {
                    if (Urun.Barcode2 != Barcode2.Text)
                    {

                        #region BARKOD 2 KONTROL
                        // Stokkartlarını Barkodlarını Kontrol hem Barcode Tablosundaki Barkodları KOntrol et
                        var kayitvarsaState1StokKartlari = new BllStokKartlari().Count(a => a.Barcode1 == Barcode2.Text || a.Barcode2 == Barcode2.Text);
                        var kayitvarsaStteBarcodes = new BllBarcode().Count(a => a.Barcode == Barcode2.Text);
                        if (kayitvarsaState1StokKartlari >= 1 || kayitvarsaStteBarcodes >= 1)
                        {
                            dmr.AppendLine(Barcode2.Text + " Barkod Daha Önce Girilmiştir.");
                            Barcode2.Focus();
                        }
                        #endregion

                    }
                }
                else
                {
                    #region BARKOD 2 KONTROL
                    // Stokkartlarını Barkodlarını Kontrol hem Barcode Tablosundaki Barkodları KOntrol et
                    var kayitvarsaState1StokKartlari = new BllStokKartlari().Count(a => a.Barcode1 == Barcode2.Text || a.Barcode2 == Barcode2.Text);
                    var kayitvarsaStteBarcodes = new BllBarcode().Count(a => a.Barcode == Barcode2.Text);
                    if (kayitvarsaState1StokKartlari >= 1 || kayitvarsaStteBarcodes >= 1)
                    {
                        dmr.AppendLine(Barcode2.Text + " Barkod Daha Önce Girilmiştir.");
                        Barcode2.Focus();
                    }
                    #endregion
                }
            }

            // When both barcodes are filled they must differ. Because both are non-empty here,
            // focus always moves to Barcode2.
            if (Barcode1.Text.NullorEmtyCheck() && Barcode2.Text.NullorEmtyCheck())
            {
                if (Barcode1.Text == Barcode2.Text)
                {
                    dmr.AppendLine("Barkod1 ve Barkod2 Farklı Olmalıdır.");
                    if (Barcode1.Text.NullorEmtyCheck())
                    {
                        Barcode2.Focus();
                    }
                    else
                    {
                        Barcode1.Focus();
                    }
                }
            }
            // Purchase and first sale prices are required, and the exact text "0" also counts as
            // missing.
            if (!Price1.Text.NullorEmtyCheck() || Price1.Text == "0")
            {
                dmr.AppendLine("Alış Fiyatı Giriniz..");
            }

            if (!Price2.Text.NullorEmtyCheck() || Price2.Text == "0")
            {
                dmr.AppendLine("Satış Fiyatı 1 Giriniz..");
            }

            // Empty maximum level, minimum level and sub-unit multiplier are given the defaults
            // 9999, 0 and 1. These are written into the fields so the model built from the form
            // carries them.
            if (!MaximumSeviye.Text.NullorEmtyCheck())
            {
                MaximumSeviye.Text = "9999";
            }
            if (!MinumumSeviye.Text.NullorEmtyCheck())
            {
                MinumumSeviye.Text = "0";
            }
            if (!AltBirimCarpan1.Text.NullorEmtyCheck())

            {
                AltBirimCarpan1.Text = "1";
            }
            // Dots are turned into commas before conversion, so "0.5" is read as "0,5". A
            // multiplier of 0 is rejected because Ekle and Duzelt divide Price2 by it, and a
            // decimal division by zero throws.
            if (DevExpress.Xpf.Editors.Helpers.ObjectToDoubleConverter.TryConvertToDouble(AltBirimCarpan1.Text.Replace(".", ",")) == 0)
            {
                dmr.AppendLine("Alt Birim Çarpanı 0 Olamaz.");
            }
            if (dmr.Length != 0)
            {
                JalmevexMessageBox.Alert(dmr.ToString());
            }
            else
            {
                // The dispatch mirrors Loaded: no card, or a card with LogicalRef 0, is inserted;
                // a card with any other LogicalRef is updated.
                if (Urun == null)
                {
                    Ekle();
                }
                else if (Urun != null && Urun.LogicalRef == 0)
                {
                    Ekle();
                }
                else if (Urun != null && Urun.LogicalRef != 0)
                {
                    Duzelt();
                }
            }
        }
        /// <summary>
        /// Also reached through F1, because Loaded subscribes this handler to the popup's F1 key
        /// event.
        /// </summary>
        private void btn_kaydet_Click(object sender, RoutedEventArgs e)
        {

            KaydetButonu();




        }
        /// <summary>
        /// Builds the updated model from the form. It keeps the stored ParentId, recomputes the
        /// unit price, and refreshes FiyatDegisimTarihi only when one of the four prices changed.
        /// After that it saves on a worker task and closes the popup with DialogResult true.
        /// </summary>
        private async void Duzelt()
        {
            MX_001_ITEMS newmodel = new MX_001_ITEMS();
            newmodel = AutoBind.ModelDoldur(Urun, content);
            //ParentId değişme
            newmodel.ParentId = Urun.ParentId;
            // The main-unit price is the sale price divided by the sub-unit multiplier. For
            // example, with Price2 120 and AltBirimCarpan1 12, AnaBirimFiyat becomes 10.
            newmodel.AnaBirimFiyat = newmodel.Price2 / decimal.Parse(newmodel.AltBirimCarpan1.ToString());
            //FiyatDeğiştiyse Değişim Tarihi Güncelle
            if (Urun.Price1 != newmodel.Price1 || Urun.Price2 != newmodel.Price2|| Urun.Price3 != newmodel.Price3|| Urun.Price4 != newmodel.Price4)
            {
                newmodel.FiyatDegisimTarihi = DateTime.Now;
            }
            else
            {
                newmodel.FiyatDegisimTarihi = Urun.FiyatDegisimTarihi;
            }
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                #region GUNCELLE
                new BllStokKartlari().Guncelle(newmodel);
                #endregion


                #region VARYANTLARI VAR MI
                // Every card whose ParentId is this card's LogicalRef receives the VAT, VAT group,
                // category, brand and unit just saved. This is why those fields are locked on
                // variants.
                int urunId = newmodel.LogicalRef;
                List<MX_001_ITEMS> urunler = new BllStokKartlari().GetAll(a => a.ParentId == urunId).ToList();
                foreach (var item in urunler)
                {
                    item.Vat = newmodel.Vat;
                    item.VatGrupId = newmodel.VatGrupId;
                    item.CategoriId = newmodel.CategoriId;
                    item.MarkId = newmodel.MarkId;
                    item.BirimId = newmodel.BirimId;
                    new BllStokKartlari().Update(item);
                }
                #endregion

                if (newmodel.Barcode1 == OtoBarkod.ToString())
                {
                    #region OTO UPDATE
                    MX_Parameters parms = Parametreler;
                    parms.BarkodlamaNo = OtoBarkod;

                    new BllParametreler().Guncelle(parms);


                    #endregion
                }
            });
            Genel.LoadingPanelClose();
            JalmevexMessageBox.Information("İşlem Tamamlandı");
            popup.DialogResult = true;
            popup.Close();
        }
        /// <summary>
        /// Builds a new model from the form, sets its ParentId when a parent was given, and stamps
        /// the price date. It computes the same unit price as Duzelt and inserts the card on a
        /// worker task.
        /// </summary>
        private async void Ekle()
        {
            MX_001_ITEMS model = AutoBind.ModelDoldur<MX_001_ITEMS>(null, content);

            if (parentUrun != null)
            {
                model.ParentId = parentUrun.LogicalRef;
            }
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                model.FiyatDegisimTarihi = DateTime.Now;
                model.AnaBirimFiyat = model.Price2 / decimal.Parse(model.AltBirimCarpan1.ToString());
                #region EKLE
                new BllStokKartlari().Ekle(model);
                #endregion

                if (model.Barcode1 == OtoBarkod.ToString())
                {
                    #region OTO UPDATE
                    MX_Parameters parms = Parametreler;
                    parms.BarkodlamaNo = OtoBarkod;

                    new BllParametreler().Guncelle(parms);


                    #endregion
                }
            });
            Genel.LoadingPanelClose();
            #region MULTIPLE SATIR EKLE
            // In repeat mode a confirmation keeps the popup open. The form is cleared and refilled
            // from the parent without barcodes, or given a new code when there is no parent.
            // Declining closes the popup with DialogResult true.
            if (TekrarEklensini)
            {
                bool sonuc = JalmevexMessageBox.Confirm("STOK KARTI EKLENDİ.\n Başka Bir Stok Kartı EKlemek İstiyormusunuz?");

                if (sonuc)
                {
                    #region TEMIZLE
                    AutoBind.Temizle(content);
                    if (parentUrun != null)
                    {
                        AutoBind.ControlDoldur(parentUrun, content);
                        Barcode1.Text = "";
                        Barcode2.Text = "";
                        Code.Text = parentUrun.Code;
                    }
                    else
                    {
                        // This call generates the code directly on the UI thread and does not open
                        // the loading panel, unlike KodOlustur.
                        Code.EditValue = Genel.StokkartKodOlustur();
                    }
                    Name.Focus();
                    #endregion

                }
                else
                {
                    popup.DialogResult = true;
                    popup.Close();
                }
            }
            else
            {
                #region TEK EKLE
                JalmevexMessageBox.Information("İşlem Tamamlandı");
                popup.DialogResult = true;
                popup.Close();
                #endregion

            }
            #endregion

        }

        /// <summary>
        /// Assigns the same popup field that StokKartiTanimlamaPopup_Loaded assigns.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            popup = (JalmevexPopup)Window.GetWindow(this);


        }

        /// <summary>
        /// Clears every bound control under content, then requests a fresh code, since clearing
        /// also empties the code field.
        /// </summary>
        private async void btn_temizle_Click(object sender, RoutedEventArgs e)
        {

            AutoBind.Temizle(content);
            Code.EditValue = await KodOlustur();

            Name.Focus();
        }

        private void Barcode1_DefaultButtonClick(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The next barcode is the cached BarkodlamaNo plus one, with a null value counted as 0.
        /// The counter itself is advanced only when a card is saved with that barcode.
        /// </summary>
        private async void btn_oto_barkod_Click(object sender, RoutedEventArgs e)
        {
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                OtoBarkod = Parametreler.BarkodlamaNo.GetValueOrDefault() + 1;

            });
            Genel.LoadingPanelClose();
            Barcode1.EditValue = OtoBarkod;
        }



        #endregion

        #region COMBOBOX EKLE

        private void kdv_grup_ekle_OnClick(object sender, RoutedEventArgs e)
        {

        }

        private void VatGrupId_DefaultButtonClick(object sender, RoutedEventArgs e)
        {
            var aa = e.Source;
        }





        /// <summary>
        /// ShowDialog blocks until the definition popup closes, so the combos are reloaded after
        /// any new VAT group has been saved.
        /// </summary>
        private void myButton_Onmy_Click(object sender, EventArgs e)
        {
            KdvGrupTanimlamaPage _KdvGrupTanimlamaPage = new KdvGrupTanimlamaPage(true);
            var _popup = new JalmevexPopup(_KdvGrupTanimlamaPage) { Baslik = "Kdv Grupları Tanımlama" };
            _popup.ShowDialog();
            ComboDoldur();
        }
        private void kdv_ekle_Click(object sender, RoutedEventArgs e)
        {
            KdvGrupTanimlamaPage _KdvGrupTanimlamaPage = new KdvGrupTanimlamaPage(true);
            var _popup = new JalmevexPopup(_KdvGrupTanimlamaPage) { Baslik = "Kdv Grupları Tanımlama" };
            _popup.ShowDialog();
            ComboDoldur();
        }

        /// <summary>
        /// Each definition button follows the same pattern: open the definition page modally, then
        /// reload all combos.
        /// </summary>
        private void birim_ekle_Click(object sender, RoutedEventArgs e)
        {
            var _BirimTanimlamaPage = new BirimTanimlamaPage(true);
            var popup = new JalmevexPopup(_BirimTanimlamaPage) { Baslik = "Birim Tanımlama" };
            popup.ShowDialog();
            ComboDoldur();
        }
        private void marka_ekle_Click(object sender, RoutedEventArgs e)
        {
            var _MarkaTanimlamaPage = new MarkaTanimlamaPage(true);
            var popup = new JalmevexPopup(_MarkaTanimlamaPage) { Baslik = "Birim Tanımlama" };
            popup.ShowDialog();
            ComboDoldur();
        }

        private void kategori_ekle_Click(object sender, RoutedEventArgs e)
        {
            var _KategoriTanimlamaPage = new KategoriTanimlamaPage(true);
            var popup = new JalmevexPopup(_KategoriTanimlamaPage) { Baslik = "Birim Tanımlama" };
            popup.ShowDialog();
            ComboDoldur();
        }
        #endregion

        /// <summary>
        /// Pressing Enter in a price box opens the sale-price calculator, seeded with the purchase
        /// price. Dots become commas and the text is parsed as tr-TR, so "12.5" is read as 12.5.
        /// The calculated price is written back into the box that raised the event.
        /// </summary>
        private void Price_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                JalmevexTextBox _txt = (JalmevexTextBox)sender;
                decimal? alisfiyati = null;
                if (Price1.Text != "")
                    alisfiyati = Decimal.Parse(Price1.Text.Replace(".", ","), System.Globalization.CultureInfo.GetCultureInfo("tr-TR"));

                FiyatUzerindenSatisFiyatiHesaplaPopup _FiyatUzerindenSatisFiyatiHesaplaPopup = new FiyatUzerindenSatisFiyatiHesaplaPopup(alisfiyati);
                _FiyatUzerindenSatisFiyatiHesaplaPopup.ShowDialog();
                _txt.Text = _FiyatUzerindenSatisFiyatiHesaplaPopup.HesaplananFiyat.ToString();

            }
        }

        /// <summary>
        /// The variant editor opens only for a card that was passed in and has no ParentId.
        /// Variants cannot have their own variants, and a missing card shows a message instead.
        /// </summary>
        private void btnVaryantlar_Click(object sender, RoutedEventArgs e)
        {
            if (Urun != null)
            {
                if (!Urun.ParentId.HasValue)
                {
                    StokKartiVaryantModal f = new StokKartiVaryantModal(Urun);
                    f.ShowDialog();
                }
                else
                {
                    MessageBox.Show("Seçtiğiniz ürün başka bir ürüne bağlıdır.");
                }
                
            }
            else
            {
                MessageBox.Show("Varyant eklemek için lütfen önce ürün ekleyin");
            }
        }

        /// <summary>
        /// Opens the country-of-origin definition page modally, then reloads the combos so the new
        /// entry appears in MenseiId.
        /// </summary>
        private void mensei_ekle_Click(object sender, RoutedEventArgs e)
        {
            MenseiTanimlamaPage _MenseiTanimlamaPage = new MenseiTanimlamaPage(true);
            var popup = new JalmevexPopup(_MenseiTanimlamaPage) { Baslik = "Menşei Ülke Tanımlama" };
            popup.ShowDialog();
            ComboDoldur();
        }
    }
}
