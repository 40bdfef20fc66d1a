using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for Hakkimizda.xaml
    /// </summary>
    public partial class Hakkimizda : UserControl
    {
        public Hakkimizda()
        {
            InitializeComponent();
            this.Loaded += Hakkimizda_Loaded;
        }
        private void Hakkimizda_Loaded(object sender, RoutedEventArgs e)
        {
            Classes.HotKeyPress key = new Classes.HotKeyPress();
            this.CommandBindings.AddRange(key.HotKeyPressList());
            // Escape reuses the button handler, whose arguments go unused, so both close the popup
            // the same way.
            key.ESC_Press += button_Click;
        }
        private void button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The popup closes only when the hosting window is a JalmevexPopup; any other
                // host, or none, leaves it open.
                Classes.JalmevexPopup window = (Classes.JalmevexPopup)Window.GetWindow(this);
                window.Close();
            }
            catch (Exception)
            {
            }
        }
    }
}
