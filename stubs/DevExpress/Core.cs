// Stand-in for DevExpress WPF Core (DevExpress.Xpf.Core): DXWindow, DXTabControl/DXTabItem and the message-box
// localizer, handed on to WPF's Window and TabControl. A tab that allows hiding shows a close button in its header.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Utils.Localization;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]

namespace DevExpress.Xpf.Core
{
    public class DXWindow : Window { }

    /// <summary>WPF's TabItem; with AllowHide True its header shows a close button.</summary>
    public class DXTabItem : TabItem
    {
        DefaultBoolean allowHide = DefaultBoolean.Default;
        public DefaultBoolean AllowHide { get { return allowHide; } set { allowHide = value; HeaderTemplate = value == DefaultBoolean.True ? ClosableHeader() : null; } }

        static DataTemplate ClosableHeader()
        {
            var close = new FrameworkElementFactory(typeof(Button));
            close.SetValue(DockPanel.DockProperty, Dock.Right);
            close.SetValue(ContentControl.ContentProperty, "×");
            close.SetValue(MarginProperty, new Thickness(6, 0, 0, 0));
            close.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) =>
            {
                DependencyObject element = (DependencyObject)s;
                while (!(element is DXTabItem)) element = VisualTreeHelper.GetParent(element);
                ((DXTabItem)element).Hide();
            }));
            var title = new FrameworkElementFactory(typeof(ContentPresenter));
            title.SetBinding(ContentPresenter.ContentProperty, new Binding());
            var header = new FrameworkElementFactory(typeof(DockPanel));
            header.AppendChild(close);
            header.AppendChild(title);
            return new DataTemplate { VisualTree = header };
        }

        /// <summary>Has the tab control hide this tab, selected or not.</summary>
        void Hide()
        {
            (ItemsControl.ItemsControlFromItemContainer(this) as DXTabControl)?.OnTabHiding(this);
        }
    }

    /// <summary>Item is the tab being hidden.</summary>
    public class TabControlTabHidingEventArgs : EventArgs
    {
        public TabControlTabHidingEventArgs(object item) { Item = item; }
        public object Item { get; }
    }
    public class TabControlTabHiddenEventArgs : EventArgs { }
    public delegate void TabControlTabHidingEventHandler(object sender, TabControlTabHidingEventArgs e);
    public delegate void TabControlTabHiddenEventHandler(object sender, TabControlTabHiddenEventArgs e);

    /// <summary>WPF's TabControl; a tab's close button raises TabHiding, then TabHidden.</summary>
    public class DXTabControl : TabControl
    {
        public event TabControlTabHidingEventHandler TabHiding;
        public event TabControlTabHiddenEventHandler TabHidden;

        internal void OnTabHiding(object item)
        {
            TabHiding?.Invoke(this, new TabControlTabHidingEventArgs(item));
            TabHidden?.Invoke(this, new TabControlTabHiddenEventArgs());
        }
    }

    public enum DXMessageBoxStringId { Ok, Cancel, Yes, No }

    /// <summary>Button captions for DXMessageBox. The stand-in's DXMessageBox is WPF's MessageBox, which takes its captions from Windows, so these strings are neither kept nor shown.</summary>
    public class DXMessageBoxLocalizer : XtraLocalizer<DXMessageBoxStringId> { }
}

namespace DevExpress.Utils.Localization
{
    public class XtraLocalizer<T>
    {
        protected virtual void PopulateStringTable() { }
        protected void AddString(T id, string value) { }
        public static void SetActiveLocalizerProvider(Internal.DefaultActiveLocalizerProvider<T> value) { }
    }
}

namespace DevExpress.Utils.Localization.Internal
{
    public class DefaultActiveLocalizerProvider<T>
    {
        public DefaultActiveLocalizerProvider(XtraLocalizer<T> localizer) { }
    }
}
