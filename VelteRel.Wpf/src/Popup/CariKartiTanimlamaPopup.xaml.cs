/*
 * Creates or edits a customer card (MX_001_CLCARD) in a popup. On load it hooks ESC to close and
 * F1 to save, generates a code when no card is given or the card has LogicalRef 0, copies a given
 * card into the form through AutoBind, and fills the group combo from a background query. Save
 * checks the Code and Definition_ text, runs the duplicate check whenever a card will be inserted
 * or its code has changed, then routes to Ekle for unsaved cards or Duzelt for stored ones. Both
 * build the model from the form with AutoBind.ModelDoldur and write it on a background task.
 */
using MahApps.Metro.Controls;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for CariKartiTanimlamaPopup.xaml
    /// </summary>
    public partial class CariKartiTanimlamaPopup : UserControl
    {

        /// <summary>
        /// When true, a successful insert offers to clear the form for another card instead of
        /// closing.
        /// </summary>
        private bool TekrarEklensini;
        private JalmevexPopup popup;
        /// <summary>
        /// Null or LogicalRef 0 marks an unsaved card; a card with LogicalRef 0 only prefills the
        /// form and is inserted, not updated.
        /// </summary>
        private MX_001_CLCARD Cari { get; set; }
        public CariKartiTanimlamaPopup(MX_001_CLCARD _cari, bool _tekrar)
        {
            InitializeComponent();
            TekrarEklensini = _tekrar;
            Cari = _cari;
            SmsHaber.IsChecked = true;
            Loaded += CariKartiTanimlamaPopup_Loaded;
            Definition_.Focus();
        }

        /// <summary>
        /// async void, so the Loaded handler does not wait for the groups to arrive.
        /// </summary>
        private async void ComboDoldur()
        {
            List<MX_CLCARDGRUP> gruplistesi = new List<MX_CLCARDGRUP>();
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                gruplistesi = new BllCariGruplari().GetAll_AsNoTracking().ToList();
            });
            GrupRef.ItemsSource = gruplistesi;
            Genel.LoadingPanelClose();
        }
        private async void CariKartiTanimlamaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_kapat_Click;
            // F1 acts as the save shortcut, going through the same checks as the button.
            popup.Press.F1_Press += btn_kaydet_Click;
            if (Cari != null)
            {
                // LogicalRef 0 means the card is not stored yet, so it receives a freshly
                // generated code before its values are copied into the form.
                if (Cari.LogicalRef == 0)
                {
                    Genel.LoadingPanelOpen();
                    string code = "";
                    await Task.Factory.StartNew(() =>
                    {
                        code = Genel.CarikartKodOlustur();
                    });
                    Genel.LoadingPanelClose();
                    Code.EditValue = code;
                }
                CariBilgileriniDoldur();
            }
            else
            {
                Genel.LoadingPanelOpen();
                string code = "";
                await Task.Factory.StartNew(() =>
                {
                    code = Genel.CarikartKodOlustur();
                });
                Genel.LoadingPanelClose();
                Code.EditValue = code;
            }
            ComboDoldur();
        }

        private void CariBilgileriniDoldur()
        {
            AutoBind.ControlDoldur(Cari, content);
        }

        /// <summary>
        /// Collects every problem before showing one alert and returning false. The code lookup
        /// matches any card with that code, including the one being edited, which is why callers
        /// only run it for new cards or changed codes. The phone lookup excludes the card's own
        /// LogicalRef, which is 0 for a new card: editing card 12 with a number stored only on card
        /// 12 passes, while the same number on another card fails.
        /// </summary>
        async Task<bool> KayitKontrol()
        {
            List<MX_001_CLCARD> cari = new List<MX_001_CLCARD>();
            StringBuilder mesaj = new StringBuilder();
            Genel.LoadingPanelOpen();
            // Control text is read into locals on the UI thread because the background lambdas
            // cannot touch the controls.
            var caricode = Code.Text;
            var caritelefon = GsmNumber.Text;
            var cariref = Cari == null ? 0 : Cari.LogicalRef;
            await Task.Factory.StartNew(() =>
            {
                cari = new BllCariKartlar().GetAll_AsNoTracking(a => a.Code == caricode).ToList();
            });
            if (cari.Any())
            {
                mesaj.AppendLine(Code.Text + " Cari Kodu Daha Önce Girilmiştir.");
            }

            // An empty phone number skips the phone check.
            if (!string.IsNullOrEmpty(caritelefon))
            {
                await Task.Factory.StartNew(() =>
                {
                    cari = new BllCariKartlar().GetAll_AsNoTracking(a => a.GsmNumber == caritelefon && a.LogicalRef != cariref).ToList();
                });
                if (cari.Any())
                {
                    mesaj.AppendLine(caritelefon + " Nolu Telefon Daha Önce Girilmiştir.");
                }
            }
            Genel.LoadingPanelClose();

            if (mesaj.Length > 0)
            {
                JalmevexMessageBox.Alert(mesaj.ToString());
                return false;
            }

            return true;
        }

        private async void btn_kaydet_Click(object sender, RoutedEventArgs e)
        {
            // If either check fails, nothing happens and no message is shown.
            if (Code.Text.NullorEmtyCheck() && Definition_.Text.NullorEmtyCheck())
            {

                if (Cari == null)
                {
                    if (await KayitKontrol())
                    {
                        Ekle();
                    }
                }
                else if (Cari != null)
                {
                    // A changed code is rechecked, then inserted if LogicalRef is 0 or updated
                    // otherwise. An unchanged code on a stored card goes straight to Duzelt, so
                    // its phone number is not rechecked.
                    if (Code.Text != Cari.Code)
                    {
                        if (await KayitKontrol())
                        {
                            if (Cari.LogicalRef == 0)
                            {
                                Ekle();
                            }
                            else
                            {
                                Duzelt();
                            }
                        }
                    }
                    else if (Cari.LogicalRef == 0)
                    {
                        if (await KayitKontrol())
                        {
                            Ekle();
                        }
                    }
                    else
                    {
                        Duzelt();

                    }
                }
            }
        }

        /// <summary>
        /// async void: the save handler returns before the update finishes.
        /// </summary>
        private async void Duzelt()
        {
            // Cari is replaced by the model returned from the form, and that model is what gets
            // updated.
            Cari = AutoBind.ModelDoldur<MX_001_CLCARD>(Cari, content);
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                new BllCariKartlar().Guncelle(Cari);
            });
            Genel.LoadingPanelClose();
            JalmevexMessageBox.Information("İşlem Tamamlandı");
            popup.DialogResult = true;
            popup.Close();
        }

        private async void Ekle()
        {
            // Passing null makes AutoBind build a new model from the form rather than filling an
            // existing card.
            MX_001_CLCARD model = AutoBind.ModelDoldur<MX_001_CLCARD>(null, content);
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                new BllCariKartlar().Ekle(model);

            });
            Genel.LoadingPanelClose();

            if (TekrarEklensini)
            {
                bool sonuc = JalmevexMessageBox.Confirm("CARİ KARTI EKLENDİ.\n Başka Bir CARİ KARTI EKlemek İstiyormusunuz?");
                if (sonuc)
                {
                    // Cari is left unchanged, so the next save on the cleared form takes the
                    // insert path again. The new code is generated on the UI thread here.
                    AutoBind.Temizle(content);
                    Code.EditValue = Genel.CarikartKodOlustur();
                    Definition_.Focus();
                }
                else
                {
                    popup.DialogResult = true;
                    popup.Close();
                }
            }
            else
            {
                popup.DialogResult = true;
                popup.Close();
            }

        }

        private void btn_temizle_Click(object sender, RoutedEventArgs e)
        {
            AutoBind.Temizle(content);
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            popup.Close();
        }
    }
}
