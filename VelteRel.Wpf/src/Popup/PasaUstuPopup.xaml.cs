/*
 * Shows a change calculator for a fixed amount. Each edit of the entered cash parses it and sets
 * ParaUstu to the excess over Tutar, or zero when the cash is not more than the amount. Escape
 * through the host's key handler, or Enter in the field, closes the host window.
 */
using DevExpress.Xpf.Editors;
using VelteRel.Wpf.Classes;
using System;
using System.Globalization;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// Interaction logic for PasaUstuPopup.xaml
    /// </summary>
    public partial class PasaUstuPopup : UserControl
    {
        public decimal Tutar { get; set; }

        public PasaUstuPopup(decimal _tutar)
        {
            InitializeComponent();

            Tutar = _tutar;
            lbl_tutar.Content = "TUTAR: " + Tutar.ToPara();
            this.Loaded += PasaUstuPopup_Loaded;

            txt_girilenpara.Focus();
        }

        JalmevexPopup popup;

        private void PasaUstuPopup_Loaded(object sender, RoutedEventArgs e)
        {
            popup = (JalmevexPopup)Window.GetWindow(this);
            // Escape is wired through the host window's key handler, which only exists once the
            // control is loaded.
            popup.Press.ESC_Press += new ExecutedRoutedEventHandler(btn_kapat_my_Click);
        }

        private void txt_girilenpara_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            decimal para;
            para = 0;


            if (txt_girilenpara.Text != "")
            {
                // Dots are turned into commas and the text is parsed with Turkish number rules; a
                // failed parse leaves para at 0. Example: Tutar 75 and an entry of "100" give a
                // change of 25.
                decimal.TryParse(txt_girilenpara.Text.Replace(".", ","), NumberStyles.Number, CultureInfo.GetCultureInfo("tr-TR"), out para);
            }
            else
            {
                para = 0;
            }

            if (para > Tutar)
            {
                ParaUstu = (Tutar - para) * -1;
            }
            else
            {
                ParaUstu = 0;
            }
        }

        decimal paraustu;

        public decimal ParaUstu
        {
            get { return paraustu; }
            set
            {
                paraustu = value;

                lbl_paraustu.Content = "PARA ÜSTÜ: " + paraustu.ToPara();
            }
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }

        private void txt_girilenpara_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                popup.Close();
            }
        }
    }
}
