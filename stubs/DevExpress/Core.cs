// Stand-in for DevExpress WPF Core (DevExpress.Xpf.Core): DXWindow, DXTabControl/DXTabItem and the message-box
// localizer, handed on to WPF's Window and TabControl. Plain types with the members the VelteRel program uses.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Utils;
using DevExpress.Utils.Localization;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]

namespace DevExpress.Xpf.Core
{
    public class DXWindow : Window { }

    public class DXTabItem : TabItem
    {
        public DefaultBoolean AllowHide { get; set; }
    }

    public class TabControlTabHidingEventArgs : EventArgs { }
    public class TabControlTabHiddenEventArgs : EventArgs { }
    public delegate void TabControlTabHidingEventHandler(object sender, TabControlTabHidingEventArgs e);
    public delegate void TabControlTabHiddenEventHandler(object sender, TabControlTabHiddenEventArgs e);

    /// <summary>WPF's TabControl; the stand-in draws no close button, so TabHiding/TabHidden are never raised.</summary>
    public class DXTabControl : TabControl
    {
        public event TabControlTabHidingEventHandler TabHiding;
        public event TabControlTabHiddenEventHandler TabHidden;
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
