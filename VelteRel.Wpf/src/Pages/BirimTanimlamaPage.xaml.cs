/*
 * Maintains units: a grid of MX_001_Birim records edited through one name box. The page can run as
 * a tab or inside a JalmevexPopup, and the constructor flag decides how Esc, F3 and the close
 * button exit. Double-clicking a row puts that unit into AktifBirim, whose setter fills the box
 * and enables edit and delete; any selection change clears it again. Add rejects a name that
 * already exists, ignoring case. Edit copies the form into the current unit and updates it. Delete
 * is refused while any stock card uses the unit.
 */
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for BirimTanimlamaPage.xaml
    /// </summary>
    public partial class BirimTanimlamaPage : UserControl
    {
        /// <summary>
        /// Holds the hosting window and is set in Loaded only in popup mode; otherwise it stays
        /// null, which is why each exit path checks _ispopup before using it.
        /// </summary>
        JalmevexPopup popup;
        private readonly bool _ispopup;
        MX_001_Birim aktifbirim
        {
            get; set;
        }
        public BirimTanimlamaPage(bool ispopup)
        {
            _ispopup = ispopup;
            InitializeComponent();
            this.Loaded += BirimTanimlamaPage_Loaded;
        }

        private void BirimTanimlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            BirimName.Focus();
            // The hosting window is reachable only once the page sits in a window, hence this is
            // done in Loaded; the cast requires that host to be a JalmevexPopup.
            if (_ispopup)
                popup = (JalmevexPopup)Window.GetWindow(this);

            HotKeyPress Hotkeypress = new HotKeyPress();
            this.CommandBindings.AddRange(Hotkeypress.HotKeyPressList());

            Hotkeypress.Delete_Press += Press_Delete_Press;
            Hotkeypress.ESC_Press += Press_ESC_Press;
            Hotkeypress.F3_Press += Press_ESC_Press;
            // The list is reloaded every time Loaded is raised.
            ListeDoldur();
        }

        private void Press_ESC_Press(object sender, ExecutedRoutedEventArgs e)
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

        private void Press_Delete_Press(object sender, ExecutedRoutedEventArgs e)
        {
            btn_sil_Click(sender, e);
        }

        /// <summary>
        /// An async void method, so callers carry on without waiting. The data is fetched on a
        /// worker thread, and the grid is assigned after the await, back on the UI thread, once the
        /// loading panel has been closed.
        /// </summary>
        async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();

            IList<MX_001_Birim> liste = null;
            await Task.Factory.StartNew(() =>
            {
                liste = new BllBirimler().GetAll_AsNoTracking();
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

        private async void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            // Continues only when NullorEmtyCheck returns true for the name text; otherwise the
            // click does nothing.
            if (BirimName.Text.NullorEmtyCheck())
            {
                Genel.LoadingPanelOpen();
                // Passing null, where edit passes AktifBirim, fills a fresh unit from the controls
                // under content.
                var marka = AutoBind.ModelDoldur<MX_001_Birim>(null, content);
                // Lowercasing both sides makes the duplicate check ignore case, so "Kg" matches an
                // existing "KG". The ?. yields null for a null name. This Any call runs on the UI
                // thread, unlike the insert that follows.
                var arananAd = marka.BirimName?.ToLower();
                if (new BllBirimler().Any(a => a.BirimName.ToLower() == arananAd))
                {
                    // The panel is closed before the alert so the message is not hidden. The close
                    // call after the if/else also runs on this path.
                    Genel.LoadingPanelClose();
                    JalmevexMessageBox.Alert(marka.BirimName + " Daha Önce Kayıtlı");
                }
                else
                {

                    await Task.Factory.StartNew(() =>
                    {
                        new BllBirimler().Ekle(marka);
                    });

                    // ListeDoldur is not awaited. Setting AktifBirim to null clears the box and
                    // disables edit and delete straight away.
                    ListeDoldur();
                    AktifBirim = null;
                }
                Genel.LoadingPanelClose();
            }
        }

        /// <summary>
        /// This setter is the only place the edit and delete buttons change state, so assigning
        /// AktifBirim keeps them in step with the current unit.
        /// </summary>
        public MX_001_Birim AktifBirim
        {
            get { return aktifbirim; }
            set
            {
                aktifbirim = value;
                if (aktifbirim != null)
                {
                    btn_sil.IsEnabled = true;
                    btn_duzelt.IsEnabled = true;
                    BirimName.Text = aktifbirim.BirimName;
                    BirimName.Focus();
                }
                else
                {
                    btn_sil.IsEnabled = false;
                    btn_duzelt.IsEnabled = false;
                    BirimName.Text = "";
                    BirimName.Focus();
                }
            }
        }

        private async void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
            if (BirimName.Text.NullorEmtyCheck())
            {
                Genel.LoadingPanelOpen();
                // The form values are copied into the current unit, and the result is reassigned
                // through the setter, which refills the name box.
                AktifBirim = AutoBind.ModelDoldur<MX_001_Birim>(AktifBirim, content);
                await Task.Factory.StartNew(() =>
                {
                    new BllBirimler().Guncelle(AktifBirim);
                });
                ListeDoldur();
                // Clearing the unit after the update means the next edit needs another
                // double-click.
                AktifBirim = null;
                Genel.LoadingPanelClose();
            }
        }

        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            if (AktifBirim != null)
            {
                var sonuc = JalmevexMessageBox.Confirm("BİRİM ADI:" + AktifBirim.BirimName + " <--> Silmek İstiyormusunuz?");
                if (sonuc)
                {
                    Genel.LoadingPanelOpen();
                    bool kayitvarmi = false;
                    await Task.Factory.StartNew(() =>
                    {
                        // The unit counts as in use when any stock card's BirimId equals its
                        // LogicalRef.
                        kayitvarmi = new BllStokKartlari().Any(a => a.BirimId == AktifBirim.LogicalRef);
                    });

                    if (!kayitvarmi)
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            new BllBirimler().Sil(AktifBirim);
                        });
                        // Only the selected grid row is removed, with no reload. This relies on
                        // that row being AktifBirim, which holds because a selection change clears
                        // AktifBirim and only a double-click on the selected row sets it.
                        grid.SeciliRowSil();
                        AktifBirim = null;
                    }
                    else
                    {
                        JalmevexMessageBox.Alert("İlgili Kayıt Ürünlerde Kullanılmaktadır.Silemezsiniz!");
                        BirimName.Focus();
                    }
                    Genel.LoadingPanelClose();

                }

            }
        }

        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            // Any selection change drops the current unit, so a single click never loads a unit
            // into the form; a double-click is needed.
            AktifBirim = null;
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Any exception thrown while reading the selection is swallowed, and the current unit
            // stays unchanged.
            try
            {
                var se_item = (grid.SelectedItem as MX_001_Birim);
                if (se_item != null)
                {
                    AktifBirim = se_item;
                }
            }
            catch (Exception)
            {

            }
        }

    }
}
