/*
 * Lets the user override the unit price of one basket line (SepetItem). The entered price is
 * normalised and rounded to two decimals, then written to the item. Any discount on the item is
 * reset to zero, and the popup closes with DialogResult true. Escape or the close button closes it
 * with DialogResult false.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using MahApps.Metro.Controls;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.UserControls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Popup
{
    public partial class SepetUrunFiyatDegistirPopup : UserControl
    {
        #region Variables

        #endregion

        public SepetItem SepetItem { get; set; }

        JalmevexPopup popup;


        public SepetUrunFiyatDegistirPopup(SepetItem _sepetitem)
        {
            InitializeComponent();
            SepetItem = _sepetitem;
            Loaded += SepetUrunFiyatDegistirPopup_Loaded;
            txt_Fiyat.Focus();
            try
            {
                // Escape pressed while focus is inside this control is turned into a Click on the
                // close button; the popup's own ESC_Press event, wired on load, also closes at
                // window level.
                RoutedCommand ESC_Press = new RoutedCommand();
                ESC_Press.InputGestures.Add(new KeyGesture(Key.Escape, ModifierKeys.None));
                this.CommandBindings.Add(new CommandBinding(ESC_Press, Key_ESC_Press));
            }
            catch (Exception)
            {
            }

        }


        private void Key_ESC_Press(object sender, ExecutedRoutedEventArgs e)
        {
            btn_kapat.RaiseEvent(new RoutedEventArgs(VelteRel.Wpf.Classes.myButton.ClickEvent));
        }

        //POPUP LOADED
        private void SepetUrunFiyatDegistirPopup_Loaded(object sender, RoutedEventArgs e)
        {
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_kapat_my_Click;
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.DialogResult = false;
            popup.Close();
        }

        private void btn_tmm_my_Click(object sender, EventArgs e)
        {

            // Unless NullorEmtyCheck accepts the edit value, nothing changes and the popup stays
            // open.
            if (txt_Fiyat.EditValue.NullorEmtyCheck())
            {
                // The text goes through ParaBasamak, then DevExpress's decimal conversion, then is
                // rounded to 2 places with midpoints away from zero, so 12.345 becomes 12.35 and
                // -12.345 becomes -12.35.
                SepetItem.BirimFiyati = decimal.Round(DevExpress.Xpf.Editors.Helpers.ObjectToDecimalConverter.TryConvertToDecimal(txt_Fiyat.Text.ParaBasamak()), 2, MidpointRounding.AwayFromZero);
                // Zeroing both discount fields makes the new unit price stand without any earlier
                // discount on the line.
                SepetItem.IskontoTutar = 0M;
                SepetItem.IskontoOrani = 0M;

                popup.DialogResult = true;
                popup.Close();

            }
        }

        private void txt_Fiyat_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {

        }

        private void txt_Fiyat_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the price box confirms exactly like the OK button.
            if (e.Key == Key.Return)
            {
                btn_tmm_my_Click(sender, e);
            }
        }
    }
}
