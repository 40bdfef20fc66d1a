/*
 * Lets the user list, add, edit and delete VAT groups in a DevExpress grid, either inside a tab or
 * inside a JalmevexPopup window. Loading the control wires hotkeys and fills the grid from
 * BllKdvGruplari on a background task. Double-clicking a row copies it into AktifKDV, which fills
 * the name and barcode boxes and enables edit and delete; changing the grid selection clears it
 * again. Add and edit save on a background task, then reload the grid and clear the selection.
 * Delete first checks that no stock card uses the group.
 */
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for KdvGrupTanimlamaPage.xaml
    /// </summary>
    public partial class KdvGrupTanimlamaPage : UserControl
    {
        /// <summary>
        /// Decides whether closing ends the popup dialog or closes the active tab.
        /// </summary>
        private readonly bool _ispopup;
        /// <summary>
        /// Set only in the Loaded handler and only when _ispopup is true, so closing in popup mode
        /// relies on Loaded having run first.
        /// </summary>
        private JalmevexPopup popup;

        public KdvGrupTanimlamaPage(bool ispopup)
        {
            _ispopup = ispopup;
            InitializeComponent();
            this.Loaded += KdvGrupTanimlamaPage_Loaded;
        }

        private void KdvGrupTanimlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            txt_barkod.Focus();
            var HK = new HotKeyPress();
            if (_ispopup)
            {
                // When opened as a popup, the hosting window must be a JalmevexPopup. Otherwise
                // the cast throws.
                popup = (JalmevexPopup)Window.GetWindow(this);
            }

            // The Escape hotkey closes the page and the Delete hotkey deletes the selected group,
            // through the same handlers as the buttons.
            this.CommandBindings.AddRange(HK.HotKeyPressList());
            HK.Delete_Press += Press_Delete_Press;
            HK.ESC_Press += Press_ESC_Press;
            HK.F3_Press += Press_ESC_Press;

            ListeDoldur();
        }

        private void Press_ESC_Press(object sender, ExecutedRoutedEventArgs e)
        {
            btn_kapat_Click(sender, e);
        }

        private void Press_Delete_Press(object sender, ExecutedRoutedEventArgs e)
        {
            btn_sil_Click(sender, e);
        }

        /// <summary>
        /// Runs the query on a background task and assigns the result to the grid back on the UI
        /// thread after the await, between opening and closing the loading panel.
        /// </summary>
        private async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();

            var liste = new System.Collections.Generic.List<MX_001_VatGroup>();

            await Task.Factory.StartNew(() =>
            {
                liste = new BllKdvGruplari().GetAll_AsNoTracking().ToList();
            });

            Genel.LoadingPanelClose();

            grid.ItemsSource = liste;
            grid.RefreshData();
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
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

        /// <summary>
        /// Both text checks must pass before anything happens; otherwise the click is silently
        /// ignored.
        /// </summary>
        private async void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            if (txt_grupadi.Text.NullorEmtyCheck() && txt_barkod.Text.NullorEmtyCheck())
            {
                var marka = new MX_001_VatGroup();
                marka.VatName = txt_grupadi.Text;
                marka.VatBarcode = txt_barkod.Text;

                Genel.LoadingPanelOpen();

                // Duplicate checks compare lower-cased values and run on the UI thread: the
                // barcode is checked first, so if both barcode and name clash, only the barcode
                // alert is shown.
                if (new BllKdvGruplari().Any(a => a.VatBarcode.ToLower() == marka.VatBarcode.ToLower()))
                {
                    Genel.LoadingPanelClose();
                    JalmevexMessageBox.Alert(marka.VatBarcode + " Daha Önce Kayıtlı");
                }
                else if (new BllKdvGruplari().Any(a => a.VatName.ToLower() == marka.VatName.ToLower()))
                {
                    Genel.LoadingPanelClose();
                    JalmevexMessageBox.Alert(marka.VatName + " Daha Önce Kayıtlı");
                }
                else
                {
                    await Task.Factory.StartNew(() =>
                    {
                        new BllKdvGruplari().Ekle(marka);
                    });

                    Genel.LoadingPanelClose();

                    // ListeDoldur is not awaited, so AktifKDV is cleared while the reload may
                    // still be running.
                    ListeDoldur();
                    AktifKDV = null;
                }
            }
        }

        private MX_001_VatGroup aktifkdv;

        /// <summary>
        /// Setting a group fills both text boxes and enables delete and edit; setting null empties
        /// the boxes, disables both buttons and puts focus on the name box.
        /// </summary>
        public MX_001_VatGroup AktifKDV
        {
            get { return aktifkdv; }
            set
            {
                aktifkdv = value;
                if (aktifkdv != null)
                {
                    txt_grupadi.Text = aktifkdv.VatName;
                    txt_barkod.Text = aktifkdv.VatBarcode;
                    btn_sil.IsEnabled = true;
                    btn_duzelt.IsEnabled = true;
                }
                else
                {
                    btn_sil.IsEnabled = false;
                    btn_duzelt.IsEnabled = false;
                    txt_grupadi.Text = "";
                    txt_barkod.Text = "";
                    txt_grupadi.Focus();
                }
            }
        }

        private async void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
            if (AktifKDV != null && txt_grupadi.Text.NullorEmtyCheck() && txt_barkod.Text.NullorEmtyCheck())
            {
                // The new values are written into the selected object itself before it is passed
                // to Guncelle.
                AktifKDV.VatName = txt_grupadi.Text;
                AktifKDV.VatBarcode = txt_barkod.Text;

                Genel.LoadingPanelOpen();

                await Task.Factory.StartNew(() =>
                {
                    new BllKdvGruplari().Guncelle(AktifKDV);
                });

                Genel.LoadingPanelClose();

                ListeDoldur();
                AktifKDV = null;
            }
        }

        /// <summary>
        /// Deletion needs a loaded group and a confirmation, and is refused when any stock card's
        /// VatGrupId equals the group's LogicalRef.
        /// </summary>
        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            if (AktifKDV != null)
            {
                bool sonuc = JalmevexMessageBox.Confirm("KDV GRUB ADI:" + AktifKDV.VatName + " <--> Silmek İstiyormusunuz?");
                if (sonuc)
                {
                    Genel.LoadingPanelOpen();
                    bool kayitvarmi = false;

                    await Task.Factory.StartNew(() =>
                    {
                        kayitvarmi = new BllStokKartlari().Any(a => a.VatGrupId == AktifKDV.LogicalRef);
                    });

                    if (!kayitvarmi)
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            new BllKdvGruplari().Sil(AktifKDV);
                        });

                        // Removes only the selected grid row instead of reloading the whole list.
                        grid.SeciliRowSil();
                        AktifKDV = null;
                        Genel.LoadingPanelClose();
                    }
                    else
                    {
                        Genel.LoadingPanelClose();
                        JalmevexMessageBox.Alert("İlgili Kayıt Ürünlerde Kullanılmaktadır.Silemezsiniz!");
                        txt_barkod.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Any change of grid selection drops the loaded group, so the user must double-click again
        /// before editing or deleting.
        /// </summary>
        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            AktifKDV = null;
        }

        /// <summary>
        /// Only a selected item that is an MX_001_VatGroup is loaded; any exception here is
        /// swallowed.
        /// </summary>
        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var dGrid = grid.SelectedItem as MX_001_VatGroup;
                if (dGrid != null)
                {
                    AktifKDV = dGrid;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
