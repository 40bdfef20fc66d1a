/*
 * Provides a WPF page for listing, adding, renaming and deleting customer groups (MX_CLCARDGRUP)
 * shown in a grid. Database work runs on a background task behind the loading panel, and the grid
 * is then rebound on the UI thread. The AktifGrup property holds the group being edited:
 * double-clicking a row sets it, and any selection change clears it. Its setter enables or
 * disables the edit and delete buttons and fills the name box. Deleting a group is refused while
 * any customer card still references it.
 */
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for CariGrupTanimlamaPage.xaml
    /// </summary>
    public partial class CariGrupTanimlamaPage : UserControl
    {
        public CariGrupTanimlamaPage()
        {
            InitializeComponent();
            // Focus, hotkey binding and the first grid load wait until the control is loaded,
            // because the page is built before it is shown.
            this.Loaded += BirimTanimlamaPage_Loaded;
        }

        private void BirimTanimlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            Adi.Focus();
            HotKeyPress hotKeys = new HotKeyPress();
            this.CommandBindings.AddRange(hotKeys.HotKeyPressList());
            hotKeys.Delete_Press += Press_Delete_Press;
            hotKeys.ESC_Press += Press_ESC_Press;
            // F3 is routed to the same handler as ESC, so both keys close the active tab.
            hotKeys.F3_Press += Press_ESC_Press;
            ListeDoldur();
            
        }

        void Press_ESC_Press(object sender, ExecutedRoutedEventArgs e)
        {
            Genel.AktifTabKapat();
        }

        void Press_Delete_Press(object sender, ExecutedRoutedEventArgs e)
        {
            btn_sil_Click(sender, e);
        }

       private async void  ListeDoldur()
        {
            Genel.LoadingPanelOpen();
            IList<MX_CLCARDGRUP> liste = null;
            // The query runs off the UI thread. The grid is assigned only after the await, back on
            // the UI thread, because WPF controls may only be touched from their owning thread.
            await Task.Factory.StartNew(() =>
             {
                 liste = new BllCariGruplari().GetAll_AsNoTracking(null);
             });
            Genel.LoadingPanelClose();
            grid.ItemsSource = liste;
            grid.RefreshData();
        }
        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            Genel.AktifTabKapat();
        }
        private async void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            // The add proceeds only when NullorEmtyCheck returns true for the name text. This same
            // check guards the edit button.
            if (Adi.Text.NullorEmtyCheck())
            {
                Genel.LoadingPanelOpen();
                // AutoBind.ModelDoldur gets null here, for a new record, whereas the edit path
                // passes the existing AktifGrup.
                MX_CLCARDGRUP grup = AutoBind.ModelDoldur<MX_CLCARDGRUP>(null, content);
                await Task.Factory.StartNew(() =>
                    { new BllCariGruplari().Ekle(grup); 
                    });
                // ListeDoldur is not awaited. It runs on its own and opens and closes the loading
                // panel itself.
                ListeDoldur();
                AktifGrup = null;
                Genel.LoadingPanelClose();
            }

        }

        MX_CLCARDGRUP aktifgrup;
        public MX_CLCARDGRUP AktifGrup
        {
            get
            {
                return aktifgrup;
            }
            set
            {
                // The setter keeps the form in step with the selection: a non-null group enables
                // delete and edit and shows its name, while null disables both buttons and clears
                // the name box for new input.
                aktifgrup = value;
                if (aktifgrup != null)
                {
                    btn_sil.IsEnabled = true;
                    btn_duzelt.IsEnabled = true;
                    Adi.Text = aktifgrup.Adi;
                }
                else
                {
                    btn_sil.IsEnabled = false;
                    btn_duzelt.IsEnabled = false;
                    Adi.Text = "";
                    Adi.Focus();
                }
            }
        }
        private async void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {
            if (Adi.Text.NullorEmtyCheck())
            {
                Genel.LoadingPanelOpen();
                // The form values are written back into the selected group before it is sent to
                // Guncelle. The setter therefore runs again with the same, non-null object.
                AktifGrup = AutoBind.ModelDoldur<MX_CLCARDGRUP>(AktifGrup, content);
                await Task.Factory.StartNew(() =>
                {
                    new BllCariGruplari().Guncelle(AktifGrup);
                });
                ListeDoldur();
                AktifGrup = null;
                Genel.LoadingPanelClose();
            }
        }
        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            if (AktifGrup != null)
            {
                bool sonuc = JalmevexMessageBox.Confirm("GRUP ADI:" + AktifGrup.Adi + " <--> Silmek İstiyormusunuz?");
                if (sonuc)
                {
                    Genel.LoadingPanelOpen();
                    bool kayitvarmi = false;
                    await Task.Factory.StartNew(() =>
                    {
                        // The delete goes ahead only when no customer card has GrupRef equal to
                        // this group's LogicalRef.
                        kayitvarmi = new BllCariKartlar().Any(a => a.GrupRef == AktifGrup.LogicalRef);
                    });
                    if (kayitvarmi == false)
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            new BllCariGruplari().Sil(a => a.LogicalRef == AktifGrup.LogicalRef);
                        });
                        // After a successful delete, the selected row is removed from the grid
                        // directly instead of reloading the whole list.
                        grid.SeciliRowSil();
                        AktifGrup = null;
                    }
                    else
                    {
                        JalmevexMessageBox.Alert("İlgili Kayıt Carilerde Kullanılmaktadır.Silemezsiniz!");
                        Adi.Focus();
                    }
                    Genel.LoadingPanelClose();
                }
            }


        }

        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            // Changing the selected row drops the current edit, so a group is only editable after
            // it has been double-clicked.
            AktifGrup = null;
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The as-cast yields null when nothing is selected or the item is not a group, and
                // in that case AktifGrup is left unchanged.
                MX_CLCARDGRUP aa = grid.SelectedItem as MX_CLCARDGRUP;
                if (aa != null)
                {
                    AktifGrup = aa;
                }
            }
            catch (Exception)
            {

            }
        }


    }
}
