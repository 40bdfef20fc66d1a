/*
 * Declares _PRICE, a plain holder of five decimal totals exposed as public properties, with no
 * logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.BLL;
using VelteRel.Wpf.Classes;

namespace VelteRel.Wpf.Popup
{
    public class _PRICE
    {
        public decimal TOPLAM { get; set; }
        public decimal ARATOPLAM { get; set; }
        public decimal GENELTOPLAM { get; set; }
        public decimal TOPLAM_KDV { get; set; }
        public decimal TOPLAM_ISKONTO { get; set; }
    }
}
