using System.Windows.Controls;

namespace VelteRel.Wpf.ProgressBar
{
    /// <summary>
    /// A busy indicator, hidden until its Visibility is set to Visible.
    /// </summary>
    public partial class LoadingPanel : UserControl
    {
        public LoadingPanel()
        {
            InitializeComponent();
        }
    }
}
