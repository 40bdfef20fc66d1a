/*
 * Declares a three-value tick-mark kind enumeration: Tick is 0 and therefore the default, HalfTick
 * is 1 and QuarterTick is 2.
 */
using System.Windows;
using DevExpress.XtraRichEdit.Layout;
using DevExpress.XtraRichEdit.Model;
using DevExpress.Xpf.RichEdit;
using DevExpress.Xpf.RichEdit.Themes;
using DevExpress.XtraRichEdit.Mouse;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraRichEdit.Services.Implementation;
namespace DevExpress.XtraRichEdit.Ruler {
	public enum RulerTickmarkType {
		Tick,
		HalfTick,
		QuarterTick
	}
}
