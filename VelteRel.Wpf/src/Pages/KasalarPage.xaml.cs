/*
 * Lists desks from Vw_Kasalar in a grid, shows the selected desk's name and code in the text
 * boxes, and opens its movements in a KasaHareketleriPage popup on double-click or button click.
 * Loading runs on a worker task, and after the popup closes the list is reloaded only when the
 * popup returns true, which it does after a delete.
 */
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for KasalarPage.xaml
    /// </summary>
    public partial class KasalarPage : UserControl
    {

        /// <summary>
        /// Backing field for AktifKasa; set only from the grid selection.
        /// </summary>
        Vw_Kasalar aktifkasa;
        public KasalarPage()
        {
            InitializeComponent();
            this.Loaded += KasaTanimlamaPage_Loaded;

        }
        private void KasaTanimlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            txt_adi.Focus();
            HotKeyPress hotkey = new HotKeyPress();
            this.CommandBindings.AddRange(hotkey.HotKeyPressList());
            hotkey.ESC_Press += btn_kapat_Click;
            hotkey.F3_Press += btn_kapat_Click;
            hotkey.F5_Press += btn_yenile_my_Click;
            ListeDoldur();
        }
        /// <summary>
        /// Focused row handle saved by refresh and restored after a reload; 0 before the first
        /// refresh.
        /// </summary>
        int index;
        async void ListeDoldur()
        {

            var liste = new List<Vw_Kasalar>();
            Genel.LoadingPanelOpen();


            await Task.Factory.StartNew(() =>
            {
                liste = new Bll_Vw_Kasalar().GetAll_AsNoTracking().ToList();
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
        public Vw_Kasalar AktifKasa
        {
            get
            {
                return aktifkasa;
            }
            // The setter copies Name and Code into the text boxes, so it needs a non-null desk;
            // the grid handler only assigns non-null selections.
            set
            {
                aktifkasa = value;
                txt_adi.Text = aktifkasa.Name;
                txt_code.Text = aktifkasa.Code;
            }
        }

        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                Vw_Kasalar kasa = grid.SelectedItem as Vw_Kasalar;
                if (kasa != null)
                {
                    AktifKasa = kasa;
                }
            }
            catch (Exception)
            {


            }


        }
        /// <summary>
        /// Dims the main window to 0.9 opacity while the modal popup is open and restores it
        /// afterwards. The page is created with ispopup true, so on close it reports whether a
        /// delete happened, and only a true result triggers a reload.
        /// </summary>
        void HareketPopupAc()
        {
            try
            {


                Vw_Kasalar kasa = grid.SelectedItem as Vw_Kasalar;
                if (kasa != null)
                {
                    // Casts the hosting window to AnaMenu; if the cast fails, the exception lands
                    // in the catch below and no popup opens.
                    AnaMenu _anamenu = (AnaMenu)Window.GetWindow(this);
                    _anamenu.Opacity = 0.9;
                    Classes.JalmevexPopup pop = new Classes.JalmevexPopup(new Pages.KasaHareketleriPage(kasa.LogicalRef, true));
                    pop.Baslik = kasa.Name + " Kasa Hareketi";
                    if (pop.ShowDialog() == true)
                    {
                        this.ListeDoldur();
                    }
                    _anamenu.Opacity = 1;
                    txt_adi.Focus();
                }

            }
            catch (Exception)
            {


            }
        }
        private void btn_kasa_hareket_my_Click(object sender, EventArgs e)
        {
            HareketPopupAc();
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            HareketPopupAc();
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, "KASA RAPORLARI", false);
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }
    }
}
