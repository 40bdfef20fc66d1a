/*
 * Lets the user pick one variant from a list passed in by the caller, which reads SecilenVaryant
 * after the window closes. Clicking a row makes it the choice and prefixes its Name with the
 * product name, restoring the previous choice's name, so only the current choice carries the
 * prefix. Double-clicking or pressing btnSec closes the window.
 */
using VelteRel.DAL;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for VaryantSecModal.xaml
    /// </summary>
    public partial class VaryantSecModal : Window
    {
        List<MX_001_ITEMS> varyantlar = new List<MX_001_ITEMS>();
        public MX_001_ITEMS SecilenVaryant { get; set; } = null;
        string secilenUrunAdi = "";
        /// <summary>
        /// Name of the current choice before the prefix was added, used to undo the prefix when
        /// another row is picked.
        /// </summary>
        string secilenVaryantOrijinalAdi = null;
        public VaryantSecModal(List<MX_001_ITEMS> _varyantlar, string _secilenUrunAdi)
        {
            InitializeComponent();
            varyantlar = _varyantlar;
            lvVaryantlar.ItemsSource = null;
            lvVaryantlar.ItemsSource = varyantlar;
            secilenUrunAdi = _secilenUrunAdi;
            this.Title = secilenUrunAdi;
        }

        private void lvVaryantlar_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }

        private void lvVaryantlar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            var item = ((System.Windows.Controls.ListView)sender).SelectedItem;
            if (item != null)
            {
                btnSec.IsEnabled = true;
                if (SecilenVaryant != null)
                    SecilenVaryant.Name = secilenVaryantOrijinalAdi;
                SecilenVaryant = (MX_001_ITEMS)item;
                secilenVaryantOrijinalAdi = SecilenVaryant.Name;
                SecilenVaryant.Name = secilenUrunAdi + " - " + SecilenVaryant.Name;
            }
        }

        private void btnSec_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
