/*
 * Stock level report. It reads Vw_Stoklar rows on a worker task and lists either those at or above
 * MaximumSeviye or those at or below MinumumSeviye, chosen by the constructor flag. The same flag
 * hides the unused limit column and picks the printed report title. Refresh keeps the user's
 * focused row position across the reload.
 */
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for MinMaxSeviyeRaporu.xaml
    /// </summary>
    public partial class MinMaxSeviyeRaporu : UserControl
    {
        bool IsMax;
        /// <summary>
        /// Focused row handle to restore after a reload. It is set by refresh and is 0 on the first
        /// load.
        /// </summary>
        int index;
        public MinMaxSeviyeRaporu(bool _isMax)
        {
            InitializeComponent();
            IsMax = _isMax;
            this.Loaded += MinMaxSeviyeRaporu_Loaded;
        }

        private void MinMaxSeviyeRaporu_Loaded(object sender, RoutedEventArgs e)
        {

            HotKeyPress h = new HotKeyPress();
            CommandBindings.AddRange(h.HotKeyPressList());
            h.ESC_Press += btn_kapat_my_Click;
            if (IsMax)
            {
                column_min.Visible = false;
            }
            else
            {
                column_max.Visible = false;
            }
            ListeDoldur();
        }
        private async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();
            List<Vw_Stoklar> liste = new List<Vw_Stoklar>();
            await Task.Factory.StartNew(() =>
            {
                if (IsMax)
                {
                    Bll_Vw_Stoklar bl = new Bll_Vw_Stoklar();
                    // Both comparisons are inclusive: Kalan 50 with MaximumSeviye 50 appears in
                    // the max report, and Kalan 10 with MinumumSeviye 10 in the min report.
                    liste = bl.GetAll_AsNoTracking(a => a.Kalan >= a.MaximumSeviye).ToList();
                }
                else
                {
                    Bll_Vw_Stoklar bl = new Bll_Vw_Stoklar();
                    liste = bl.GetAll_AsNoTracking(a => a.Kalan <= a.MinumumSeviye).ToList();
                }
            });
            grid.ItemsSource = liste;
            grid.RefreshData();
            grid.View.FocusedRowHandle = index;
            Genel.LoadingPanelClose();
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            if (IsMax)
            {
                Genel.RaporOlustur(grid, "MAX. SEVİYE ÜSTÜNDEKİ ÜRÜNLER RAPORU", false);
            }
            else
            {
                Genel.RaporOlustur(grid, "MİN. SEVİYE ALTINDAKİ ÜRÜNLER RAPORU", false);
            }

        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            Genel.AktifTabKapat();
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // The handle is saved before the list is replaced, so the same row position is focused
            // again afterwards.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }
    }
}
