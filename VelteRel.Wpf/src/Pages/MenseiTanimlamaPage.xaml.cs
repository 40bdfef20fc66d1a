/*
 * A WPF page for listing, adding, editing and deleting Mensei records, hosted either in a
 * JalmevexPopup or in a tab. On load it wires hotkeys and fills the grid from BllMenseiler on a
 * background task. Double-clicking a grid row makes that row AktifMensei, which copies its text
 * into the textbox and enables edit and delete. Any selection change clears AktifMensei, so a row
 * must be double-clicked again before it can be edited or deleted. Add rejects names that already
 * exist, ignoring case, and delete is refused while a stock card still refers to the record.
 */
using DevExpress.Xpf.Grid;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelteRel.BLL;
using VelteRel.DAL;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for MenseiTanimlamaPage.xaml
    /// </summary>
    public partial class MenseiTanimlamaPage : UserControl
    {
        /// <summary>
        /// Fixed at construction; decides whether closing ends the popup dialog or closes the
        /// active tab.
        /// </summary>
        private readonly bool _ispopup;
        private JalmevexPopup popup;
        private MX_001_Mensei aktifmensei;
      

        public MenseiTanimlamaPage(bool ispopup)
        {
            _ispopup = ispopup;
            InitializeComponent();
            this.Loaded += MenseiTanimlamaPage_Loaded;
        }

        private void MenseiTanimlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            txt_mensei_adi.Focus();
            if (_ispopup)
            {
                // In popup mode the hosting window must be a JalmevexPopup, or this cast throws.
                popup = (JalmevexPopup)Window.GetWindow(this);
            }

            // Delete runs the delete handler, and both ESC and F3 close the page.
            var hotkey = new HotKeyPress();
            CommandBindings.AddRange(hotkey.HotKeyPressList());
            hotkey.Delete_Press += btn_sil_Click;
            hotkey.ESC_Press += btn_kapat_Click;
            hotkey.F3_Press += btn_kapat_Click;
            ListeDoldur();
        }

        private async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();
            List<MX_001_Mensei> liste = new List<MX_001_Mensei>();
            // The query runs off the UI thread, and the grid is assigned only after the await has
            // resumed.
            await Task.Factory.StartNew(() =>
            {
                liste = new BllMenseiler().GetAll_AsNoTracking().ToList();
            });
            Genel.LoadingPanelClose();
            grid_menseilistesi.ItemsSource = liste;
            grid_menseilistesi.RefreshData();
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            // As a popup, closing reports DialogResult false to whoever opened the dialog.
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

        private async void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            if (txt_mensei_adi.Text.NullorEmtyCheck())
            {
                MX_001_Mensei mensei= new MX_001_Mensei();
                mensei.Mensei = txt_mensei_adi.Text;
                Genel.LoadingPanelOpen();
               
                // Both sides are lowercased, so "Almanya" is refused when "ALMANYA" is already
                // stored. This check runs on the UI thread, not in the background task.
                if (new BllMenseiler().Any(a => a.Mensei.ToLower() == mensei.Mensei.ToLower()))
                {
                    Genel.LoadingPanelClose();
                    JalmevexMessageBox.Alert(mensei.Mensei + " Daha Önce Kayıtlı");
                }
                else
                {
                    await Task.Factory.StartNew(() =>
                    {
                        new BllMenseiler().Ekle(mensei);
                    });
                    ListeDoldur();
                    Genel.LoadingPanelClose();
                    // Clearing AktifMensei empties the textbox, disables edit and delete, and
                    // leaves focus on the textbox for the next entry.
                    AktifMensei = null;
                }
            }
        }

        public MX_001_Mensei AktifMensei
        {
            get { return aktifmensei; }
            // Every change to the active record goes through this setter, so the textbox and the
            // edit and delete buttons always match whether a record is active.
            set
            {
                aktifmensei = value;
                if (aktifmensei != null)
                {
                    txt_mensei_adi.Text = aktifmensei.Mensei ;
                    txt_mensei_adi.Focus();
                    btn_sil.IsEnabled = true;
                    btn_duzelt.IsEnabled = true;
                }
                else
                {
                    btn_sil.IsEnabled = false;
                    btn_duzelt.IsEnabled = false;
                    txt_mensei_adi.Text = "";
                    txt_mensei_adi.Focus();
                }
            }
        }

        private async void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
            if (txt_mensei_adi.Text.NullorEmtyCheck())
            {
                // The new text is written onto the same object the grid row holds, and that object
                // is then passed to Guncelle.
                AktifMensei.Mensei = txt_mensei_adi.Text;
                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {
                    new BllMenseiler().Guncelle(AktifMensei);
                });
                ListeDoldur();
                AktifMensei = null;
                Genel.LoadingPanelClose();
            }
        }

        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            if (AktifMensei != null)
            {
                var sonuc = JalmevexMessageBox.Confirm("MENŞEİ:" + AktifMensei.Mensei + " <--> Silmek İstiyormusunuz?");
                if (sonuc)
                {
                    Genel.LoadingPanelOpen();
                    bool kayitvarmi=false;
                    await Task.Factory.StartNew(() =>
                    {
                        // Checks whether any stock card has a MenseiId equal to this record's
                        // LogicalRef, and if so the record is not deleted.
                        kayitvarmi = new BllStokKartlari().Any(a => a.MenseiId == AktifMensei.LogicalRef);
                    });
                    if (!kayitvarmi)
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            new BllMenseiler().Sil(AktifMensei);
                        });
                        // After a successful delete, only the selected row is removed from the
                        // grid, and the list is not reloaded.
                        grid_menseilistesi.SeciliRowSil();
                        AktifMensei = null;
                        Genel.LoadingPanelClose();
                    }
                    else
                    {
                        Genel.LoadingPanelClose();
                        JalmevexMessageBox.Alert("İlgili Kayıt Ürünlerde Kullanılmaktadır.Silemezsiniz!");
                        txt_mensei_adi.Focus();
                    }

                }
            }
        }

        private void grid_menseilistesi_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Both buttons are set from the value before this click, and the AktifMensei setter
            // below overrides them when a row is found.
            btn_sil.IsEnabled = AktifMensei != null;
            btn_duzelt.IsEnabled = AktifMensei != null;
            try
            {
                var mensei = grid_menseilistesi.SelectedItem as MX_001_Mensei;
                if (mensei != null)
                {
                    AktifMensei = mensei;
                }
            }
            catch (Exception)
            {
            }
        }

        private void grid_menseilistesi_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            // Runs on every selection change, including the click that comes before a
            // double-click, which then sets the record again.
            AktifMensei = null;
        }
    }
}
