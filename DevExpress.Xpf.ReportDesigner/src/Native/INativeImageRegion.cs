/*
 * Describes a drawable region by its logical bounds, its visibility and the renderer that paints
 * it.
 */
using System.Windows;
using DevExpress.Diagram.Core;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public interface INativeImageRegion {
        INativeImageRegionRenderer Renderer { get; }
        Rect LogicBounds { get; }
        bool Visible { get; }
    }
}
