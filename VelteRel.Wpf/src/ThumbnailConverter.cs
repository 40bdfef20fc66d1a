/*
 * Binding converter that turns a RibbonThumbnail into the file name of its image source. Any other
 * value, including null, passes through unchanged, and converting back is not supported.
 */
namespace VelteRel.Wpf
{
    using Odyssey.Controls;
    using System;
    using System.Globalization;
    using System.IO;
    using System.Windows.Data;
    using System.Windows.Media;

    [ValueConversion(typeof(RibbonThumbnail), typeof(string))]
    public class ThumbnailConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            RibbonThumbnail item = value as RibbonThumbnail;
            if (item == null)
                return value;
            else
            {
                // Only the last path segment is kept, so an image source such as "Images/save.png"
                // yields "save.png".
                string path = System.IO.Path.GetFileName(item.ImageSource.ToString());
                return path;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
