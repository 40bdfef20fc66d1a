// Stand-in for Odyssey.Controls (WPF ribbon): plain WPF windows, tabs, groups and buttons with the members the VelteRel program uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace Odyssey.Controls
{
    public class RibbonWindow : Window { }

    /// <summary>The ribbon: WPF's TabControl holds the tabs; ApplicationMenu sits beside them.</summary>
    public class RibbonBar : TabControl
    {
        public RibbonApplicationMenu ApplicationMenu { get; set; }
        public object ContextualTabSet { get; set; }
    }

    /// <summary>A tab whose groups sit side by side in a WPF StackPanel.</summary>
    [ContentProperty("Groups")]
    public class RibbonTabItem : TabItem
    {
        readonly StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
        public RibbonTabItem() { Content = panel; }
        public UIElementCollection Groups { get { return panel.Children; } }
        public string Title { get { return Header as string; } set { Header = value; } }
    }

    public class RibbonGroup : HeaderedItemsControl
    {
        public string Title { get { return Header as string; } set { Header = value; } }
    }

    public class RibbonButton : Button { }

    public class RibbonApplicationMenu : ItemsControl { }

    public class RibbonApplicationMenuItem : MenuItem { }

    public class RibbonThumbnail : Control
    {
        public ImageSource ImageSource { get; set; }
    }
}
