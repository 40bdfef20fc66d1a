/*
 * Password prompt: OK compares the typed password with the Password of the card given to the
 * constructor, stores the outcome in Sonuc and closes on a match.
 */
using VelteRel.DAL;
using System.Windows;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for SifreSor.xaml
    /// </summary>
    public partial class SifreSor : Window
    {
        /// <summary>
        /// False unless the password matched; cancel and a wrong entry both leave it false.
        /// </summary>
        public bool Sonuc { get; set; }
        private int islemTuru = 1;
        private Vw_Cariler secilenCariKart = null;
        public SifreSor(int _islemTuru, Vw_Cariler _secilenCariKart)
        {
            InitializeComponent();
            Sonuc = false;
            islemTuru = _islemTuru;
            secilenCariKart = _secilenCariKart;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            pbSifre.Focus();
        }

        private void btnIptal_Click(object sender, RoutedEventArgs e)
        {
            Sonuc = false;
            this.Close();
        }

        private void btnTamam_Click(object sender, RoutedEventArgs e)
        {
            // Only operation type 1 is handled; for any other value OK does nothing and the window
            // stays open.
            if (islemTuru == 1)
            {
                if(pbSifre.Password == secilenCariKart.Password)
                {
                    Sonuc = true;
                    this.Close();
                }
                else
                {
                    Sonuc = false;
                    // The window stays open so the user can try again.
                    MessageBox.Show("Girdiğiniz şifre yanlış");
                }
            }
        }
    }
}
