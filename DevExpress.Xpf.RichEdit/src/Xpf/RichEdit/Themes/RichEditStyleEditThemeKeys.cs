/*
 * Declares a one-member public enumeration; TextBlockStyle has value 0.
 */
namespace DevExpress.Xpf.RichEdit.Themes {
	public enum RichEditStyleEditThemeKeys {
		TextBlockStyle
	}
}
