/*
 * One-way WPF value converter that turns any value into a font family built from that value's
 * string form.
 */
using System;
using System.Windows.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class FontFamilyStringToActualFontFamilyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value falls back to the "Times New Roman" family. Anything else is passed
            // through ToString, so a non-string value becomes a family named by its text.
            return new System.Windows.Media.FontFamily((value == null) ? "Times New Roman" : value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion only runs from source to target, so any binding that writes back through
            // this converter throws.
            throw new NotSupportedException();
        }
    }
}
