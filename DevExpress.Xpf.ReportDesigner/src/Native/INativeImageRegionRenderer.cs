/*
 * Paints into a GDI+ Graphics, given the invalidated area, the viewport and the zoom factor.
 */
using System.Drawing;
using System.Windows;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public interface INativeImageRegionRenderer {
        void Render(Graphics graphics, Rect invalidateRect, Rect viewPort, double zoomFactor);
    }
}
