// Stand-in for DevExpress WPF Bars (DevExpress.Xpf.Bars): plain holders of the bar items, context menus and
// status bar the VelteRel program declares. The stand-in shows no menus, so ItemClick is never raised.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/bars", "DevExpress.Xpf.Bars")]

namespace DevExpress.Xpf.Bars
{
    public enum BarItemAlignment { Default, Far }

    public class ItemClickEventArgs : RoutedEventArgs { }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public abstract class BarItem : FrameworkContentElement
    {
        public object Content { get; set; }
    }

    public class BarButtonItem : BarItem
    {
        public bool IsVisible { get; set; } = true;
        public event ItemClickEventHandler ItemClick;
    }

    public class BarStaticItem : BarItem
    {
        public BarItemAlignment Alignment { get; set; }
    }

    [ContentProperty("Items")]
    public class PopupMenu : FrameworkContentElement
    {
        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();
    }

    /// <summary>WPF's ContentControl around the bar-using content.</summary>
    public class BarManager : ContentControl
    {
        public static readonly DependencyProperty DXContextMenuProperty = DependencyProperty.RegisterAttached("DXContextMenu", typeof(PopupMenu), typeof(BarManager));
        public static PopupMenu GetDXContextMenu(DependencyObject element) { return (PopupMenu)element.GetValue(DXContextMenuProperty); }
        public static void SetDXContextMenu(DependencyObject element, PopupMenu value) { element.SetValue(DXContextMenuProperty, value); }
        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();
    }

    [ContentProperty("Items")]
    public class StatusBarControl : Control
    {
        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();
    }
}
