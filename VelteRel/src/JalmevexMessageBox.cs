using System.Windows;
using DevExpress.Xpf.Core;

namespace VelteRel
{
    /// <summary>
    /// Wrappers over DXMessageBox with the fixed caption "VelteRel"; each call blocks until the box
    /// is closed.
    /// </summary>
    public class JalmevexMessageBox
    {
        /// <summary>
        /// Bilgi Kutusu
        /// </summary>
        public static bool Information(string Mesaj)
        {
            bool ReturnValue = false;
            MessageBoxResult dialogResult = DXMessageBox.Show(Mesaj, "VelteRel", MessageBoxButton.OK, MessageBoxImage.Information);
            // True only for OK; any other result gives false.
            if (dialogResult == MessageBoxResult.OK)
            {
                ReturnValue = true;
            }
            return ReturnValue;
        }

        /// <summary>
        /// Uyarı Kutusu
        /// </summary>
        public static bool Alert(string Mesaj)
        {
            bool ReturnValue = false;
            MessageBoxResult dialogResult = DXMessageBox.Show(Mesaj, "VelteRel", MessageBoxButton.OK, MessageBoxImage.Warning);
            if (dialogResult == MessageBoxResult.OK)
            {
                ReturnValue = true;
            }
            return ReturnValue;
        }

        /// <summary>
        /// Onay Kutusu
        /// </summary>
        public static bool Confirm(string Mesaj)
        {
            bool ReturnValue = false;
            MessageBoxResult dialogResult = DXMessageBox.Show(Mesaj, "VelteRel", MessageBoxButton.YesNo, MessageBoxImage.Question);
            // Yes gives true; No or any other result, such as closing the window, gives false.
            if (dialogResult == MessageBoxResult.Yes)
            {
                ReturnValue = true;
            }
            return ReturnValue;
        }
    }
}
