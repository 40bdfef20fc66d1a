/*
 * Immutable states passed through transaction apply functions: the base holds the property value,
 * a StylePriority flag, the item's finder and the property, and the two subclasses add an explicit
 * font or text alignment plus whether to set or reset it. Apply functions return a new instance
 * filled with the prior values, which serves as the undo state.
 */
using System.ComponentModel;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	class SetStylePriorityState {
		readonly object value;
		readonly bool useStyleSettings;
		readonly DiagramItemFinder finder;
		readonly PropertyDescriptor property;
		public SetStylePriorityState(object value, bool useStyleSettings, DiagramItemFinder finder, PropertyDescriptor property) {
			this.value = value;
			this.useStyleSettings = useStyleSettings;
			this.finder = finder;
			this.property = property;
		}
		public object Value { get { return value; } }
		public bool UseStyleSettings { get { return useStyleSettings; } }
		public DiagramItemFinder Finder { get { return finder; } }
		public PropertyDescriptor Property { get { return property; } }
	}
	class SetFontState : SetStylePriorityState {
		readonly System.Drawing.Font font;
		/// <summary>
		/// True makes GetFontState assign Font; false makes it reset the control's font, and Font
		/// then goes unused.
		/// </summary>
		readonly bool shouldSetFont;
		public SetFontState(object value, bool useStyleFont, DiagramItemFinder finder, PropertyDescriptor property, System.Drawing.Font font, bool shouldSetFont)
			: base(value, useStyleFont, finder, property) {
			this.font = font;
			this.shouldSetFont = shouldSetFont;
		}
		public System.Drawing.Font Font { get { return font; } }
		public bool ShouldSetFont { get { return shouldSetFont; } }
	}
	class SetTextAlignmentState : SetStylePriorityState {
		readonly XtraPrinting.TextAlignment xrTextAlignment;
		/// <summary>
		/// Same choice as for fonts: true assigns XRTextAlignment, false resets the control's text
		/// alignment.
		/// </summary>
		readonly bool shouldSetTextAlignment;
		public SetTextAlignmentState(object value, bool useStyleSettings, DiagramItemFinder finder, PropertyDescriptor property, XtraPrinting.TextAlignment xrTextAlignment, bool shouldSetTextaAlignment)
			: base(value, useStyleSettings, finder, property) {
			this.xrTextAlignment = xrTextAlignment;
			this.shouldSetTextAlignment = shouldSetTextaAlignment;
		}
		public XtraPrinting.TextAlignment XRTextAlignment { get { return xrTextAlignment; } }
		public bool ShouldSetTextAlignment { get { return shouldSetTextAlignment; } }
	}
}
