/*
 * Creates a new category or edits the one passed in, covering its sort order, name, touch flag and
 * the colors of a preview button. The constructor only stores the category; the Loaded handler
 * fetches the hosting popup window and fills the fields when editing. The two color buttons set
 * the Renk mode, which decides whether the shared color editor drives the preview's background or
 * foreground. Picked colors are kept as strings in Background and ForeGround. Saving copies the
 * controls into a new category or the passed one and runs the insert or update on a background
 * task behind the loading panel.
 */
using DevExpress.Xpf.Editors;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.UserControls;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for KategoriTanimlaPopup.xaml
    /// </summary>
    public partial class KategoriTanimlaPopup : UserControl
    {
        #region Değişkenler
        JalmevexPopup popup;
        /// <summary>
        /// Null means a new category is being defined; otherwise the save path writes the edits
        /// into this same instance.
        /// </summary>
        MX_001_Categories Kategori { get; }
        #endregion
        #region Catagory
        public KategoriTanimlaPopup(MX_001_Categories _kategori)
        {
            InitializeComponent();
            // The color editor starts hidden and appears only after one of the two color buttons
            // is pressed.
            grid_color.Visibility = Visibility.Collapsed;
            Kategori = _kategori;

            // The popup window can be reached only once the control sits in a window, so the
            // window lookup and the filling wait for Loaded.
            Loaded += KategoriTanimlaPopup_Loaded;
          


        }
        /// <summary>
        /// Sets which color the editor changes: 1 for the background, 2 for the foreground. It
        /// starts at 0, so color changes are ignored until a color button is pressed.
        /// </summary>
        int Renk;
        /// <summary>
        /// These color strings are written to the category on save; they stay null unless the
        /// edited category already had a color or one was picked.
        /// </summary>
        String Background;
        String  ForeGround;
        void KategoriBilgisiDoldur()
        {
            txt_sira.EditValue = Kategori.Sort?.ToString();
            txt_kategoriadi.EditValue = Kategori.CategoriName;
            var color1 = new BrushConverter();
            // BrushConverter parses the stored string, so a value such as #FF704FCB becomes a
            // solid brush; a string it can't parse throws here.
            if (Extensions.NullorEmtyCheck(Kategori.BackGround))
            {

                btn_onizleme.Background = (Brush)color1.ConvertFrom(Kategori.BackGround);
                Background = Kategori.BackGround;
            }
         
            if (Extensions.NullorEmtyCheck(Kategori.ForeGround))
            {
                btn_onizleme.Foreground = (Brush)color1.ConvertFrom(Kategori.ForeGround);
                ForeGround = Kategori.ForeGround;
            }
            btn_onizleme.Content = Kategori.CategoriName;
            DokunmatikMi.IsChecked = Kategori.DokunmatikMi;
        }
        private void KategoriTanimlaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast expects the control to be hosted in a JalmevexPopup, whose ESC key is
            // routed to the close handler.
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_kapat_my_Click;

            if (Kategori != null)
            {
                KategoriBilgisiDoldur();
            }
        }
        #endregion

        #region Button Click
        void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }
        #endregion
        #region EditValueChanged
        private void txt_kategoriadi_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            btn_onizleme.Content= txt_kategoriadi.EditValue;
        }
        #endregion

        /// <summary>
        /// The popup and the content are set to 480 wide whether the editor is shown or hidden;
        /// showing it also makes the window resizable with a normal border.
        /// </summary>
        private void grid_color_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (grid_color.Visibility == Visibility.Visible)
            {
                popup.ResizeMode = ResizeMode.CanResize;
                popup.WindowStyle = WindowStyle.SingleBorderWindow;
                grid_color.Width = 480;
                popup.Width = 480;
                popup.gridcontent.Width = 480;
                kategoriuser.Width = 480;
             
            }
            else
            {
                popup.Width = 480;
                kategoriuser.Width = 480;
            }
        }

     

        private void btn_arka_plan_my_Click(object sender, EventArgs e)
        {
          
            grid_color.Visibility = Visibility.Visible;
            var color = new BrushConverter();
            // The active target is highlighted in chartreuse, and the other button goes back to
            // the base color.
            btn_yazi_renk.Background = (Brush)color.ConvertFrom("#FF704FCB");

            btn_arka_plan.Background = Brushes.Chartreuse;
            Renk = 1;
        }

        private void btn_grid_color_close_my_Click(object sender, EventArgs e)
        {
            // Closing the editor resets both buttons but leaves Renk unchanged, so later color
            // changes still apply to the last chosen target.
            grid_color.Visibility = Visibility.Collapsed;
            var color = new BrushConverter();
            btn_arka_plan.Background = (Brush)color.ConvertFrom("#FF704FCB");
            btn_yazi_renk.Background = (Brush)color.ConvertFrom("#FF704FCB");
        }

        private void btn_yazi_renk_my_Click(object sender, EventArgs e)
        {
            grid_color.Visibility = Visibility.Visible;
            var color = new BrushConverter();
            btn_arka_plan.Background = (Brush)color.ConvertFrom("#FF704FCB");

            btn_yazi_renk.Background = Brushes.Chartreuse;
            Renk = 2;
        }

        private void color_ColorChanged(object sender, RoutedEventArgs e)
        {
            if (Renk==1)
            {
                var brushConverter = new BrushConverter();
                // The editor's value text is parsed into a brush for the preview and also kept
                // unchanged for saving.
                btn_onizleme.Background = (Brush)brushConverter.ConvertFrom(color.EditValue.ToString());
                Background = color.EditValue.ToString();
            }
            else if(Renk == 2)
            {
                var brushConverter= new BrushConverter();
                btn_onizleme.Foreground = (Brush)brushConverter.ConvertFrom(color.EditValue.ToString());
                ForeGround = color.EditValue.ToString();
            }
               
        }
        #region Kaydet Button_Click
        private async void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            // Nothing happens unless Extensions.NullorEmtyCheck accepts both the sort value and
            // the name.
            if (Extensions.NullorEmtyCheck(txt_sira.EditValue)&& Extensions.NullorEmtyCheck(txt_kategoriadi.EditValue))
            {
                 Genel.LoadingPanelOpen();
                if (Kategori == null)
                {
                    // Only new categories get the name check, which is case-insensitive through
                    // ToLower, so "Drinks" clashes with "drinks".
                    if (new BllKategoriler().Any(a => a.CategoriName.ToLower() == txt_kategoriadi.EditValue.ToString().ToLower()))
                    {
                        Genel.LoadingPanelClose();
                        JalmevexMessageBox.Alert(txt_kategoriadi.EditValue?.ToString() + " Daha Önce Kayıtlı");
                    }
                    else
                    {
                        var item = new MX_001_Categories();
                        item.Sort = txt_sira.Text.ToInt32();
                        item.CategoriName = txt_kategoriadi.Text;
                        item.BackGround = Background;
                        item.ForeGround = ForeGround;
                        item.DokunmatikMi = DokunmatikMi.IsChecked;
                        // The insert runs on a thread-pool task so the UI thread stays free while
                        // the loading panel shows; the code after the await resumes on the UI
                        // thread.
                        await Task.Factory.StartNew(() => new BllKategoriler().Ekle(item));

                    }
                }
                else
                {
                    // The edits go into the passed category object itself, so the caller's
                    // instance holds them even before the update finishes.
                    Kategori.Sort = txt_sira.EditValue.ToInt32();
                    Kategori.CategoriName = txt_kategoriadi.EditValue.ToString();
                    Kategori.BackGround = Background;
                    Kategori.ForeGround = ForeGround;
                    Kategori.DokunmatikMi = DokunmatikMi.IsChecked;
                    await Task.Factory.StartNew(() => new BllKategoriler().Guncelle(Kategori));

                }

                Genel.LoadingPanelClose();
                JalmevexMessageBox.Information("İşlem Tamamlandı");
                popup.DialogResult = true;
                popup.Close();
            }
        }
    }
    #endregion
}
