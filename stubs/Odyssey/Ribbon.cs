// Stand-in for Odyssey.Controls (WPF ribbon): plain WPF windows, tabs, groups and buttons with the members the VelteRel program uses.
// The application menu is a WPF Menu shown beside the tab headers.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Odyssey.Controls
{
    public class RibbonWindow : Window { }

    /// <summary>The ribbon: WPF's TabControl holds the tabs; ApplicationMenu sits beside their headers.</summary>
    public class RibbonBar : TabControl
    {
        public RibbonBar()
        {
            var menu = new FrameworkElementFactory(typeof(ContentPresenter));
            menu.SetValue(DockPanel.DockProperty, Dock.Left);
            menu.SetBinding(ContentPresenter.ContentProperty, new Binding("ApplicationMenu") { RelativeSource = RelativeSource.TemplatedParent });
            var tabs = new FrameworkElementFactory(typeof(TabPanel));
            tabs.SetValue(Panel.IsItemsHostProperty, true);
            var headers = new FrameworkElementFactory(typeof(DockPanel));
            headers.SetValue(DockPanel.DockProperty, Dock.Top);
            headers.AppendChild(menu);
            headers.AppendChild(tabs);
            var content = new FrameworkElementFactory(typeof(ContentPresenter), "PART_SelectedContentHost");
            content.SetValue(ContentPresenter.ContentSourceProperty, "SelectedContent");
            var root = new FrameworkElementFactory(typeof(DockPanel));
            root.AppendChild(headers);
            root.AppendChild(content);
            Template = new ControlTemplate(typeof(RibbonBar)) { VisualTree = root };
        }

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

    public class RibbonApplicationMenu : Menu { }

    public class RibbonApplicationMenuItem : MenuItem { }

    public class RibbonThumbnail : Control
    {
        public ImageSource ImageSource { get; set; }
    }
}
