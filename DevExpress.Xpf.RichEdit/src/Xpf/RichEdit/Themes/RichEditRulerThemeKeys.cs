/*
 * Declares a public enumeration of keys for ruler templates and styles, covering horizontal and
 * vertical rulers, tick marks, indent, tab and table hot zones, and shadows. Values are implicit,
 * so HorizontalRulerControlTemplate is 0 and VerticalRulerShadowStyle is 24. Inserting a member
 * shifts every later value.
 */
namespace DevExpress.Xpf.RichEdit.Themes {
	public enum RichEditRulerThemeKeys {
		HorizontalRulerControlTemplate,
		VerticalRulerControlTemplate,
		ActiveAreaControlTemplate,
		HorizontalSpaceAreaControlTemplate,
		VerticalSpaceAreaControlTemplate,
		TickMarkControlTemplate,
		NumberTickMarkControlTemplate,
		DefaultTabControlTemplate,
		DisabledHotZoneControlTemplate,
		LeftIndentHotZoneControlTemplate,
		FirstLineIndentHotZoneControlTemplate,
		LeftIndentBottomHotZoneControlTemplate,
		RightTabHotZoneControlTemplate,
		LeftTabHotZoneControlTemplate,
		CenterTabHotZoneControlTemplate,
		DecimalTabHotZoneControlTemplate,
		HorizontalTableHotZoneControlTemplate,
		TabTypeToggleBackgroundControlTemplate,
		TabTypeToggleHotZoneControlTemplate,
		HorizontalRulerBackgroundControlTemplate,
		VerticalRulerBackgroundControlTemplate,
		HorizontalRulerContentStyle,
		VerticalRulerContentStyle,
		HorizontalRulerShadowStyle,
		VerticalRulerShadowStyle
	}
}
