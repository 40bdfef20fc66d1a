/*
 * Tells drawing code whether a diagram is drawn on canvas, printed, or exported.
 */
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Diagram.Core.Native;
namespace DevExpress.Xpf.Diagram {
	public enum DiagramDrawingContext {
		Canvas,
		Print,
		ExportToImage
	}
}
