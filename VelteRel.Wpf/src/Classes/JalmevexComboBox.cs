/*
 * A DevExpress combo box with a nullable Searcable dependency property. The property is read when
 * the control loads and switches autocomplete, incremental filtering and immediate popup on
 * together or off together.
 */
using System.Windows;
using DevExpress.Xpf.Editors;

namespace VelteRel.Wpf.Classes
{
    public class JalmevexComboBox : ComboBoxEdit
    {
        public JalmevexComboBox()
        {
            this.Loaded += JalmevexComboBox_Loaded;
        }

        public bool? Searcable
        {
            get { return this.GetValue(JalmevexComboBox.SearcableProperty) as bool?; }
            set { SetValue(JalmevexComboBox.SearcableProperty, value); }
        }
        void JalmevexComboBox_Loaded(object sender, RoutedEventArgs e)
        {
            // Only an explicit true turns search on. Both false and the unset null value turn all
            // three settings off, and a later change takes effect only on the next Loaded.
            if(Searcable==true)
            {
                this.AutoComplete = true;
                this.IncrementalFiltering = true;
                this.ImmediatePopup = true;
            }
            else
            {
                this.AutoComplete = false;
                this.IncrementalFiltering = false;
                this.ImmediatePopup = false;
            }
        }

        public static readonly DependencyProperty SearcableProperty = DependencyProperty.Register("Searcable", typeof(bool?), typeof(JalmevexComboBox));
    }
}
