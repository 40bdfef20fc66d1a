/*
 * Keys that name theme resources for the binding editor dialog and for property-grid editors of
 * diagram settings such as arrows, colors and padding.
 */
using DevExpress.Xpf.Utils.Themes;
namespace DevExpress.Xpf.Diagram.Native {
	public enum BindingEditorThemeKeys {
		EditorTemplate,
		DialogServiceTemplate,
		DialogWindowStyle
	}
	public enum PropertyGridEditorThemeKeys {
		BeginArrow,
		EndArrow,
		ConnectorType,
		ItemAngle,
		LineJumpPlacement,
		LineJumpStyle,
		CanvasSizeMode,
		ThemeSelector,
		ForegroundColorSelector,
		BackgroundColorSelector,
		StrokeColorSelector,
		SelectedStencils,
		Padding,
		BrushEditor,
		Anchors,
		HeaderPadding,
		DashType
	}
}
