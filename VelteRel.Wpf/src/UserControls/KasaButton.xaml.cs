/*
 * A button for an MX_001_Kasa record: setting Kasa stores the record and copies its Name into
 * txt_adi.
 */
using VelteRel.DAL;
using System.Windows.Controls;

namespace VelteRel.Wpf.UserControls
{
    /// <summary>
    /// Interaction logic for KasaButton.xaml
    /// </summary>
    public partial class KasaButton : UserControl
    {
        MX_001_Kasa kasa;

        public KasaButton()
        {
            InitializeComponent();
        }
        public MX_001_Kasa Kasa
        {
            get { return kasa; }
            set
            {
                kasa = value;
                // Name is read from the new value, so assigning a null Kasa throws here.
                txt_adi.Text = kasa.Name;
            }
        }
    }
}
