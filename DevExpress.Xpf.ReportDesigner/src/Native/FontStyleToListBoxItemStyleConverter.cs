/*
 * Two-way WPF value converter that reduces a System.Drawing font style to the bold and italic
 * flags. Convert drops every other flag, and ConvertBack rebuilds a style by parsing the value's
 * text.
 */
using System;
using System.Windows.Data;

namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class FontStyleToListBoxItemStyleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(value != null)
            {
                System.Drawing.FontStyle fontStyle = (System.Drawing.FontStyle)value;
                // Only Bold and Italic survive, and Bold|Italic is checked first so it isn't cut
                // down to one flag. For example, Bold|Italic|Underline gives Bold|Italic,
                // Italic|Strikeout gives Italic, and Underline alone falls through to Regular.
                if(fontStyle.HasFlag(System.Drawing.FontStyle.Italic) && fontStyle.HasFlag(System.Drawing.FontStyle.Bold)) return System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
                if(fontStyle.HasFlag(System.Drawing.FontStyle.Italic)) return System.Drawing.FontStyle.Italic;
                if(fontStyle.HasFlag(System.Drawing.FontStyle.Bold)) return System.Drawing.FontStyle.Bold;
            }
            // This also handles null, which maps to Regular.
            return System.Drawing.FontStyle.Regular;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Enum.Parse accepts a single name or a comma-separated list such as "Bold, Italic",
            // so the text of a combined flag value round-trips.
            return (System.Drawing.FontStyle)Enum.Parse(typeof(System.Drawing.FontStyle), value.ToString());
        }
    }
}
