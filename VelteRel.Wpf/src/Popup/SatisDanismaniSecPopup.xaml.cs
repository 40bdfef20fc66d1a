/*
 * Shows one large button per active salesperson, loaded on a background task when the control is
 * loaded, and returns the clicked person to the hosting JalmevexPopup through SeciliSatisDanismani
 * with a true DialogResult. Escape on the host closes it without a choice, using a popup field
 * that is only set in the Loaded handler.
 */
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// SatisDanismaniSecPopup.xaml etkileşim mantığı
    /// </summary>
    public partial class SatisDanismaniSecPopup : System.Windows.Controls.UserControl, IComponentConnector
    {
        public SatisDanismaniSecPopup()
        {
            InitializeComponent();
            this.Loaded += SatisDanismaniSecPopup_Loaded;
        }

        private async void SatisDanismaniSecPopup_Loaded(object sender, RoutedEventArgs e)
        {
            Genel.LoadingPanelOpen();
            // The host is cached here for btn_vazgec_my_Click, so Escape can close it only after
            // this handler has run.
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press += btn_vazgec_my_Click;
            List<MX_001_Saticilar> liste = new List<MX_001_Saticilar>();
            // Only rows with Durumu == true are loaded; an empty result adds no buttons.
            await Task.Factory.StartNew(() => liste = new BllSaticilar().GetAll_AsNoTracking(a => a.Durumu == true).ToList());
            Genel.LoadingPanelClose();
            foreach (var item in liste)
            {
                myButton btn = new myButton();
                btn.Content = item.AdiSoyadi.ToUpper();
                // The salesperson entity is kept in Tag so the click handler can return it without
                // another lookup.
                btn.Tag = item;
                btn.Style = (Style)this.FindResource("BlueGlassButton");
                btn.Margin = new Thickness(0, 0, 0, 0);
                btn.Height = 50;
                // Each button is 20 units narrower than the control.
                btn.Width = this.Width - 20;
                btn.my_Click += btn_danisman;
                DanismanLayout.Children.Add(btn);
            }

        }

        private void btn_danisman(object sender, EventArgs e)
        {
            try
            {
                JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
                // The clicked button's Tag holds the entity stored when the buttons were built.
                popup.SeciliSatisDanismani = (MX_001_Saticilar)((myButton)sender).Tag;
                popup.DialogResult = true;
                popup.Close();
            }
            catch (Exception) { }

        }

        private void btn_sec_my_Click(object sender, EventArgs e)
        {
        }
        JalmevexPopup popup;
        private void btn_vazgec_my_Click(object sender, EventArgs e)
        {
            popup.Close();
        }

        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            btn_sec_my_Click(sender, e);
        }

        private void grid_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                btn_sec_my_Click(sender, e);
            }
        }
    }
}
