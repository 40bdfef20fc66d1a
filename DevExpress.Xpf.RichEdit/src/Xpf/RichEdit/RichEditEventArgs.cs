/*
 * Event argument types that give handlers a menu, or the visual data for custom marks. The two
 * menu argument types reject a null menu when they are built, but their Menu setters accept any
 * value, including null, so a handler can replace or clear the menu. CustomMarkDrawEventArgs does
 * no check and exposes its collection as read-only.
 */
namespace DevExpress.Xpf.RichEdit
{
    using DevExpress.Xpf.Bars;
    using DevExpress.XtraRichEdit.Layout.Export;
    using System;

    public class PopupMenuShowingEventArgs : EventArgs
    {
        private DevExpress.Xpf.Bars.PopupMenu menu;

        public PopupMenuShowingEventArgs(DevExpress.Xpf.Bars.PopupMenu menu)
        {
            // Guard throws here if menu is null. This check covers only the constructor, not the
            // setter below.
            DevExpress.Utils.Guard.ArgumentNotNull(menu, "menu");
            this.menu = menu;
        }

        public DevExpress.Xpf.Bars.PopupMenu Menu
        {
            get
            {
                return this.menu;
            }
            set
            {
                // No null check is made here, so code that reads Menu after handlers have run must
                // allow for a replaced or null menu.
                this.menu = value;
            }
        }
    }

    public class HoverMenuShowingEventArgs : EventArgs
    {
        private RichEditHoverMenu menu;

        public HoverMenuShowingEventArgs(RichEditHoverMenu menu)
        {
            DevExpress.Utils.Guard.ArgumentNotNull(menu, "menu");
            this.menu = menu;
        }

        public RichEditHoverMenu Menu
        {
            get
            {
                return this.menu;
            }
            set
            {
                this.menu = value;
            }
        }
    }

    public class CustomMarkDrawEventArgs : EventArgs
    {
        private readonly CustomMarkVisualInfoCollection visualInfoCollection;

        public CustomMarkDrawEventArgs(CustomMarkVisualInfoCollection visualInfoCollection)
        {
            // Unlike the menu argument types, a null collection is stored without any check.
            this.visualInfoCollection = visualInfoCollection;
        }

        public CustomMarkVisualInfoCollection VisualInfoCollection
        {
            get
            {
                return this.visualInfoCollection;
            }
        }
    }
}
