/*
 * Creates or edits a single bank record in a popup window. On load it hooks the host's ESC key to
 * close, then either copies the passed bank into the three editors or generates a new code on a
 * background task. Save requires a value in all three editors and rejects a name already held by
 * another bank, ignoring case. It then inserts a new record or updates the passed one on a
 * background task, sets DialogResult to true and closes the host.
 */
using DevExpress.Xpf.Grid;
using MahApps.Metro.Controls;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for BankaTanimlamaPopup.xaml
    /// </summary>
    public partial class BankaTanimlamaPopup : UserControl
    {
        /// <summary>
        /// Null means a new bank is being created; otherwise this instance is edited in place and
        /// handed to the update.
        /// </summary>
        public VelteRel.DAL.MX_001_Bank Banka { get; set; }
        /// <summary>
        /// Assigned on Loaded; the close and save handlers use it, so they must not run before the
        /// control has loaded.
        /// </summary>
        JalmevexPopup popup;

        public BankaTanimlamaPopup(MX_001_Bank _banka)
        {
            Banka = _banka;
            InitializeComponent();
            Loaded += BankaTanimlamaPopup_Loaded;
        }

        void BilgiDoldur()
        {
            Code.EditValue = Banka.Code;
            Name.EditValue = Banka.Name;
            HesapNo.EditValue = Banka.HesapNo;

        }
        /// <summary>
        /// The loading panel stays open until the editors are filled or the generated code has been
        /// written.
        /// </summary>
        private async void BankaTanimlamaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            Genel.LoadingPanelOpen();
            // The host window is only reachable once the control is loaded, and the cast requires
            // the host to be a JalmevexPopup.
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_kapat_my_Click;
            if (Banka != null)
            {
                BilgiDoldur();
            }
            else
            {
                string code = "";
                // Code generation runs off the UI thread; the await resumes on the UI context, so
                // the result can be written to Code.Text directly.
                await Task.Factory.StartNew(() =>
                {
                    code = Genel.BankaKodOlustur();
                });
                Code.Text = code;
            }

            Genel.LoadingPanelClose();
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }
        private async void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            StringBuilder mesaj = new StringBuilder();
            // Only null counts as missing here; an empty string passes this check.
            if (Code.EditValue == null)
            {
                mesaj.AppendLine("Lütfen Code Giriniz");
            }
            if (Name.EditValue == null)
            {
                mesaj.AppendLine("Lütfen İsim Giriniz");
            }
            if (HesapNo.EditValue == null)
            {
                mesaj.AppendLine("Lütfen Hesap No Giriniz");
            }
            if (mesaj.Length != 0)
            {
                JalmevexMessageBox.Alert(mesaj.ToString());
            }
            else
            {
                Genel.LoadingPanelOpen();
                // The name lookup is skipped when editing a bank whose name is unchanged apart
                // from case. For example, renaming "abc" to "ABC" compares equal after ToLower, so
                // no lookup runs; a name owned by another bank shows the alert. A null Banka.Name
                // always leads to the lookup.
                if ((Banka == null || Banka.Name?.ToLower() != Name.EditValue.ToString().ToLower())
                    && new BllBankalar().Any(a => a.Name.ToLower() == Name.EditValue.ToString().ToLower()))
                {
                    // The panel is closed before the alert so it does not remain over the message.
                    Genel.LoadingPanelClose();
                    JalmevexMessageBox.Alert(Name.EditValue?.ToString() + " Daha Önce Kayıtlı");
                }
                else
                {
                    if (Banka == null)
                    {
                        MX_001_Bank bank = new MX_001_Bank();
                        bank.Code = Code.EditValue.ToString();
                        bank.Name = Name.EditValue.ToString();
                        bank.HesapNo = HesapNo.EditValue.ToString();

                        await Task.Factory.StartNew(() =>
                        {
                            new BllBankalar().Ekle(bank);
                        });
                    }
                    else
                    {
                        // The caller's object is overwritten with the editor values before the
                        // update runs.
                        Banka.Code = Code.EditValue.ToString();
                        Banka.Name = Name.EditValue.ToString();
                        Banka.HesapNo = HesapNo.EditValue.ToString();
                        await Task.Factory.StartNew(() =>
                        {
                            new BllBankalar().Guncelle(Banka);
                        });
                    }

                    Genel.LoadingPanelClose();
                    // DialogResult true tells the caller that a record was saved.
                    popup.DialogResult = true;
                    popup.Close();
                }
            }
        }

        private void btn_kaydet_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
