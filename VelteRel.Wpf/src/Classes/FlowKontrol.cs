/*
 * Configures a DevExpress flow layout as a fixed arrangement: item moving, dropping and layer
 * sizing are off, animations are disabled, separators show, and content stretches.
 */
using DevExpress.Xpf.LayoutControl;

namespace VelteRel.Wpf.Classes
{
    public class FlowKontrol:FlowLayoutControl
    {
        public FlowKontrol()
        {
            BreakFlowToFit = false;
            AllowItemMoving = false;
            AllowLayerSizing = false;
            AnimateItemMoving = false;
            AllowMaximizedElementMoving = false;
            AllowDrop = false;
            ShowLayerSeparators = true;
            StretchContent = true;
            ForceCursor = true;
            AnimateItemMaximization = false;
        }
    }
}
