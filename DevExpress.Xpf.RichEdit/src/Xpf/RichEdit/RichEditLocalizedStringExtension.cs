/*
 * Builds captions that depend on the live editor, so these extensions also act as IValueConverter
 * instances and receive a control through a binding. The four margin converters share one base
 * whose Convert fetches a localized format string, takes preset margins in twips from the
 * subclass, converts them to the control's UI unit and fills in the format.
 * SuperTipHeaderExtension builds a command caption and appends the keyboard shortcut bound to that
 * command when the control reports one. Static constructors call XtraRichEditLocalizer once so its
 * setup runs first.
 */
using DevExpress.Office.Design.Internal;
using DevExpress.Office.Internal;
using DevExpress.Utils.Commands;
using DevExpress.Utils.Localization;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraRichEdit.Localization;
using DevExpress.XtraRichEdit.Model;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Forms;
using DevExpress.Xpf.RichEdit.Localization;
namespace DevExpress.Xpf.RichEdit {
	public abstract class RichEditPageMarginsStringExtension : MarkupExtension, IValueConverter {
		static RichEditPageMarginsStringExtension() {
			XtraRichEditLocalizer.GetString(XtraRichEditStringId.DialogNameSaveAs);
		}
		protected abstract XtraRichEditStringId StringId { get; }
		protected RichEditPageMarginsStringExtension() {
		}
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			var control = value as RichEditControl;
			// Without a RichEditControl that has an inner control, there is no UI unit to convert
			// into, so an empty string is shown instead of throwing.
			if (control == null || control.InnerControl == null)
				return string.Empty;
			DevExpress.Office.DocumentUnit unit = control.InnerControl.UIUnit;
			string format = XtraRichEditLocalizer.GetString(StringId);
			UIUnitConverter converter = new UIUnitConverter(UnitPrecisionDictionary.DefaultPrecisions);
			PageMargins margins = GetPredefinedMarginsInTwips();
			// Placeholders are filled in the order Left, Top, Right, Bottom, so the localized
			// format must use indices 0 to 3 in that sense. Each margin is converted from twips to
			// the control's current UI unit before ToString.
			return string.Format(format,
				converter.ToUIUnit(margins.Left, unit).ToString(),
				converter.ToUIUnit(margins.Top, unit).ToString(),
				converter.ToUIUnit(margins.Right, unit).ToString(),
				converter.ToUIUnit(margins.Bottom, unit).ToString());
		}
		protected abstract PageMargins GetPredefinedMarginsInTwips();
		/// <summary>
		/// Only the one-way direction works, so bindings that use these converters must not write
		/// back.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
	public class NormalPageMarginsConverter : RichEditPageMarginsStringExtension {
		/// <summary>
		/// Per-instance cache: on its first call for this extension object, ProvideValue creates a
		/// new NormalPageMarginsConverter and returns the same one afterwards, rather than
		/// returning itself.
		/// </summary>
		NormalPageMarginsConverter instance;
		#region Overrides
		protected override XtraRichEditStringId StringId { get { return XtraRichEditStringId.FormatText_PageSetup24Normal; } }
		protected override PageMargins GetPredefinedMarginsInTwips() {
			return PageMarginsProvider.GetNormalMarginsInTwips();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			if (instance == null)
				instance = new NormalPageMarginsConverter();
			return instance;
		}
		#endregion
	}
	public class NarrowPageMarginsConverter : RichEditPageMarginsStringExtension {
		NarrowPageMarginsConverter instance;
		protected override XtraRichEditStringId StringId { get { return XtraRichEditStringId.FormatText_PageSetup24Narrow; } }
		protected override PageMargins GetPredefinedMarginsInTwips() {
			return PageMarginsProvider.GetNarrowMarginsInTwips();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			if (instance == null)
				instance = new NarrowPageMarginsConverter();
			return instance;
		}
	}
	public class ModeratePageMarginsConverter : RichEditPageMarginsStringExtension {
		ModeratePageMarginsConverter instance;
		protected override XtraRichEditStringId StringId { get { return XtraRichEditStringId.FormatText_PageSetup24Moderate; } }
		protected override PageMargins GetPredefinedMarginsInTwips() {
			return PageMarginsProvider.GetModerateMarginsInTwips();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			if (instance == null)
				instance = new ModeratePageMarginsConverter();
			return instance;
		}
	}
	public class WidePageMarginsConverter : RichEditPageMarginsStringExtension {
		WidePageMarginsConverter instance;
		protected override XtraRichEditStringId StringId { get { return XtraRichEditStringId.FormatText_PageSetup24Wide; } }
		protected override PageMargins GetPredefinedMarginsInTwips() {
			return PageMarginsProvider.GetWideMarginsInTwips();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			if (instance == null)
				instance = new WidePageMarginsConverter();
			return instance;
		}
	}
	public class SuperTipHeaderExtension : MarkupExtension, IValueConverter {
		static SuperTipHeaderExtension() {
			XtraRichEditLocalizer.GetString(XtraRichEditStringId.DialogNameSaveAs);
		}
		readonly XtraRichEditStringId menuCaptionStringId;
		readonly RichEditCommandId commandId;
		readonly DevExpress.Office.Internal.BarItemCaptionConverter captionConverter;
		public SuperTipHeaderExtension(int commandId, XtraRichEditStringId menuCaptionStringId) {
			this.commandId = new RichEditCommandId(commandId);
			this.menuCaptionStringId = menuCaptionStringId;
			this.captionConverter = new DevExpress.Office.Internal.BarItemCaptionConverter();
		}
		public override object ProvideValue(IServiceProvider serviceProvider) {
			// The extension itself is the converter, so XAML receives this object and the caption
			// is computed later for each binding value.
			return this;
		}
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			string caption = XtraRichEditLocalizer.GetString(menuCaptionStringId);
			Keys key = Keys.None;
			ICommandAwareControl<RichEditCommandId> control = value as ICommandAwareControl<RichEditCommandId>;
			// Keys stays None when the value isn't a command-aware control or has no keyboard
			// handler.
			if ((control != null) && (control.KeyboardHandler != null))
				key = control.KeyboardHandler.GetKeys(commandId);
			string keyString = DevExpress.Office.Internal.KeysConverter.ToString(key);
			// With an empty key string the plain caption is used. Otherwise, for a caption Bold
			// and a key text Ctrl+B, the result is Bold (Ctrl+B), and then shortcuts are removed
			// from the whole string.
			string menuCaption = string.IsNullOrEmpty(keyString) ? caption : string.Format("{0} ({1})", caption, keyString);
			return captionConverter.RemoveShortcuts(menuCaption);
		}
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
