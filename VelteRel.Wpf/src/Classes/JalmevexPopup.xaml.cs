using VelteRel.DAL;
using VelteRel.DAL.View;
using Odyssey.Controls;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Classes
{
    /// <summary>
    /// Interaction logic for JalmevexPopup.xaml
    /// </summary>
    public partial class JalmevexPopup : RibbonWindow
    {
        string baslik;
        /// <summary>
        /// Puts any UserControl below a title label and sizes the window from the content's
        /// explicit size. Content without a size fills the capped size instead.
        /// </summary>
        public JalmevexPopup(System.Windows.Controls.UserControl content)
        {
            this.InitializeComponent();

            this.Margin = new Thickness(10, 10, 10, 10);

            // The limits come from the primary screen only, whichever monitor the window ends up
            // on.
            var resolution = System.Windows.Forms.Screen.PrimaryScreen.Bounds;

            // For example, a 1920x1080 screen gives a maximum of 1870x980.
            this.MaxWidth = resolution.Width - 50;
            this.MaxHeight = resolution.Height - 100;
            if (double.IsNaN(content.Width))
            {
                this.Width = this.MaxWidth;
            }
            else
            {
                // Content 400 wide gives a 450 wide window, still limited by MaxWidth.
                this.Width = content.Width + 50;
            }
            if (double.IsNaN(content.Height))
            {
                this.Height = this.MaxHeight;
            }
            else
            {
                this.Height = content.Height + 60;
            }
            gridcontent.Children.Add(content);
            // Opens at the top-left corner of the primary screen.
            this.Left = 0;
            this.Top = 0;

            // Each popup gets its own HotKeyPress, so Escape closes this popup. Press lets the
            // caller subscribe to its keys.
            HotKeyPress press = new HotKeyPress();
            this.CommandBindings.AddRange(press.HotKeyPressList());
            Press = press;
        }
        //Burada Get ve Set Yapılan Methodlar Content Olarak Yüklenen Sınıfın Durumuna Göre Geçerli Paramtere Geçmesine izin vermek için Yazılmıştır.

        public string Baslik
        {
            get
            {
                return baslik;
            }
            set
            {
                baslik = value;
                // A null or empty title is stored, but the window title and label keep their
                // previous text.
                if (baslik != null && baslik != "")
                {
                    this.Title = baslik;
                    lbl_baslik.Content = Baslik;
                }
            }
        }
        //Pop Up Üzerinde Keyboard Tuşları Taanımlanıyor.
        public HotKeyPress Press { get; set; }

        //Pop up çağırıldığında geçirilecek Cari Nesnesi
        public Vw_Cariler SeciliVeresiye { get; set; }

        //Pop Up çağırıldığında geçirilecek Stok Karti Nesnesi
        public Vw_Stoklar SeciliStokKarti { get; set; }

        public Siparis SeciliSiparis { get; set; }


        public MX_001_Saticilar SeciliSatisDanismani { get; set; }

    }
}
