/*
 * Shows bank records from the Vw_Bankalar view in a grid, copies the selected row into the name,
 * code and account-number boxes, and opens that bank's movement page in a modal popup. Setup runs
 * when the control's Loaded event fires: ESC and F3 are bound to closing the active tab, then the
 * list is read on a background task. Double-click and the movement button share one popup path,
 * which reloads the grid only when the dialog returns true.
 */
using DevExpress.Xpf.Grid;
using VelteRel.BLL.View;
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
    /// Interaction logic for BankalarPage.xaml
    /// </summary>
    public partial class BankalarPage : UserControl
    {
        private Vw_Bankalar aktifbanka;

        public BankalarPage()
        {
            InitializeComponent();
            this.Loaded += BankalarPage_Loaded;
        }
        /// <summary>
        /// The view is read without change tracking on a worker task. The loading panel stays open
        /// across the await, and the grid is bound and refreshed on the UI thread after the panel
        /// closes.
        /// </summary>
        private async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();
            List<Vw_Bankalar> liste = new List<Vw_Bankalar>();
            await Task.Factory.StartNew(() =>
            {
                liste = new Bll_Vw_Bankalar().GetAll_AsNoTracking().ToList();

            });
            Genel.LoadingPanelClose();
            grid.ItemsSource = liste;
            grid.RefreshData();
        }

        private void BankalarPage_Loaded(object sender, RoutedEventArgs e)
        {
            txt_adi.Focus();
            HotKeyPress hot = new HotKeyPress();
            this.CommandBindings.AddRange(hot.HotKeyPressList());
            hot.ESC_Press += btn_kapat_Click;
            hot.F3_Press += btn_kapat_Click;
            ListeDoldur();

        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            Genel.AktifTabKapat();
        }
        /// <summary>
        /// The setter copies Name, Code and HesapNo into the text boxes and reads the value without
        /// a null check, so only non-null rows are assigned here.
        /// </summary>
        public Vw_Bankalar AktifBanka
        {
            get { return aktifbanka; }
            set
            {
                aktifbanka = value;
                txt_adi.Text = aktifbanka.Name;
                txt_code.Text = aktifbanka.Code;
                txt_hesapno.Text = aktifbanka.HesapNo;
            }
        }

        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
            try
            {
                Vw_Bankalar aktif = grid.SelectedItem as Vw_Bankalar;
                if (aktif != null)
                {
                    AktifBanka = (aktif as Vw_Bankalar);

                }

            }
            catch (Exception)
            {
            }
        }
        private void HareketPopupAc()
        {
            Vw_Bankalar aktif = grid.SelectedItem as Vw_Bankalar;
            if (aktif != null)
            {

                // The result of Window.GetWindow is cast to AnaMenu, so the page must be hosted in
                // that window. Its opacity drops to 0.9 while the dialog is open and returns to 1
                // afterwards.
                AnaMenu window = (AnaMenu)Window.GetWindow(this);
                window.Opacity = 0.9;
                JalmevexPopup popup = new JalmevexPopup(new BankaHareketleriPage(aktif.LogicalRef, true));
                popup.Baslik = aktif.Name + " Hareketi";
                // Only a true dialog result reloads the list; any other close leaves the grid as
                // it was.
                if (popup.ShowDialog() == true)
                {
                    ListeDoldur();
                }
                window.Opacity = 1;
                txt_adi.Focus();
            }
        }

        private void btn_banka_hareket_my_Click(object sender, EventArgs e)
        {
            HareketPopupAc();

        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            HareketPopupAc();
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, "BANKA RAPORLARI", false);
        }
    }
}
