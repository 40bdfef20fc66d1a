/*
 * Lets the user pick SMS recipients from customer accounts flagged SmsHaber, leaving out the
 * account set in Genel.Parametreler.PesinSatisHesabi, and passes the chosen ones to a
 * template-selection popup. Two in-memory lists back two grids. Rows move between them by
 * double-click or the four transfer buttons, and GridRefresh must run after each move because the
 * grids are bound to plain List instances and redraw only on RefreshData. Each grid has its own
 * name, phone, group and balance inputs, which are turned into DevExpress criteria for that grid.
 * The loaded handler reads customers first, then fills the combos and binds both grids.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.Popup;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// Interaction logic for SmsGonderPage.xaml
    /// </summary>
    public partial class SmsGonderPage : UserControl
    {
        public SmsGonderPage()
        {
            InitializeComponent();

            this.Loaded += SmsGonderPage_Loaded;
        }


        /// <summary>
        /// Each customer row sits in one of these two lists at a time. The transfer methods move a
        /// row by adding it to one list and removing it from the other, and both grids stay bound
        /// to these same instances.
        /// </summary>
        List<Vw_Cariler> MusteriListesi = new List<Vw_Cariler>();
        List<Vw_Cariler> SecilenMusteriListesi = new List<Vw_Cariler>();


        /// <summary>
        /// Customers are fetched on a background task before ListeDoldur binds them, so the grid
        /// gets the loaded list. ComboDoldur is not awaited, so binding can happen while groups are
        /// still loading behind that method's own loading panel.
        /// </summary>
        private async void SmsGonderPage_Loaded(object sender, RoutedEventArgs e)
        {
            txt_cariadi.Focus();
            HotKeyPress hot = new HotKeyPress();
            this.CommandBindings.AddRange(hot.HotKeyPressList());
            hot.ESC_Press += btn_kapat_Click;
            hot.F3_Press += btn_kapat_Click;
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                MusteriListesi = new Bll_Vw_Cariler().GetAll_AsNoTracking(a => a.LogicalRef != Genel.Parametreler.PesinSatisHesabi && a.SmsHaber == true).ToList();
            });
            Genel.LoadingPanelClose();
            ComboDoldur();
            ListeDoldur();
        }

        private async void ComboDoldur()
        {

            List<MX_CLCARDGRUP> gruplistesi = new List<MX_CLCARDGRUP>();
            Genel.LoadingPanelOpen();
            await Task.Factory.StartNew(() =>
            {
                gruplistesi = new BllCariGruplari().TumListe(true);
            });

            // Both group combos share one group list, and both balance combos below share one
            // operator list.
            GrupRef.ItemsSource = gruplistesi;
            GrupRef2.ItemsSource = gruplistesi;

            // Each OperasyonAdi is inserted verbatim into the balance criterion text, so it must
            // be a valid criteria operator. The Id values are not read by the filter code.
            List<Operasyon> liste = new List<Operasyon>()
            {
                new Operasyon(){Id=1,OperasyonAdi=">"},
                new Operasyon(){Id=2,OperasyonAdi=">="},
                new Operasyon(){Id=3,OperasyonAdi="<"},
                new Operasyon(){Id=4,OperasyonAdi="<="},
                new Operasyon(){Id=5,OperasyonAdi="!="},
                new Operasyon(){Id=6,OperasyonAdi="=="}
            };
            BakiyeOperasyonCombo.ItemsSource = liste;
            BakiyeOperasyonCombo2.ItemsSource = liste;


            Genel.LoadingPanelClose();
        }

        private void ListeDoldur()
        {
            Musteri_Grid.ItemsSource = MusteriListesi;
            Secili_Musteri_Grid.ItemsSource = SecilenMusteriListesi;
            GridRefresh();
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            Genel.AktifTabKapat();
        }

        private void grid_SelectedItemChanged(object sender, SelectedItemChangedEventArgs e)
        {

        }

        private void btn_banka_hareket_my_Click(object sender, EventArgs e)
        {

        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
        }

        private void SecilenListeyeAktarmaYap()
        {
            // The rows come from the grid's current selection. The select-all buttons call
            // SelectAll first, so this loop takes every row the grid selects.
            foreach (Vw_Cariler item in Musteri_Grid.SelectedItems)
            {
                SecilenMusteriListesi.Add(item);
                MusteriListesi.Remove(item);
            }
            GridRefresh();
        }


        private void MusteriListesineAktarmaYap()
        {
            foreach (Vw_Cariler item in Secili_Musteri_Grid.SelectedItems)
            {
                MusteriListesi.Add(item);
                SecilenMusteriListesi.Remove(item);
            }
            GridRefresh();
        }


        private void btn_secilen_aktar_secilen_giride_my_Click(object sender, EventArgs e)
        {
            SecilenListeyeAktarmaYap();
        }

        private void btn_hepsini_aktar_secilen_giride_my_Click(object sender, EventArgs e)
        {
            Musteri_Grid.SelectAll();
            SecilenListeyeAktarmaYap();
        }



        private void btn_secileni_aktar_musteri_gride_my_Click(object sender, EventArgs e)
        {
            MusteriListesineAktarmaYap();
        }

        private void btn_hepsini_aktar_musteri_gride_my_Click(object sender, EventArgs e)
        {
            Secili_Musteri_Grid.SelectAll();
            MusteriListesineAktarmaYap();
        }

        /// <summary>
        /// The labels show both counts. The SMS button and the two move-back buttons need at least
        /// one selected customer, and the two move-forward buttons need at least one available
        /// customer; for example, after all 3 available rows are moved, the forward buttons turn
        /// off.
        /// </summary>
        private void GridRefresh()
        {
            Secili_Musteri_Grid.RefreshData();
            Musteri_Grid.RefreshData();
            lbl_secilebilecek_cari_sayisi.Content = MusteriListesi.Count.ToString();
            lbl_secilen_cari_sayisi.Content = SecilenMusteriListesi.Count.ToString();
            btn_sms_gonder.IsEnabled = SecilenMusteriListesi.Count > 0 ? true : false;
            btn_hepsini_aktar_musteri_gride.IsEnabled = SecilenMusteriListesi.Count > 0 ? true : false;
            btn_secileni_aktar_musteri_gride.IsEnabled = SecilenMusteriListesi.Count > 0 ? true : false;
            btn_hepsini_aktar_secilen_giride.IsEnabled = MusteriListesi.Count > 0 ? true : false;
            btn_secilen_aktar_secilen_giride.IsEnabled = MusteriListesi.Count > 0 ? true : false;
        }

        private void Musteri_Grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            SecilenListeyeAktarmaYap();
        }

        private void Secili_Musteri_Grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            MusteriListesineAktarmaYap();
        }

        /// <summary>
        /// The popup receives the selected list itself. This page dims to 0.9 opacity while the
        /// popup is open, and the dialog result is not checked here.
        /// </summary>
        private void btn_sms_gonder_my_Click(object sender, EventArgs e)
        {
            this.Opacity = 0.9;
            JalmevexPopup a = new JalmevexPopup(new SmsSablonSecPopup(SecilenMusteriListesi));
            a.Baslik = "Sms Şablon Seç";
            
            a.ShowDialog();
            
            
            this.Opacity = 1;
        }

        private void txt_cariadi_KeyDown(object sender, KeyEventArgs e)
        {

        }
        private class Operasyon
        {
            public string OperasyonAdi { get; set; }
            public int Id { get; set; }

        }
        /// <summary>
        /// Builds an AND of name, phone, group and balance conditions. A combo with no
        /// selection, or an empty balance box, leaves its condition out.
        /// </summary>
        private void MusteriFiltrele()
        {
            // For the group condition, a selected group with LogicalRef 12 gives [GrupRef]==? with
            // "12", a selected group whose LogicalRef is 0 switches to [GrupRef]!=? with "0", and
            // no selection drops the condition.
            MX_CLCARDGRUP aktifgrup = GrupRef.SelectedItem as MX_CLCARDGRUP;
            string GrupRefDegeri = aktifgrup != null && aktifgrup.LogicalRef != 0 ? aktifgrup.LogicalRef.ToString() : "0";
            Operasyon aktifoperasyon = BakiyeOperasyonCombo.SelectedItem as Operasyon;
            // With operator ">=" this builds "[Bakiyesi] >=?", and Parse binds the balance box
            // text, e.g. "500", to the ? parameter. With no operator selected the string is still
            // built but unused, because the condition below is null.
            string BakiyeOperasyonu = "[Bakiyesi] " + aktifoperasyon?.OperasyonAdi + "?";

            var filter = DevExpress.Data.Filtering.GroupOperator.Combine(
            DevExpress.Data.Filtering.GroupOperatorType.And,
            DevExpress.Data.Filtering.CriteriaOperator.Parse($"Contains([Definition_], ?)", txt_cariadi.Text),
            DevExpress.Data.Filtering.CriteriaOperator.Parse($"Contains([GsmNumber], ?)", txt_telefon.Text),
            aktifgrup == null ? null : DevExpress.Data.Filtering.CriteriaOperator.Parse(aktifgrup.LogicalRef != 0 ? $"[GrupRef]==?" : $"[GrupRef]!=?", GrupRefDegeri),
            aktifoperasyon == null || string.IsNullOrEmpty(txt_bakiye.Text) ? null : DevExpress.Data.Filtering.CriteriaOperator.Parse(BakiyeOperasyonu, txt_bakiye.Text)
        );

            // Assigning the combined criterion replaces any earlier filter on the
            // available-customers grid only.
            Musteri_Grid.FilterCriteria = filter;
        }

        /// <summary>
        /// Applies the same rules as MusteriFiltrele to the selected-customers grid, using
        /// GrupRef2, BakiyeOperasyonCombo2 and the second set of text boxes.
        /// </summary>
        private void SeciliMusteriFiltrele()
        {
            MX_CLCARDGRUP aktifgrup = GrupRef2.SelectedItem as MX_CLCARDGRUP;
            // Inside this method GrupRef is the local string, not the group combo of the same
            // name.
            string GrupRef = aktifgrup != null && aktifgrup.LogicalRef != 0 ? aktifgrup.LogicalRef.ToString() : "0";
            
            Operasyon aktifoperasyon = BakiyeOperasyonCombo2.SelectedItem as Operasyon;
            string BakiyeOperasyonu = "[Bakiyesi] " + aktifoperasyon?.OperasyonAdi + "?";

            var filter = DevExpress.Data.Filtering.GroupOperator.Combine(
            DevExpress.Data.Filtering.GroupOperatorType.And,
            DevExpress.Data.Filtering.CriteriaOperator.Parse($"Contains([Definition_], ?)", txt_cariadi2.Text),
            DevExpress.Data.Filtering.CriteriaOperator.Parse($"Contains([GsmNumber], ?)", txt_telefon2.Text),
            aktifgrup == null ? null : DevExpress.Data.Filtering.CriteriaOperator.Parse(aktifgrup.LogicalRef != 0 ? $"[GrupRef]==?" : $"[GrupRef]!=?", GrupRef),
            aktifoperasyon == null || string.IsNullOrEmpty(txt_bakiye2.Text) ? null : DevExpress.Data.Filtering.CriteriaOperator.Parse(BakiyeOperasyonu, txt_bakiye2.Text)
        );

            Secili_Musteri_Grid.FilterCriteria = filter;
        }

        private void txt_cariadi_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            MusteriFiltrele();
        }

        private void GrupRef_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            MusteriFiltrele();
        }

        /// <summary>
        /// A new operator re-filters only when the balance box has text, since without text the
        /// balance condition is dropped anyway.
        /// </summary>
        private void BakiyeOperasyonCombo_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            if (txt_bakiye.Text != "" && txt_bakiye.Text != string.Empty && txt_bakiye.Text != null)
                MusteriFiltrele();
        }

        private void txt_cariadi2_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            SeciliMusteriFiltrele();
        }

        private void BakiyeOperasyonCombo2_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            
            if (txt_bakiye2.Text != "" && txt_bakiye2.Text != string.Empty && txt_bakiye2.Text != null)
                SeciliMusteriFiltrele();
        }

        private void GrupRef2_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            SeciliMusteriFiltrele();
        }
    }
}
