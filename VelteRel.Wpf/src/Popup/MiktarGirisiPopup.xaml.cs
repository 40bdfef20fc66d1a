/*
 * Asks for a quantity for one basket item and shows the item's unit next to the input box. Enter
 * or the OK button converts the text to a decimal in GirilenMiktar and closes with DialogResult
 * true, so the caller reads GirilenMiktar after a true result. ESC, F3 or the close button close
 * with false.
 */
using DevExpress.Xpf.Editors;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.UserControls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for MiktarGirisiPopup.xaml
    /// </summary>
    public partial class MiktarGirisiPopup : UserControl
    {
        #region Değişkenler
        JalmevexPopup popup;
      

        public SepetItem SepetItem { get; set; }
        #endregion
        #region Catagory
        public MiktarGirisiPopup(SepetItem _sepetitem)
        {
            InitializeComponent();
            SepetItem = _sepetitem;
            lbl_birim.Content = SepetItem.BirimTuru;
         


            Loaded += MiktarGirisiPopup_Loaded;


        }
      

        private void MiktarGirisiPopup_Loaded(object sender, RoutedEventArgs e)
        {
            txt_miktar.Focus();
            popup = (JalmevexPopup)Window.GetWindow(this);
            // Pop Up Klavye Tanımlama Başlangıç
            HotKeyPress HotKeyPress = new HotKeyPress();
            // The hotkey bindings are added to this control, so ESC and F3 act while focus is
            // inside it.
            this.CommandBindings.AddRange(HotKeyPress.HotKeyPressList());
            HotKeyPress.ESC_Press += btn_kapat_my_Click;
            HotKeyPress.F3_Press  += btn_kapat_my_Click;
            // Pop Up Klavye Tanımlama Bitiş
        }


        #endregion

        #region Button Click
        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.DialogResult = false;
            popup.Close();
        }
        private void btn_tmm_my_Click(object sender, EventArgs e)
        {
            // Nothing happens unless NullorEmtyCheck accepts the value. Convert.ToDecimal uses the
            // current culture, so under a Turkish culture "2,5" gives 2.5, and non-numeric text
            // throws.
            if(txt_miktar.EditValue.NullorEmtyCheck())
            {
                GirilenMiktar = System.Convert.ToDecimal(txt_miktar.EditValue.ToString());
                popup.DialogResult = true;
                popup.Close();
            }
        }
        #endregion

        public decimal GirilenMiktar { get; set; }

        /// <summary>
        /// Enter reuses the OK handler and passes the key event as its arguments.
        /// </summary>
        private void txt_miktar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                btn_tmm_my_Click(sender, e);
            }
        }
    }
}
