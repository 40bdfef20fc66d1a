/*
 * Static wrappers around DXMessageBox that show a modal message with an information, warning or
 * question icon and reduce the button result to a bool.
 */
using DevExpress.Xpf.Core;
using System.Windows;

namespace VelteRel.Wpf.Classes
{
    /// <summary>
    /// All three boxes use the caption "VelteRel" and return true only for the OK or Yes result.
    /// </summary>
    public class JalmevexMessageBox
    {
        public static bool Information(string Mesaj)
        {
            // Starts as false, so any result other than OK leaves the method returning false.
            bool Tamam = false;

            MessageBoxResult result = DXMessageBox.Show(Mesaj, "VelteRel", MessageBoxButton.OK, MessageBoxImage.Information);
            switch (result)
            {
                case MessageBoxResult.OK:
                    Tamam = true;
                    break;
            }

            return Tamam;
        }
        /// <summary>
        /// Same as Information but with a warning icon, and again any result other than OK returns
        /// false.
        /// </summary>
        public static bool Alert(string Mesaj)
        {
            bool Tamam = false;

            MessageBoxResult result = DXMessageBox.Show(Mesaj, "VelteRel", MessageBoxButton.OK, MessageBoxImage.Warning);
            switch (result)
            {
                case MessageBoxResult.OK:
                    Tamam = true;
                    break;
            }

            return Tamam;
        }
        /// <summary>
        /// Shows Yes and No buttons. No, or any other result, returns false, so a caller should go
        /// on only on true.
        /// </summary>
        public static bool Confirm(string Mesaj)
        {
            bool Tamam = false;

            MessageBoxResult result = DXMessageBox.Show(Mesaj, "VelteRel", MessageBoxButton.YesNo, MessageBoxImage.Question);
            switch (result)
            {
                case MessageBoxResult.Yes:
                    Tamam = true;
                    break;
            }

            return Tamam;
        }


    }
}
