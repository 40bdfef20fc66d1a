// Stand-in for DevExpress WPF Bars (DevExpress.Xpf.Bars), on WPF's own controls: a PopupMenu set as an element's
// DXContextMenu, and a TableView's RowCellMenuCustomizations, are its context menu; StatusBarControl shows its items'
// Content. Choosing an item raises its ItemClick. BarManager shows only its content: its Items are where bar items are
// declared, and no bar or menu here links them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/bars", "DevExpress.Xpf.Bars")]

namespace DevExpress.Xpf.Bars
{
    public enum BarItemAlignment { Default, Far }

    public class ItemClickEventArgs : RoutedEventArgs { }
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public abstract class BarItem : FrameworkContentElement
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(BarItem));
        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }
    }

    public class BarButtonItem : BarItem
    {
        public bool IsVisible { get; set; } = true;
        public event ItemClickEventHandler ItemClick;
        internal void OnItemClick() { ItemClick?.Invoke(this, new ItemClickEventArgs()); }
    }

    public class BarStaticItem : BarItem
    {
        public BarItemAlignment Alignment { get; set; }
    }

    [ContentProperty("Items")]
    public class PopupMenu : FrameworkContentElement
    {
        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();

        /// <summary>A context menu of the visible button items, read each time it opens.</summary>
        internal static ContextMenu ContextMenuOf(IList<BarItem> items)
        {
            var menu = new ContextMenu();
            menu.Opened += (s, e) =>
            {
                menu.Items.Clear();
                foreach (var item in items.OfType<BarButtonItem>().Where(i => i.IsVisible))
                {
                    var entry = new MenuItem { Header = item.Content };
                    entry.Click += (o, a) => item.OnItemClick();
                    menu.Items.Add(entry);
                }
            };
            return menu;
        }
    }

    /// <summary>WPF's DockPanel around the bar-using content. Items declares bar items; none is shown.</summary>
    public class BarManager : DockPanel
    {
        public static readonly DependencyProperty DXContextMenuProperty = DependencyProperty.RegisterAttached("DXContextMenu", typeof(PopupMenu), typeof(BarManager),
            new PropertyMetadata(null, (d, e) => ((FrameworkElement)d).ContextMenu = e.NewValue == null ? null : PopupMenu.ContextMenuOf(((PopupMenu)e.NewValue).Items)));
        public static PopupMenu GetDXContextMenu(DependencyObject element) { return (PopupMenu)element.GetValue(DXContextMenuProperty); }
        public static void SetDXContextMenu(DependencyObject element, PopupMenu value) { element.SetValue(DXContextMenuProperty, value); }
        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();
    }

    /// <summary>Shows each item's Content side by side, following later changes.</summary>
    [ContentProperty("Items")]
    public class StatusBarControl : ContentControl
    {
        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();

        public StatusBarControl()
        {
            var panel = new StackPanel { Orientation = Orientation.Horizontal };
            Content = panel;
            Items.CollectionChanged += (s, e) =>
            {
                panel.Children.Clear();
                foreach (var item in Items)
                {
                    var shown = new ContentControl { Margin = new Thickness(4, 0, 4, 0) };
                    shown.SetBinding(ContentProperty, new Binding("Content") { Source = item });
                    panel.Children.Add(shown);
                }
            };
        }
    }
}
