/*
 * Declares three public interfaces. One exposes a dependency property. One holds a RichEditControl
 * reference and receives styles through ClearItems and AddItem. One reports whether a tooltip
 * exists and returns tooltip info for a given point.
 */
using System.Windows;
using DevExpress.Xpf.Utils;
using System.Windows.Automation;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.RichEdit.UI;
using DevExpress.Xpf.RichEdit.Views;
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraRichEdit.Layout;
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit.Printing;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraRichEdit.Mouse;
using DevExpress.XtraRichEdit.Ruler;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.Xpf.Core;
using DevExpress.Utils;
using DevExpress.XtraRichEdit.Forms;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.Xpf.Bars;
namespace DevExpress.XtraRichEdit.Internal {
	public interface IRichEditControlDependencyPropertyOwner {
		DependencyProperty DependencyProperty { get; }
	}
	#region IRichEditStyleControlOwner
	public interface IRichEditStyleControlOwner {
		/// <summary>
		/// The property has a setter, so an implementer's link to the control can be assigned or
		/// replaced after construction.
		/// </summary>
		Xpf.RichEdit.RichEditControl RichEditControl { get; set; }
		void ClearItems();
		void AddItem(XtraRichEdit.Commands.StyleFormattingBase style, XtraRichEdit.Model.CharacterProperties properties);
	}
	#endregion
	#region IToolTipControlClient
	public interface IToolTipControlClient {
		bool HasToolTip { get; }
		ToolTipControlInfo GetObjectInfo(Point point);
	}
	#endregion
}
