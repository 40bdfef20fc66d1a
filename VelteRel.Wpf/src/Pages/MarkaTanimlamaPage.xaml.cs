/*
 * Brand maintenance screen. It lists MX_001_Mark records in grid_markalistesi, and double-clicking
 * a row sets AktifMarka, which fills the name box and enables delete and update. Adding, updating
 * and deleting each run their BllMarkalar call inside Task.Factory.StartNew behind the loading
 * panel, then reload or trim the grid. AktifMarka is the shared state: each edit path clears it
 * afterwards, and a plain selection change clears it too, so only a double-click arms update and
 * delete. The constructor flag decides whether closing shuts a JalmevexPopup dialog or the active
 * tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using VelteRel.BLL;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for MarkaTanimlamaPage.xaml
    /// </summary>
    public partial class MarkaTanimlamaPage : UserControl
    {
        readonly bool _ispopup;
        JalmevexPopup popup;
        /// <summary>
        /// Brand currently loaded into the form, where null means nothing is being edited. Write it
        /// through AktifMarka so the text box and buttons follow.
        /// </summary>
        MX_001_Mark aktifmarka;
        /// <summary>
        /// ispopup decides how the page closes: as a JalmevexPopup dialog or as the active tab.
        /// </summary>
        public MarkaTanimlamaPage(bool ispopup)
        {
            _ispopup = ispopup;
            InitializeComponent();
            Loaded += MarkaTanimlamaPage_Loaded;
        }

        void MarkaTanimlamaPage_Loaded(object sender, RoutedEventArgs e)
        {
            txt_markaadi.Focus();
            if (_ispopup)
            {
                // In popup mode the host window must be a JalmevexPopup; closing sets its
                // DialogResult to false.
                popup = (JalmevexPopup)Window.GetWindow(this);
            }
            // The Delete key runs the same handler as the delete button, while ESC and F3 both
            // close the page.
            HotKeyPress h = new HotKeyPress();
            CommandBindings.AddRange(h.HotKeyPressList());
            h.Delete_Press += btn_sil_Click;
            h.ESC_Press += btn_kapat_Click;
            h.F3_Press += btn_kapat_Click;
            ListeDoldur();
        }
        /// <summary>
        /// Being async void, this cannot be awaited: callers carry on at once and the grid is
        /// refilled later. The query runs on a worker task, and the grid is assigned after the
        /// await on the UI thread.
        /// </summary>
        async void ListeDoldur()
        {
            Genel.LoadingPanelOpen();
            List<MX_001_Mark> liste = new List<MX_001_Mark>();
            await Task.Factory.StartNew(() => liste = new BllMarkalar().GetAll_AsNoTracking().ToList());
            Genel.LoadingPanelClose();
            grid_markalistesi.ItemsSource = liste;
            grid_markalistesi.RefreshData();
        }
        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            if (_ispopup)
            {
                popup.DialogResult = false;
                popup.Close();
            }
            else
            {
                Genel.AktifTabKapat();
            }
        }

        private async void btn_yeni_ekle_Click(object sender, RoutedEventArgs e)
        {
            // Nothing happens unless NullorEmtyCheck accepts the typed name.
            if (txt_markaadi.Text.NullorEmtyCheck())
            {
                MX_001_Mark marka = new MX_001_Mark();
                marka.MarkName = txt_markaadi.Text;
                Genel.LoadingPanelOpen();
                // The duplicate test ignores case by lowering both sides, so "abc" is rejected
                // when "ABC" is already saved. This query runs on the UI thread before any worker
                // task starts.
                if (new BllMarkalar().Any(a => a.MarkName.ToLower() == marka.MarkName.ToLower()))
                {
                    Genel.LoadingPanelClose();
                    JalmevexMessageBox.Alert(marka.MarkName + " Daha Önce Kayıtlı");
                }
                else
                {
                    await Task.Factory.StartNew(() => new BllMarkalar().Ekle(marka));
                    ListeDoldur();
                    Genel.LoadingPanelClose();
                    // Once the new brand is saved, this empties the name box and disables update
                    // and delete.
                    AktifMarka = null;
                }

            }
        }
        public MX_001_Mark AktifMarka
        {
            get { return aktifmarka; }
            // Keeps the name box and the update/delete buttons in step. A brand fills the box and
            // enables both buttons, while null empties the box and disables both. Focus returns to
            // the box either way.
            set
            {
                aktifmarka = value;
                if (aktifmarka != null)
                {
                    txt_markaadi.Text = aktifmarka.MarkName;
                    txt_markaadi.Focus();
                    btn_sil.IsEnabled = true;
                    btn_duzelt.IsEnabled = true;

                }
                else
                {
                    btn_sil.IsEnabled = false;
                    btn_duzelt.IsEnabled = false;
                    txt_markaadi.Text = "";
                    txt_markaadi.Focus();
                }
            }
        }
        private async void btn_duzelt_Click(object sender, RoutedEventArgs e)
        {

            if (AktifMarka != null && txt_markaadi.Text.NullorEmtyCheck())
            {
                // The new name is written onto the selected grid item itself before Guncelle is
                // called, so that row object already carries it.
                AktifMarka.MarkName = txt_markaadi.Text;
                Genel.LoadingPanelOpen();
                await Task.Factory.StartNew(() => new BllMarkalar().Guncelle(AktifMarka));
                ListeDoldur();
                AktifMarka = null;
                Genel.LoadingPanelClose();

            }
        }

        private async void btn_sil_Click(object sender, RoutedEventArgs e)
        {
            if (AktifMarka != null)
            {
                bool sonuc = JalmevexMessageBox.Confirm("MARKA ADI:" + AktifMarka.MarkName + " <--> Silmek İstiyormusunuz?");
                if (sonuc)
                {
                    Genel.LoadingPanelOpen();
                    bool kayitvarmi = false;
                    // A brand still referenced through MarkId by any stock card cannot be deleted;
                    // this check runs before Sil.
                    await Task.Factory.StartNew(()=> kayitvarmi= new BllStokKartlari().Any(a =>a.MarkId==AktifMarka.LogicalRef));
                    if (!kayitvarmi)
                    {
                        await Task.Factory.StartNew(() => new BllMarkalar().Sil(AktifMarka));
                        // Calls SeciliRowSil on the grid instead of reloading the whole list.
                        grid_markalistesi.SeciliRowSil();
                        AktifMarka = null;
                        Genel.LoadingPanelClose();
                    }
                    else
                    {
                        Genel.LoadingPanelClose();
                        JalmevexMessageBox.Alert("İlgili Kayıt Ürünlerde Kullanılmaktadır.Silemezsiniz!");
                        txt_markaadi.Focus();
                    }
                }
            }
        }

        private void grid_markalistesi_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
            // Any selection change drops the edit target, so moving to another row never leaves
            // the previous brand editable.
            AktifMarka = null;
        }

        private void grid_markalistesi_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            btn_sil.IsEnabled = true;
            btn_duzelt.IsEnabled = true;
            try
            {
                // The cast uses as, so an empty or non-brand selection yields null and AktifMarka
                // is left unchanged.
                MX_001_Mark marka = grid_markalistesi.SelectedItem as MX_001_Mark;

                if (marka != null)
                {
                    AktifMarka = marka;
                }
            }
            catch (Exception)
            {

            }
        }
    }
}
