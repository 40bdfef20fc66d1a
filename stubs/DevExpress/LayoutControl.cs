// Stand-in for DevExpress WPF LayoutControl (DevExpress.Xpf.LayoutControl): WPF panels and a labelled content
// control with the members the VelteRel program uses; item moving, sizing and animation are not done.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/layoutcontrol", "DevExpress.Xpf.LayoutControl")]

namespace DevExpress.Xpf.LayoutControl
{
    public enum ScrollBars { None, Auto }

    /// <summary>WPF's StackPanel.</summary>
    public class LayoutControl : StackPanel
    {
        public Thickness Padding { get; set; }
    }

    /// <summary>WPF's WrapPanel; the layout-editing switches are kept but do nothing.</summary>
    public class FlowLayoutControl : WrapPanel
    {
        public bool BreakFlowToFit { get; set; }
        public bool AllowItemMoving { get; set; }
        public bool AllowLayerSizing { get; set; }
        public bool AnimateItemMoving { get; set; }
        public bool AllowMaximizedElementMoving { get; set; }
        public bool ShowLayerSeparators { get; set; }
        public bool StretchContent { get; set; }
        public bool AnimateItemMaximization { get; set; }
        public ScrollBars ScrollBars { get; set; }
    }

    /// <summary>A content control whose Label is WPF's Header.</summary>
    public class LayoutItem : HeaderedContentControl
    {
        public object Label { get { return Header; } set { Header = value; } }
    }

    public class GroupBox : System.Windows.Controls.GroupBox { }
}
