/*
 * A button with a label and a tick mark. Setting Adi writes the text into textBlock, and setting
 * IsAktif shows or hides the tick, so both are meant to be changed only through these properties.
 */
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Popup;
using System.Windows;
using System.Windows.Controls;
namespace VelteRel.Wpf.UserControls
{
    /// <summary>
    /// Interaction logic for EkranButton.xaml
    /// </summary>
    public partial class EkranButton : UserControl
    {
        string adi;
        bool isAktif;
        public EkranButton()
        {
            InitializeComponent();
        }
        public string Adi
        {
            get
            { return adi; }
            set
            {
                adi = value;
                textBlock.Text = adi;
            }
        }
        public bool IsAktif
        {
            get
            { return isAktif; }
            set
            {
                isAktif = value;
                if (isAktif)
                {
                    tick.Visibility = Visibility.Visible;
                }
                else
                {
                    // Hidden, unlike Collapsed, keeps the tick's layout space reserved whether the
                    // button is active or not.
                    tick.Visibility = Visibility.Hidden;
                }
            }
        }
    }
}
