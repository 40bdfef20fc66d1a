/*
 * Markup extensions that resolve a localized rich-edit string once, when the XAML is loaded. One
 * reads from XpfRichEditLocalizer by RichEditControlStringId. The other reads from
 * XtraRichEditLocalizer by XtraRichEditStringId and passes the text through
 * BarItemCaptionConverter.RemoveShortcuts. Each class's static constructor makes one GetString
 * call and discards the result, so the localizer's static setup runs before any instance asks for
 * a value.
 */
using System;
using System.Windows.Markup;
using DevExpress.Utils.Commands;
using DevExpress.Utils.Localization;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
using DevExpress.Xpf.RichEdit.Localization;
namespace DevExpress.Xpf.RichEdit {
	public class RichEditControlLocalizedStringExtension : MarkupExtension {
		static RichEditControlLocalizedStringExtension() {
			XpfRichEditLocalizer.GetString(RichEditControlStringId.Caption_BookmarkFormAddButton);
		}
		readonly RichEditControlStringId stringId;
		public RichEditControlLocalizedStringExtension(RichEditControlStringId stringId) {
			this.stringId = stringId;
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			return XpfRichEditLocalizer.GetString(stringId);
		}
	}
	public class RichEditLocalizedStringExtension : MarkupExtension {
		static RichEditLocalizedStringExtension() {
			XtraRichEditLocalizer.GetString(XtraRichEditStringId.DialogNameSaveAs);
		}
		readonly XtraRichEditStringId stringId;
		readonly DevExpress.Office.Internal.BarItemCaptionConverter captionConverter;
		public RichEditLocalizedStringExtension(XtraRichEditStringId stringId) {
			this.stringId = stringId;
			this.captionConverter = new DevExpress.Office.Internal.BarItemCaptionConverter();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			string value = XtraRichEditLocalizer.GetString(stringId);
			return captionConverter.RemoveShortcuts(value);
		}
	}
}
