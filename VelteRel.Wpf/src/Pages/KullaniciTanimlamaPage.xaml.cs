/*
 * Lists user records in a DevExpress grid and lets the operator add, edit or delete them. When the
 * page loads, it focuses the grid and wires the Delete, Escape and F3 hotkeys to the delete and
 * close handlers. It then fills the list on a background task behind a loading panel. Add and edit
 * open a modal popup and reload the list only when the dialog returns true. Grid selection sets
 * AktifKullanici, which the delete handler uses as its target.
 */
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
using System.Windows.Documents;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for KullaniciTanimlamaPage.xaml
    /// </summary>
    public partial class KullaniciTanimlamaPage : UserControl
    {
        /// <summary>
        /// Backing field for AktifKullanici; it stays null until the grid selects a user row, and
        /// the delete handler reads it.
        /// </summary>
        MX_001_SLSMAN aktifkullanici;
        public KullaniciTanimlamaPage()
        {
            InitializeComponent();
            Loaded += KullaniciTanimlamaPage_Loaded;
        }

        private void KullaniciTanimlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            grid.Focus();
            HotKeyPress hotKey = new HotKeyPress();
            CommandBindings.AddRange(hotKey.HotKeyPressList());
            hotKey.Delete_Press += btn_sil_Click;
            hotKey.ESC_Press += btn_kapat_Click;
            hotKey.F3_Press += btn_kapat_Click;

            ListeDoldur();
        }
        private async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();
            List<MX_001_SLSMAN> liste = new List<MX_001_SLSMAN>();
            // The query runs off the UI thread and fills the captured local; the grid is bound
            // only after the await resumes on the UI thread.
            await Task.Factory.StartNew(() => {
                liste =new BllKullanicilar().GetAll_AsNoTracking().ToList();
            });

            Genel.LoadingPanelClose();
            grid.ItemsSource = liste;
            grid.RefreshData();
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            Genel.AktifTabKapat();
        }

        private void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            // Dims the page while the modal popup is open; opacity is restored after ShowDialog
            // returns, whatever the result.
            Opacity = 0.9;
            // Passing null instead of a selected user is what separates this from the edit
            // handler.
            var jalmevex = new JalmevexPopup(new KullaniciTanimlamaPopup(null)) { Baslik = "Kullanıcı Tanımla" };
            jalmevex.ShowDialog();

            if (jalmevex.DialogResult == true)
            {
                ListeDoldur();
            }
            Opacity = 1;
            btn_yeni_ekle.Focus();
        }
        public MX_001_SLSMAN AktifKullanici
        {
            get { return aktifkullanici; }
            set { aktifkullanici = value; }
        }

        private void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
           // Direct cast: a non-user item would throw, while a null selection skips the whole
           // handler, including the focus change.
           MX_001_SLSMAN secilen = (MX_001_SLSMAN)grid.SelectedItem;
            if (secilen != null)
            {
                Opacity = 0.9;
                var jalmevex = new JalmevexPopup(new KullaniciTanimlamaPopup(secilen)) { Baslik = "Kullanıcı Düzelt" };
                jalmevex.ShowDialog();

                if (jalmevex.DialogResult == true)
                {
                    ListeDoldur();
                }
                Opacity = 1;
                btn_duzelt.Focus();
            }

        }

        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            // Deletes AktifKullanici, not grid.SelectedItem, so the Delete hotkey acts on the last
            // user row selected.
            if (AktifKullanici != null)
            {
                bool sonuc = JalmevexMessageBox.Confirm("KULLANICI ADI:" + AktifKullanici.Name + " <--> Silmek İstiyormusunuz?");
                if (sonuc)
                {
                    Genel.LoadingPanelOpen();
                    await Task.Factory.StartNew(() => {
                        new BllKullanicilar().Sil(AktifKullanici);

                    });

                    // The row is removed from the grid locally rather than by reloading; both
                    // buttons stay disabled until the next selection change.
                    grid.SeciliRowSil();
                    btn_sil.IsEnabled = false;
                    btn_duzelt.IsEnabled = false;

                    Genel.LoadingPanelClose();
                }
            }
            btn_sil.Focus();
        }

        private void grid_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
            // The buttons are enabled on any selection change, but AktifKullanici changes only
            // when the new item is a user, so a null selection keeps the previous one.
            btn_sil.IsEnabled = true;
            btn_duzelt.IsEnabled = true;
            try
            {
                MX_001_SLSMAN secilen = grid.SelectedItem as MX_001_SLSMAN;
                if (secilen != null)
                {
                    AktifKullanici = secilen;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
