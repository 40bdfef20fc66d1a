/*
 * Shows one barcode record: the constructor stores the model it is given, and the model's Barcode
 * text is put into the Barcode label.
 */
using VelteRel.DAL;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.UserControls
{
    /// <summary>
    /// Interaction logic for EkBarkodItem.xaml
    /// </summary>
    public partial class EkBarkodItem : UserControl
    {
        private MX_001_BARCODE _barcode;

        public MX_001_BARCODE _Barcode
        {
            get { return _barcode; }
            // This reads value.Barcode, so assigning a null model throws here.
            set { _barcode = value; Barcode.Content = _barcode.Barcode; }

        }
        public EkBarkodItem(MX_001_BARCODE model)
        {
            InitializeComponent();
            _Barcode = model;
        }
    }
}
