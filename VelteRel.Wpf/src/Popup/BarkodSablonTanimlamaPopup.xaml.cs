/*
 * Lets the user maintain barcode templates in a popup window: a grid lists every saved template,
 * and a form below it holds one template's name and text. The SeciliSablon property drives the
 * form's mode. When it is null the form adds a new record; when it holds a record the form edits
 * or deletes that record. Add, edit and delete each run the same sequence: validate, call
 * BllBarkodSablon on a background task, clear the selection back to add mode, and reload the grid
 * through ListeDoldur. The index field carries the focused grid row across each reload.
 */
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Popup
{
    /// <summary>
    /// BarkodSablonTanimlamaPopup.xaml etkileşim mantığı
    /// </summary>
    public partial class BarkodSablonTanimlamaPopup : UserControl
    {
        private JalmevexPopup popup;
        private MX_BarkodSablon seciliSablon;

        /// <summary>
        /// The setter moves the form between edit mode and add mode. Its "İPTAL"/"KAPAT" caption on
        /// btn_kapat doubles as the mode flag that btn_kapat_my_Click reads, so both places must
        /// change together.
        /// </summary>
        public MX_BarkodSablon SeciliSablon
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
                    btn_kapat.Content = "İPTAL";
                    SablonAdi.Focus();
                }
                else
                {
                    // EditValue is nulled rather than Text emptied because the add and edit
                    // handlers treat SablonAdi.EditValue == null as a missing name.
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
        /// Holds the grid row handle saved before add and edit, and ListeDoldur refocuses it after
        /// reloading. It starts at 0, so the first row gets focus on the first load. Delete does
        /// not update it, so the last saved handle is reused after a delete.
        /// </summary>
        private int index = 0;

        public BarkodSablonTanimlamaPopup()
        {
            InitializeComponent();
            // Matches the add-mode button state, because the SeciliSablon setter does not run
            // during construction.
            btn_sil.IsEnabled = false;
            btn_duzelt.IsEnabled = false;

            Loaded += BarkodSablonTanimlamaPopup_Loaded;
        }

        private void BarkodSablonTanimlamaPopup_Loaded(object sender, RoutedEventArgs e)
        {
            ListeDoldur();
        }

        private async void ListeDoldur()
        {

            Genel.LoadingPanelOpen();

            // ListeDoldur runs again after every save, so the ESC handler is removed before it is
            // added to keep exactly one subscription.
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.Press.ESC_Press -= btn_kapat_my_Click;
            popup.Press.ESC_Press += btn_kapat_my_Click;

            List<MX_BarkodSablon> liste = new List<MX_BarkodSablon>();

            // The list is assigned on a worker thread and only read after the await, back on the
            // UI thread.
            await Task.Factory.StartNew(() =>
            {
                liste = new BllBarkodSablon().GetAll_AsNoTracking().ToList();
            });

            grid.ItemsSource = liste;
            grid.RefreshData();
          
            Genel.LoadingPanelClose();
            grid.Focus();
            grid.View.FocusedRowHandle = index;
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            // In edit mode, ESC and the close button only cancel the edit by clearing the
            // selection; the window closes only in add mode.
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
            // Double-clicking with no selected row does nothing.
            MX_BarkodSablon item = grid.SelectedItem as MX_BarkodSablon;
            if (item != null)
            {
                SeciliSablon = item;
            }
        }

        private void Sablon_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {

        }

        private void btn_parametre_Click(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;

            // Inserts the clicked button's Tag text at the caret, then moves the caret to the end.
            // For example, with Text "AB", caret 1 and Tag "X", the text becomes "AXB" and the
            // caret moves to 3.
            Sablon.Text = Sablon.Text.Insert(Sablon.SelectionStart, button.Tag.ToString()); ;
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
            // Only the name is required; an empty template text is accepted.
            if (SablonAdi.EditValue == null)
            {
                mesaj.AppendLine("Lütfen Şablon Adı Giriniz");
            }

            if (mesaj.Length != 0)
            {
                JalmevexMessageBox.Alert(mesaj.ToString());
            }
            else
            {
                index = grid.View.FocusedRowHandle;
                MX_BarkodSablon newmodel = new MX_BarkodSablon();
                newmodel.SablonAdi = SablonAdi.Text;
                newmodel.Sablon = Sablon.Text;

                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {
                    new BllBarkodSablon().Ekle(newmodel);
                });

                // Returns the form to add mode before the reload. ListeDoldur is not awaited and
                // opens its own loading panel.
                SeciliSablon = null;

                Genel.LoadingPanelClose();
                ListeDoldur();
            }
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

                if (mesaj.Length != 0)
                {
                    JalmevexMessageBox.Alert(mesaj.ToString());
                }
                else
                {
                    // The form values are written into the object taken from the grid list, and
                    // that same object is passed to Guncelle.
                    SeciliSablon.Sablon = Sablon.Text;
                    SeciliSablon.SablonAdi = SablonAdi.Text;

                    Genel.LoadingPanelOpen();
                    await Task.Factory.StartNew(() =>
                    {
                        new BllBarkodSablon().Guncelle(SeciliSablon);
                    });

                    SeciliSablon = null;

                    Genel.LoadingPanelClose();
                    ListeDoldur();
                }
            }
        }

        private async void btn_sil_my_Click(object sender, EventArgs e)
        {
            if (SeciliSablon != null)
            {
                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() =>
                {
                    // The predicate reads SeciliSablon; it is evaluated while the await holds,
                    // which is before the selection is cleared below.
                    new BllBarkodSablon().Sil(a => a.LogicalRef == SeciliSablon.LogicalRef);
                });

                SeciliSablon = null;

                Genel.LoadingPanelClose();
                ListeDoldur();
            }
        }
    }
}
