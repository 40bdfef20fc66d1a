/*
 * Applies a SetFontState to a report control and returns the state that undoes it. Before writing
 * it captures the ShouldSerializeFont result, the old property value, the UseFont flag and the
 * current Font; the explicit font assignment or ResetFont comes after the property write, so it
 * decides the final font.
 */
using System.Drawing;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	static class FontCustomActionsHelper {
		internal static SetFontState GetFontState(SetFontState state) {
			XRControlDiagramItem diagramItem = (XRControlDiagramItem)state.Finder.FindItem();
			bool oldShouldSetFont = diagramItem.XRObject.ShouldSerializeFont();
			object oldValue = state.Property.GetValue(diagramItem);
			bool oldUseStyleSettings = diagramItem.XRObject.StylePriority.UseFont;
			Font font = diagramItem.XRObject.Font;
			state.Property.SetValue(diagramItem, state.Value);
			// ShouldSetFont false clears the control's own font instead of storing state.Font.
			if(state.ShouldSetFont)
				XRDiagramItemProperties.FontProperty.SetValue(diagramItem, state.Font);
			else
				diagramItem.XRObject.ResetFont();
			diagramItem.XRObject.StylePriority.UseFont = state.UseStyleSettings;
			return new SetFontState(oldValue, oldUseStyleSettings, state.Finder, state.Property, font, oldShouldSetFont);
		}
	}
}
