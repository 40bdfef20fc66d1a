/*
 * Shows one of two lists handed in by the caller in a grid and, on save, bulk-inserts that same
 * list through a matching BLL class. The constructor only stores both lists. Loaded binds
 * whichever list is non-null, checking the first list before the second, and the save handler uses
 * the same order. ESC, F3 and the close button either close the host popup or close the active
 * tab.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for ExcelAktarmaListesi.xaml
    /// </summary>
    public partial class ExcelAktarmaListesi : UserControl
    {
        /// <summary>
        /// Only one list takes effect. When both are non-null, the first wins for display and
        /// saving. When both are null, the grid stays empty and save reports completion without
        /// inserting anything.
        /// </summary>
        private readonly List<MX_001_CLCARD> _mx001Clcards;
        private readonly List<MX_001_ITEMS> _mx001Itemss;

        public ExcelAktarmaListesi(List<MX_001_CLCARD> mx001Clcards, List<MX_001_ITEMS> mx001Itemss)
        {
            _mx001Clcards = mx001Clcards;
            _mx001Itemss = mx001Itemss;
            InitializeComponent();

            Loaded += ExcelCariAktar_Loaded;
        }

        private void ExcelCariAktar_Loaded(object sender, RoutedEventArgs e)
        {
            // ESC and F3 both route to the close handler.
            var hotkeyPess = new HotKeyPress();
            CommandBindings.AddRange(hotkeyPess.HotKeyPressList());
            hotkeyPess.ESC_Press += btn_kapat_my_Click;
            hotkeyPess.F3_Press += btn_kapat_my_Click;

            if (_mx001Clcards != null)
            {
                grid.ItemsSource = _mx001Clcards;
                grid.RefreshData();
            }
            else if (_mx001Itemss != null)
            {
                grid.ItemsSource = _mx001Itemss;
                grid.RefreshData();
            }
        }

        private void SatisPerformanslariPage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btn_listele_my_Click(object sender, EventArgs e)
        {
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                // When the host window is not a JalmevexPopup, the cast throws and the active tab
                // is closed instead.
                var popup = (JalmevexPopup)Window.GetWindow(this);
                popup.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }

        private async void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            // The panel is closed after the try/catch, so it closes whether the insert succeeds or
            // throws.
            Genel.LoadingPanelOpen();
            try
            {
                // The insert runs on a background task to keep the UI responsive. Its exceptions
                // surface at this await and reach the catch below, which shows the error text.
                await Task.Factory.StartNew(() =>
                {
                    if (_mx001Clcards != null)
                    {
                        BllCariKartlar bll = new BllCariKartlar();
                        bll.BulkInsert(_mx001Clcards);
                    }
                    else if (_mx001Itemss != null)
                    {
                        BllStokKartlari bll=new BllStokKartlari();
                        bll.BulkInsert(_mx001Itemss);
                    }
                });
                JalmevexMessageBox.Information("İşlem Tamamlandı");
            }
            catch (Exception ex)
            {
                JalmevexMessageBox.Alert(ex.Message);
            }

            Genel.LoadingPanelClose();

        }
    }
}
