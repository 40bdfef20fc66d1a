/*
 * Hosts the category button color popup defined in XAML; the code-behind only builds the markup's
 * component tree and adds no behavior of its own.
 */
using DevExpress.Xpf.Editors;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.UserControls;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for KategoriButonColorPopup.xaml
    /// </summary>
    public partial class KategoriButonColorPopup : UserControl
    {
        public KategoriButonColorPopup()
        {
            InitializeComponent();
        }
    }
}
