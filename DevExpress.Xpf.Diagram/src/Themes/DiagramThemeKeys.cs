/*
 * Markup extensions and enums that name the theme resources of the diagram designer's commands,
 * pages, page groups and button groups, and of the control's own visuals. Each extension class
 * subclasses ThemeKeyExtensionBase with one key enum, so XAML can use a value of that enum as a
 * resource key. The classes add nothing beyond their parameterless constructors, and all behavior
 * comes from the base class.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Utils;
using DevExpress.Xpf.Utils.Themes;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
namespace DevExpress.Xpf.Diagram.Themes {
	public class DesignerControlCommandsThemeKeysExtension : ThemeKeyExtensionBase<DesignerControlCommandsThemeKeys> {
		public DesignerControlCommandsThemeKeysExtension() { }
	}
	public class DesignerControlSourceItemsThemeKeysExtension : ThemeKeyExtensionBase<DesignerControlSourceItemsThemeKeys> {
		public DesignerControlSourceItemsThemeKeysExtension() { }
	}
	public class DesignerControlPageCategoriesThemeKeysExtension : ThemeKeyExtensionBase<DesignerControlPageCategoriesThemeKeys> {
		public DesignerControlPageCategoriesThemeKeysExtension() : base() { }
	}
	public class DesignerControlPageThemeKeysExtension : ThemeKeyExtensionBase<DesignerControlPageThemeKeys> {
		public DesignerControlPageThemeKeysExtension() : base() { }
	}
	public class DesignerControlPageGroupThemeKeysExtension : ThemeKeyExtensionBase<DesignerControlPageGroupThemeKeys> {
		public DesignerControlPageGroupThemeKeysExtension() : base() { }
	}
	public class DesignerControlBarButtonGroupThemeKeysExtension : ThemeKeyExtensionBase<DesignerControlBarButtonGroupThemeKeys> {
		public DesignerControlBarButtonGroupThemeKeysExtension() : base() { }
	}
	/// <summary>
	/// Keys for theme values of the page border, grid lines, selection preview, connector arrow
	/// size and drag-preview opacity.
	/// </summary>
	public enum ControlsThemeKeys {
		PageBorderBrush,
		GridLineBrush,
		SelectionPreviewBackground,
		SelectionPreviewBorderBrush,
		PageBorderThickness,
		DiagramConnectorArrowSize,
		DragPreviewOpacity
	}
	/// <summary>
	/// Keys for the styles of the font and text-alignment button groups, looked up through
	/// DesignerControlBarButtonGroupThemeKeysExtension above.
	/// </summary>
	public enum DesignerControlBarButtonGroupThemeKeys {
		FontSizeAndFamilyButtonGroupStyle,
		FontTypeAndColorButtonGroupStyle,
		HorizontalTextAlignmentButtonGroupStyle,
		VerticalTextAlignmentButtonGroupStyle
	}
}
