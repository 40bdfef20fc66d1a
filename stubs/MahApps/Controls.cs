// Stand-in for MahApps.Metro (MahApps.Metro.Controls): plain WPF controls with the members the VelteRel program uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://metro.mahapps.com/winfx/xaml/controls", "MahApps.Metro.Controls")]

namespace MahApps.Metro.Controls
{
    /// <summary>An on/off switch; WPF's ToggleButton keeps IsChecked.</summary>
    public class ToggleSwitch : ToggleButton
    {
        public string OnLabel { get; set; }
        public string OffLabel { get; set; }
    }

    public enum Position { Left, Right }

    /// <summary>A side panel; IsOpen shows or hides it.</summary>
    public class Flyout : HeaderedContentControl
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(Flyout),
            new PropertyMetadata(false, (d, e) => ((Flyout)d).Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed));
        public Flyout() { Visibility = Visibility.Collapsed; }
        public bool IsOpen { get { return (bool)GetValue(IsOpenProperty); } set { SetValue(IsOpenProperty, value); } }
        public Position Position { get; set; }
    }

    public class FlyoutsControl : ItemsControl { }
}
