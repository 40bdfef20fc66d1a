/*
 * Shows a ready-made day-end profitability list that is handed in through the constructor. Nothing
 * is queried here, so the list and refresh buttons only rebind the same list and refocus the saved
 * row. Printing uses a fixed report title, and closing falls back from the popup to the active
 * tab.
 */
using DevExpress.Xpf.Grid;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace VelteRel.Wpf.Pages
{
    public partial class GunSonuKarlilikReportView
    {
        int index;
        /// <summary>
        /// Kept for the page's lifetime; the list and refresh buttons rebind this same instance, so
        /// new data shows only if the caller changes it.
        /// </summary>
        private readonly List<DAL.MyType.GunSonuKarlilikType> _liste;
        public GunSonuKarlilikReportView(List<DAL.MyType.GunSonuKarlilikType> liste)
        {
            _liste = liste;
            InitializeComponent();
            Loaded += GunSonuKarlilikReportView_Loaded;
        }

        private void GunSonuKarlilikReportView_Loaded(object sender, RoutedEventArgs e)
        {
            var hotKeyPress = new HotKeyPress();
            this.CommandBindings.AddRange(hotKeyPress.HotKeyPressList());

            hotKeyPress.ESC_Press += btn_kapat_my_Click;
            hotKeyPress.F3_Press += btn_kapat_my_Click;
            ListeDoldur();
        }

        private void ListeDoldur()
        {
            Genel.LoadingPanelClose();
            grid.ItemsSource = _liste;
            grid.RefreshData();
            // Restores the row that was focused when refresh was pressed; index starts at 0.
            grid.View.FocusedRowHandle = index;
        }

        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            ListeDoldur();
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
          
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, "GÜN SONU KARLILIK RAPORU", false);
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                // If the page is not hosted in a JalmevexPopup, the cast or Close throws and the
                // active tab is closed instead.
                var window = (JalmevexPopup)Window.GetWindow(this);
                window.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }
    }
}
