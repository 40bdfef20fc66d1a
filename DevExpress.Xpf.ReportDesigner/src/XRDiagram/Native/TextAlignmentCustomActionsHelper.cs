/*
 * Text alignment counterpart of the font helper: applies a SetTextAlignmentState and returns the
 * state that restores the control. Before writing it records the ShouldSerializeTextAlignment
 * result, the old property value, the UseTextAlignment flag and the current alignment; the
 * explicit alignment assignment or ResetTextAlignment follows the property write, so it decides
 * the final alignment, and the flag is written last.
 */
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	static class TextAlignmentCustomActionsHelper {
		internal static SetTextAlignmentState GetTextAlignmentState(SetTextAlignmentState state) {
			XRControlDiagramItem diagramItem = (XRControlDiagramItem)state.Finder.FindItem();
			bool oldShouldSetTextAlignment = diagramItem.XRObject.ShouldSerializeTextAlignment();
			object oldValue = state.Property.GetValue(diagramItem);
			bool oldUseStyleSettings = diagramItem.XRObject.StylePriority.UseTextAlignment;
			XtraPrinting.TextAlignment textAlignment = diagramItem.XRObject.TextAlignment;
			state.Property.SetValue(diagramItem, state.Value);
			if(state.ShouldSetTextAlignment)
				XRDiagramItemProperties.TextAlignmentProperty.SetValue(diagramItem, state.XRTextAlignment);
			else
				diagramItem.XRObject.ResetTextAlignment();
			diagramItem.XRObject.StylePriority.UseTextAlignment = state.UseStyleSettings;
			return new SetTextAlignmentState(oldValue, oldUseStyleSettings, state.Finder, state.Property, textAlignment, oldShouldSetTextAlignment);
		}
	}
}
