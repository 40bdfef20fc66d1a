using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for Window1.xaml
    /// </summary>
    public partial class Window1 : Window
    {
        /// <summary>
        /// Shows only the empty grid defined in Window1.xaml.
        /// </summary>
        public Window1()
        {
            InitializeComponent();
        }
    }
}
