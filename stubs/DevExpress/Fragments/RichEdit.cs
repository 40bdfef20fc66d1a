// Stand-in for DevExpress RichEdit types (DevExpress, not served) that the fragments in
// DevExpress.Xpf.RichEdit name; only what those files use.
using System;

namespace DevExpress.Utils
{
    public static class Guard
    {
        public static void ArgumentNotNull(object value, string name)
        {
            if (value == null) throw new ArgumentNullException(name);
        }
    }
    public class ToolTipControlInfo { }
}

namespace DevExpress.Xpf.RichEdit
{
    /// <summary>
    /// This is an empty class in this stub and not even a WPF control, while DevExpress's
    /// RichEditControl is a rich-text editor control.
    /// </summary>
    public class RichEditControl { }
    public class RichEditHoverMenu { }
}

namespace DevExpress.Xpf.RichEdit.Views
{
    public class XpfRichEditViewAdapter { }
}

namespace DevExpress.XtraRichEdit
{
    public interface IRichEditControl { }
    public class PrepareHoverMenuEventArgs : EventArgs { }
    public class PreparePopupMenuEventArgs : EventArgs { }
    public class InnerCommentControl { }
    public class RichEditCommandId { }
}

namespace DevExpress.XtraRichEdit.Commands
{
    public class RichEditCommand { }
    public class StyleFormattingBase { }
}

namespace DevExpress.XtraRichEdit.Model
{
    public class CharacterProperties { }
}

namespace DevExpress.XtraRichEdit.Mouse
{
    public class MouseWheelEventArgsEx : EventArgs { }
}

namespace DevExpress.XtraRichEdit.Printing
{
    public class RichEditViewPageCreatedEventArgs : EventArgs { }
}

namespace DevExpress.XtraRichEdit.Layout.Export
{
    public class CustomMarkVisualInfoCollection { }
}

namespace DevExpress.XtraRichEdit.Services
{
    public class RichEditCommandFactoryService { }
}
