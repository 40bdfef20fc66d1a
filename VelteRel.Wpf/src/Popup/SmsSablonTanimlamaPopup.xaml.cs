/*
 * Keeps the list of MX_SmsSablon templates in a grid with add, edit and delete. The SeciliSablon
 * property switches modes. Double-clicking a grid row loads that template into the editors and
 * turns on edit and delete. Setting it to null clears the editors and turns on add. Each add, edit
 * or delete runs its BLL call on a worker thread, resets SeciliSablon to null, and reloads the
 * grid through ListeDoldur, which refocuses the row stored in index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Editors;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// SmsSablonTanimlamaPopup.xaml etkileşim mantığı
    /// </summary>
    public partial class SmsSablonTanimlamaPopup : UserControl
    {
        private JalmevexPopup popup;
        private MX_SmsSablon seciliSablon;

        public MX_SmsSablon SeciliSablon
        {
            get { return seciliSablon; }
            set
            {
                seciliSablon = value;
                if (seciliSablon != null)
                {
                    SablonAdi.Text = seciliSablon.SablonAdi;
                    Sablon.Text = seciliSablon.Sablon;
                    btn_sil.IsEnabled = true;
                    btn_duzelt.IsEnabled = true;
                    btn_yeni_ekle.IsEnabled = false;
                    // This caption also serves as state. btn_kapat_my_Click compares against this
                    // exact text to choose between cancelling the edit and closing the window, so
                    // the two strings must stay equal.
                    btn_kapat.Content = "İPTAL";
                    SablonAdi.Focus();
                }
                else
                {
                    Sablon.EditValue = null;
                    SablonAdi.EditValue = null;
                    btn_yeni_ekle.IsEnabled = true;
                    btn_sil.IsEnabled = false;
                    btn_duzelt.IsEnabled = false;
                    btn_kapat.Content = "KAPAT";
                    SablonAdi.Focus();
                }
            }
        }

        /// <summary>
        /// Row handle to focus after each reload. Add and edit set it from the grid before saving
        /// so the user returns to the same row position; delete leaves it unchanged.
        /// </summary>
        private int index = 0;
        public SmsSablonTanimlamaPopup()
        {
            InitializeComponent();
            btn_sil.IsEnabled = false;
            btn_duzelt.IsEnabled = false;
            Loaded += SmsSablonTanimlamaPopup_Loaded; ;
        }

        private void SmsSablonTanimlamaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }

        private async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();
            popup = (JalmevexPopup)Window.GetWindow(this);
            // ListeDoldur runs again after every save, so the handler is removed before it is
            // added. This stops one ESC press from calling it several times.
            popup.Press.ESC_Press -= btn_kapat_my_Click;
            popup.Press.ESC_Press += btn_kapat_my_Click;

            List<MX_SmsSablon> liste = new List<MX_SmsSablon>();

            // The query runs off the UI thread. The grid is filled after the await, back on the UI
            // thread.
            await Task.Factory.StartNew(() =>
            {
                liste = new BllSmsSablon().GetAll_AsNoTracking().ToList();
            });

            grid.ItemsSource = liste;
            grid.RefreshData();
            Genel.LoadingPanelClose();
            grid.Focus();
            grid.View.FocusedRowHandle = index;
        }

        private void KasaTanimlamaPopup_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            // While a template is being edited, ESC or the close button only leaves edit mode.
            // Since that switches the caption back, a second press closes the popup.
            if (btn_kapat.Content.ToString() == "İPTAL")
            {
                SeciliSablon = null;
            }
            else
            {
                popup.Close();
            }
        }
        private void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            StringBuilder mesaj = new StringBuilder();
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MX_SmsSablon sablon = grid.SelectedItem as MX_SmsSablon;
            if (sablon != null)
            {
                SeciliSablon = sablon;
            }
        }

        private void Sablon_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            lbl_count.Content = Sablon.Text.Length.ToString();
        }

        private void btn_parametre_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            Sablon.Text = Sablon.Text.Insert(Sablon.SelectionStart, btn.Tag.ToString());
            Sablon.Focus();
            Sablon.SelectionStart = Sablon.Text.Length;
        }

        private void grid_SelectionChanged(object sender, GridSelectionChangedEventArgs e)
        {

        }

        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {

        }

        private async void btn_yeni_ekle_my_Click(object sender, EventArgs e)
        {
            StringBuilder mesaj = new StringBuilder();
            // Only the template name is required; empty template text is saved as it is.
            if (SablonAdi.EditValue == null)
            {
                mesaj.AppendLine("Lütfen Şablon Adı Giriniz");
            }
            if (mesaj.Length > 0)
            {
                JalmevexMessageBox.Alert(mesaj.ToString());
                return;
            }

            index = grid.View.FocusedRowHandle;

            MX_SmsSablon newmodel = new MX_SmsSablon();
            newmodel.SablonAdi = SablonAdi.Text;
            newmodel.Sablon = Sablon.Text;
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                new BllSmsSablon().Ekle(newmodel);
            });
            // SeciliSablon is cleared before the reload, so the editors are empty and add mode is
            // on again when the new list appears.
            SeciliSablon = null;
            Genel.LoadingPanelClose();
            ListeDoldur();
        }

        private async void btn_duzelt_my_Click(object sender, EventArgs e)
        {
            if (SeciliSablon != null)
            {
                index = grid.View.FocusedRowHandle;
                StringBuilder mesaj = new StringBuilder();
                if (SablonAdi.EditValue == null)
                {
                    mesaj.AppendLine("Lütfen Şablon Adı Giriniz");
                }
                if (mesaj.Length > 0)
                {
                    JalmevexMessageBox.Alert(mesaj.ToString());
                    return;
                }
                // The selected grid item is changed in place, then passed to Guncelle.
                SeciliSablon.Sablon = Sablon.Text;
                SeciliSablon.SablonAdi = SablonAdi.Text;
                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {
                    new BllSmsSablon().Guncelle(SeciliSablon);
                });

                SeciliSablon = null;
                Genel.LoadingPanelClose();
                ListeDoldur();
            }
        }

        private async void btn_sil_my_Click(object sender, EventArgs e)
        {
            if (SeciliSablon != null)
            {
                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {
                    // The lambda reads SeciliSablon when it runs on the worker thread. The value
                    // is still set then, because it is only cleared after the await completes.
                    new BllSmsSablon().Sil(x => x.LogicalRef == SeciliSablon.LogicalRef);
                });
                SeciliSablon = null;
                Genel.LoadingPanelClose();
                ListeDoldur();
            }
        }

    }
}
