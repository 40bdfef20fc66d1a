/*
 * StringIdConverter specialized for RichEditControlStringId, resolving text through
 * XpfRichEditLocalizer.Active; the static constructor makes one discarded lookup so the localizer
 * is set up first.
 */
using DevExpress.Xpf.Core;
using DevExpress.Utils.Localization;
using DevExpress.Xpf.RichEdit.Localization;
namespace DevExpress.Xpf.RichEdit {
	public class RichEditStringIdConverter : StringIdConverter<RichEditControlStringId> {
		static RichEditStringIdConverter() {
			XpfRichEditLocalizer.GetString(RichEditControlStringId.Caption_BookmarkFormAddButton);
		}
		protected override XtraLocalizer<RichEditControlStringId> Localizer { get { return XpfRichEditLocalizer.Active; } }
	}
}
