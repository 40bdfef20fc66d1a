/*
 * Window code-behind that only loads its XAML markup and adds no logic.
 */
using System.Windows;

namespace VelteRel.Wpf.ProgressBar
{
    /// <summary>
    /// ProgressBar.xaml etkileşim mantığı
    /// </summary>
    public partial class ProgressBar : Window
    {
        public ProgressBar()
        {
            InitializeComponent();
        }
    }
}
