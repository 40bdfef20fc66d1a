/*
 * Declares a public enumeration of brush keys for the control, page and ruler parts. With implicit
 * numbering, RichEditControlBorderBrush is 0 and the last member is 15.
 */
namespace DevExpress.Xpf.RichEdit.Themes {
	public enum RichEditOffice2007ColorThemeKeys {
		RichEditControlBorderBrush,
		RichEditControlBackgroundBrush,
		RichEditControlBackgroundPatternBrush,
		PageShadowBackgroundBrush,
		PageBorderBrush,
		RulerBackgroundBrush,
		RulerBorderBrush,
		RulerTabHotZoneBrush,
		RulerIndentHotZoneBackgroundBrush,
		RulerIndentHotZoneBorderBrush,
		RulerTableHotZoneBackgroundBrush,
		RulerTableHotZoneBorderBrush,
		RulerTickMarkBrush,
		RulerDefaultTabMarkBrush,
		RulerSpaceAreaBrush,
		TabTypeToggleHotZoneControlTemplateBackgroundBrush
	}
}
