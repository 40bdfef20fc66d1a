/*
 * Lists banks in a grid and lets the user add, edit or delete them. Selecting a row copies the
 * bank into the AktifBanka setter, which mirrors it into three read-out text boxes. Add and edit
 * open a BankaTanimlamaPopup inside a modal JalmevexPopup and reload the grid only when the dialog
 * returns true. Delete is refused while any bank movement still refers to the bank. The Delete,
 * Esc and F3 hotkeys are bound in Loaded.
 */
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Popup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for BankaTanimlamaPage.xaml
    /// </summary>
    public partial class BankaTanimlamaPage : UserControl
    {
        /// <summary>
        /// Backing field for AktifBanka. Assigning it directly skips the text-box update that the
        /// public setter performs.
        /// </summary>
        private MX_001_Bank aktifbanka { get; set; }

        public BankaTanimlamaPage()
        {
            InitializeComponent();
            // The grid is filled synchronously in the constructor, before the page is shown and
            // before Loaded runs.
            ListeDoldur();
            Loaded += BankaTanimlamaPage_Loaded;
        }

        void ListeDoldur()
        {
            // Reads every bank untracked, on the UI thread, and materialises the result with
            // ToList so the grid gets a concrete list.
            var liste = new BllBankalar().GetAll_AsNoTracking().ToList();
            grid.ItemsSource = liste;
            grid.RefreshData();
        }

        private void BankaTanimlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            txt_adi.Focus();
            HotKeyPress Hotkeypress = new HotKeyPress();
            this.CommandBindings.AddRange(Hotkeypress.HotKeyPressList());

            // The Delete key goes through the same handler as the delete button, so it shares that
            // handler's null check and in-use check.
            Hotkeypress.Delete_Press += btn_sil_Click;
            Hotkeypress.ESC_Press += btn_kapat_Click;
            // Esc and F3 both close the active tab, the same as the close button.
            Hotkeypress.F3_Press += btn_kapat_Click;
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            Genel.AktifTabKapat();
        }

        public MX_001_Bank AktifBanka
        {
            get { return aktifbanka; }
            // A null value clears all three boxes. The boxes only show the selection; editing is
            // done in the popup.
            set {
                aktifbanka = value;
                if (aktifbanka != null)
                {
                    txt_adi.Text = aktifbanka.Name;
                    txt_code.Text = aktifbanka.Code;
                    txt_hesapno.Text = aktifbanka.HesapNo;
                }
                else
                {
                    txt_adi.Text = "";
                    txt_code.Text = "";
                    txt_hesapno.Text = "";
                }
             }
        }

        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no bank is selected, for example when Delete is pressed before any
            // row is clicked.
            if (AktifBanka != null)
            {
                var sonuc = JalmevexMessageBox.Confirm("Banka ADI:" + AktifBanka.Name + " <--> Silmek İstiyormusunuz?");
                if (sonuc)
                {
                    Genel.LoadingPanelOpen();
                    var varmi = false;
                    // The in-use query runs on a worker thread. varmi is captured by the lambda
                    // and read after the await, once control is back on the UI thread.
                    await Task.Factory.StartNew(() =>
                    {
                        // A bank counts as in use when any movement's BankRef equals its
                        // LogicalRef.
                        varmi = new BllBankaHareketleri().Any(a => a.BankRef == AktifBanka.LogicalRef);
                    });
                    if (!varmi)
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            new BllBankalar().Sil(a => a.LogicalRef == AktifBanka.LogicalRef);
                        });
                        txt_adi.Text = "";
                        txt_code.Text = "";
                        txt_hesapno.Text = "";
                        txt_code.Focus();
                        btn_sil.IsEnabled = false;
                        btn_duzelt.IsEnabled = false;
                        // The grid is reloaded from the database rather than having one row
                        // removed.
                        ListeDoldur();
                    }
                    else
                    {
                        JalmevexMessageBox.Alert("İlgili Kayıt Banka Hareketlerinde Kullanılmaktadır.Silemezsiniz!");
                    }                   
                    // Both branches reach this line, so the loading panel closes whether the
                    // delete ran or was refused.
                    Genel.LoadingPanelClose();
                }                
            }
        }

        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            // Both buttons are enabled on every selection change. AktifBanka changes only when the
            // new item is an MX_001_Bank, so a null selection keeps the previous bank.
            btn_sil.IsEnabled = true;
            btn_duzelt.IsEnabled = true;
            var se_item = (grid.SelectedItem as MX_001_Bank);
            if (se_item != null)
            {
                AktifBanka = se_item;
            }
        }
        void duzenlePopup()
        {
            if (AktifBanka != null)
            {
                // The page is dimmed while the modal popup is open. ShowDialog blocks until the
                // popup closes, and the opacity is restored afterwards.
                this.Opacity = 0.9;
                var pencere = new JalmevexPopup(new BankaTanimlamaPopup(AktifBanka));
                pencere.Baslik = "Banka Düzenle";
                pencere.ShowDialog();
                // DialogResult is a nullable bool, so only an explicit true triggers a reload; a
                // cancelled or closed popup leaves the grid as it is.
                if (pencere.DialogResult == true)
                {
                    ListeDoldur();
                }
                this.Opacity = 1;
                btn_duzelt.Focus();
            }

        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            duzenlePopup();
        }

        private void btn_yeni_ekle_my_Click(object sender, EventArgs e)
        {
            this.Opacity = 0.9;
            // Passing null instead of AktifBanka puts the shared popup into new-record mode.
            var pencere = new JalmevexPopup(new BankaTanimlamaPopup(null));
            pencere.Baslik = "Banka Tanımla";
            pencere.ShowDialog();
            if (pencere.DialogResult == true)
            {
                ListeDoldur();
            }
            this.Opacity = 1;
            btn_yeni_ekle.Focus();
        }

        private void btn_duzelt_my_Click(object sender, EventArgs e)
        {
            duzenlePopup();
        }
    }
}
