/*
 * Lists point movements, either for every card or only for the card given as CariLogicalRef, and
 * lets the user filter, print, refresh and delete them. ListeDoldur queries on a worker thread and
 * keeps the full result in genelliste. The list button then filters that copy in memory by date
 * range, name text and card number without querying again. A successful delete sets
 * SilmeOperasyonuVarmi, which the close button passes back as DialogResult when the page runs in a
 * popup.
 */
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for PuanHareketleriPage.xaml
    /// </summary>
    public partial class PuanHareketleriPage : UserControl
    {
        /// <summary>
        /// Full result of the last load; the list button always filters from this copy and never
        /// queries again.
        /// </summary>
        List<PuanHareket> genelliste = new List<PuanHareket>();
        /// <summary>
        /// Null loads every movement; otherwise only movements whose CardRef equals this value are
        /// loaded.
        /// </summary>
        public int? CariLogicalRef { get; set; }
        public bool IsPopup { get; set; }
        /// <summary>
        /// Becomes true after a successful delete and is reported to the popup's opener as
        /// DialogResult on close.
        /// </summary>
        public bool SilmeOperasyonuVarmi { get; set; }
        int index;
        public PuanHareketleriPage(int? _CariLogicalRef, bool ispopup)

        {
            InitializeComponent();

            CariLogicalRef = _CariLogicalRef;
            IsPopup = ispopup;
            SilmeOperasyonuVarmi = false;
            this.Loaded += PuanHareketleriPage_Loaded;
        }

        private void PuanHareketleriPage_Loaded(object sender, RoutedEventArgs e)
        {
            HotKeyPress hotKeyPress = new HotKeyPress();
            CommandBindings.AddRange(hotKeyPress.HotKeyPressList());
            hotKeyPress.ESC_Press += btn_kapat_Click;
            hotKeyPress.F3_Press += btn_kapat_Click;
            hotKeyPress.F5_Press += btn_yenile_my_Click;
            ListeDoldur();
        }

        private async void ListeDoldur()
        {

            Genel.LoadingPanelOpen();
            List<PuanHareket> liste = new List<PuanHareket>();
            try
            {
            // The two branches differ only in the query; both store the result in genelliste so
            // that later in-memory filtering starts from it.
            if (CariLogicalRef == null)
            {
                await Task.Factory.StartNew(() =>
                {
                    liste = new PuanHareketleriView().TumListe();
                });
                genelliste = liste;
                grid.ItemsSource = liste;
                grid.RefreshData();
            }
            else
            {
                await Task.Factory.StartNew(() =>
                {
                    liste = new PuanHareketleriView().TumListe(a => a.CardRef == this.CariLogicalRef).ToList();
                });
                genelliste= liste;
                grid.ItemsSource = liste;
                grid.RefreshData();
            }
            }
            catch (Exception ee)
            {
                // On failure the panel is closed and the method returns early, so the focused-row
                // restore below is skipped.
                Genel.LoadingPanelClose();
                MessageBox.Show(ee.Message);
                return;
            }
            Genel.LoadingPanelClose();
            grid.View.FocusedRowHandle = index;
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            if (IsPopup)
            {
                // When IsPopup is true the hosting window is cast to JalmevexPopup; DialogResult
                // true tells the opener that a deletion happened.
                var sss = (JalmevexPopup)Window.GetWindow(this);
                if (SilmeOperasyonuVarmi == true)
                {
                    sss.DialogResult = true;
                }
                else sss.DialogResult = false;

                sss.Close();
            }
            else Genel.AktifTabKapat();
        }

        private void btn_tumunulistele_my_Click(object sender, EventArgs e)
        {
         var gelensonuc=genelliste   ;
            List<PuanHareket> sonuc = genelliste;
            DateTime? baslangic = date_baslangic.EditValue.ToDatetime();
            DateTime? bitis = date_bitis.EditValue.ToDatetime();

            // The branches overlap and later ones win: with both dates empty, the first branch
            // compares against a null end date, which is false for every row, and the check
            // further down restores the full list; with both dates set, the combined range
            // replaces the first result; with only a start date, the second branch keeps rows on
            // or after it.
            if (baslangic.HasValue == false)
            {
                gelensonuc = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() <= bitis).ToList();
            }
            else if (bitis.HasValue == false)
            {
                gelensonuc = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= baslangic).ToList();
            }
            if (baslangic.HasValue && bitis.HasValue)
            {
                gelensonuc = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= baslangic && a.IslemTarihi.Value.ToSadeceTarih() <= bitis).ToList();
            }
            if (baslangic.HasValue == false && bitis.HasValue == false)
            {
                gelensonuc = genelliste;
            }
            sonuc = gelensonuc;
            // Name and card-number filters are case-insensitive substring matches and chain,
            // because the card filter runs on the name-filtered result, so a row must match both.
            if (txt_cari.Text != "") sonuc = gelensonuc.Where(a => a.Definition_.ToLower().Contains(txt_cari.Text.ToLower())).ToList();
            if (txt_kartno.Text != "") sonuc = sonuc.Where(a => a.PuanKartNo.ToLower().Contains(txt_kartno.Text.ToLower())).ToList(); ;
            grid.ItemsSource = sonuc;
            grid.RefreshData();
        }

        private async void btn_sil_my_Click(object sender, EventArgs e)
        {
            var secili = grid.SelectedItem as PuanHareket;
            if (secili != null)
            {
                bool result = JalmevexMessageBox.Confirm("Silmek İstiyormusunuz?");
                if (result == true)
                {
                   
                    Genel.LoadingPanelOpen();
                    try
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            // Deletes the point record whose LogicalRef equals the row's
                            // HareketId.
                            new BllPuanlar().Sil(a => a.LogicalRef == secili.HareketId);
                        });
                    }
                    catch (Exception ee)
                    {
                        // A failed delete returns before the flag is set, so closing the popup
                        // afterwards still reports false.
                        Genel.LoadingPanelClose();
                        MessageBox.Show(ee.Message);
                        return;
                    }
                  
                    // Setting the flag here makes a later close return DialogResult true to the
                    // popup's opener.
                    SilmeOperasyonuVarmi = true;
                    JalmevexMessageBox.Information("Silme İşlemi Tamamlandı");
                    ListeDoldur();
                    Genel.LoadingPanelClose();
                }
            }
        }

        private void btn_yazdir_my_Click_1(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, "PUAN HAREKETLERİ RAPORU",false);
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // The focused row is saved before reloading so that ListeDoldur can focus the same row
            // handle again.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }
    }
}
