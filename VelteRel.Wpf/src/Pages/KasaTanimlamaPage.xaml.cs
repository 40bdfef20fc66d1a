/*
 * Shows MX_001_Kasa records in a DevExpress grid and lets the user add, edit, delete and reload
 * them. Records load on a background task and then bind to the grid; a grid selection sets
 * AktifKasa, which fills the name and code text boxes and is the record that edit and delete act
 * on. Add and edit open a modal KasaTanimlamaPopup and reload the list only when the dialog
 * returns true. Delete goes ahead only when no BllKasaHareketleri row refers to the record.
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
using System.Windows.Input;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for KasaTanimlamaPage.xaml
    /// </summary>
    public partial class KasaTanimlamaPage
    {
        private MX_001_Kasa aktifkasa = null;
        /// <summary>
        /// The setter copies the record's Name and Code into the text boxes, so each selection
        /// change updates the form.
        /// </summary>
        public MX_001_Kasa AktifKasa
        {
            get { return aktifkasa; }
            set
            {
                aktifkasa = value;
                txt_adi.Text = aktifkasa.Name;
                txt_code.Text = aktifkasa.Code;
            }
        }

        /// <summary>
        /// Row handle saved by a refresh and restored after each reload; until a refresh runs it
        /// stays 0, so the first row gets focus.
        /// </summary>
        private int index;

        public KasaTanimlamaPage()
        {
            InitializeComponent();
            Loaded += KasaTanimlamaPage_Loaded;
        }

        /// <summary>
        /// Registers the hotkeys: Delete deletes, ESC and F3 close the tab, and F5 reloads the
        /// list.
        /// </summary>
        private void KasaTanimlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            txt_adi.Focus();
           HotKeyPress hotkepres = new HotKeyPress();
            CommandBindings.AddRange(hotkepres.HotKeyPressList());
            hotkepres.Delete_Press += btn_sil_Click;
            hotkepres.ESC_Press += btn_kapat_Click;
            hotkepres.F3_Press += btn_kapat_Click;
            hotkepres.F5_Press += btn_yenile_my_Click;
            ListeDoldur();
        }

        /// <summary>
        /// The fetch runs on a worker task, but ItemsSource is set after the await, back on the UI
        /// thread. Each reload then refocuses the row handle stored in index.
        /// </summary>
        private async void ListeDoldur()
        {
            List<MX_001_Kasa> liste = new List<MX_001_Kasa>();
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                liste = new BllKasalar().GetAll_AsNoTracking().ToList();
            });
            Genel.LoadingPanelClose();
            grid.ItemsSource = liste;
            grid.RefreshData();
            grid.View.FocusedRowHandle = index;
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            Genel.AktifTabKapat();
        }

        /// <summary>
        /// Runs only after the user confirms. The reference check and the delete each run on a
        /// worker task.
        /// </summary>
        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            if (AktifKasa != null)
            {
                bool sonuc = JalmevexMessageBox.Confirm($"KASA ADI:{AktifKasa.Name} <--> Silmek İstiyormusunuz?");
                if (sonuc == true)
                {
                    Genel.LoadingPanelOpen();
                    bool varmi = false;
                    await Task.Factory.StartNew(() =>
                    {
                        // Any BllKasaHareketleri row whose KasaRef equals this record's LogicalRef
                        // blocks the delete.
                        varmi = new BllKasaHareketleri().Any(a => a.KasaRef == AktifKasa.LogicalRef);
                    });
                    if (varmi == false)
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            new BllKasalar().Sil(a => a.LogicalRef == AktifKasa.LogicalRef);
                        });
                        // Clears the form and disables edit and delete, because AktifKasa still
                        // holds the deleted record.
                        txt_adi.Text = "";
                        txt_code.Text = "";
                        txt_code.Focus();
                        btn_sil.IsEnabled = false;
                        btn_duzelt.IsEnabled = false;
                        ListeDoldur();
                        Genel.LoadingPanelClose();
                    }
                    else
                    {
                        Genel.LoadingPanelClose();
                        JalmevexMessageBox.Alert("İlgili Kayıt Kasa Hareketlerinde Kullanılmaktadır.Silemezsiniz!");
                    }
                }
            }
        }

        /// <summary>
        /// The buttons are enabled on every selection change. AktifKasa changes only when the
        /// selected item is an MX_001_Kasa.
        /// </summary>
        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            btn_sil.IsEnabled = true;
            btn_duzelt.IsEnabled = true;
            try
            {
                var data = grid.SelectedItem as MX_001_Kasa;
                if (data != null)
                {
                    AktifKasa = data;
                }
            }
            catch (Exception)
            {
            }
        }

        private void btn_kasa_hareket_my_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The page drops to 0.9 opacity while the modal popup is open and returns to 1.0 after it
        /// closes.
        /// </summary>
        private void duzenlePopup()
        {
            if (AktifKasa != null)
            {
                Opacity = 0.9;
                JalmevexPopup popup = new JalmevexPopup(new KasaTanimlamaPopup(AktifKasa));
                popup.Baslik = "Kasa Düzenle";
                popup.ShowDialog();
                if (popup.DialogResult == true)
                {
                    ListeDoldur();
                }
                Opacity = 1.0;
                btn_duzelt.Focus();
            }
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            duzenlePopup();
        }

        private void btn_yeni_ekle_my_Click(object sender, EventArgs e)
        {
            Opacity = 0.9;
            // Passing null opens the popup for a new record rather than an existing one.
            JalmevexPopup popup = new JalmevexPopup(new KasaTanimlamaPopup(null));
            popup.Baslik = "Kasa Tanımla";
            popup.ShowDialog();
            if (popup.DialogResult == true)
            {
                ListeDoldur();
            }
            Opacity = 1.0;
            btn_yeni_ekle.Focus();
        }

        private void btn_duzelt_my_Click(object sender, EventArgs e)
        {
            duzenlePopup();
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // Keeps the focused row across the reload: if row 3 has focus, index becomes 3 and
            // ListeDoldur refocuses row 3.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }
    }
}
