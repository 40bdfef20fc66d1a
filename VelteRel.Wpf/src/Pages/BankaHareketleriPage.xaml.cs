/*
 * Lists BankaHareket rows for the bank in BankaLogicalRef, or for every bank when it is null,
 * loading them off the UI thread into both genelliste and the grid. The date filter re-filters the
 * cached genelliste without querying again. Delete and edit branch on IslemTuru: deletes go to
 * different BLL calls, and edits open Tahsilat_OdemeIslemiPage in a JalmevexPopup with a matching
 * JalmevexIslemTurleri. Closing either ends the hosting popup, with a DialogResult taken from
 * SilmeOperasyonuVarmi, or closes the active tab. Refresh and F5 save the focused row in index so
 * that it is restored after the reload.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VelteRel.BLL;
using VelteRel.BLL.View;
using VelteRel.DAL;
using VelteRel.DAL.View;
using VelteRel.Wpf.Classes;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VelteRel.Wpf.Popup;
using VelteRel.DAL.Enums;
using DevExpress.Xpf.Editors.Helpers;

namespace VelteRel.Wpf.Pages
{
    /// <summary>
    /// BankaHareketleriPage.xaml etkileşim mantığı
    /// </summary>
    public partial class BankaHareketleriPage : UserControl
    {
        /// <summary>
        /// Holds the last full result of ListeDoldur; the date filter always starts from this list,
        /// not from what the grid currently shows.
        /// </summary>
        List<BankaHareket> genelliste = new List<BankaHareket>();
        public int? BankaLogicalRef { get; set; }
        public bool IsPopup { get; set; }

        /// <summary>
        /// Becomes true after any delete that does not throw; when the page is a popup,
        /// btn_kapat_Click reports it as DialogResult.
        /// </summary>
        public bool SilmeOperasyonuVarmi { get; set; }
        /// <summary>
        /// The row handle saved by btn_yenile_my_Click and re-applied after every reload; it stays
        /// 0 until a refresh saves another value.
        /// </summary>
        int index;

        public BankaHareketleriPage(int? _BankaLogicalRef,bool ispopup)
        {
            InitializeComponent();
            BankaLogicalRef = _BankaLogicalRef;
            IsPopup = ispopup;

            SilmeOperasyonuVarmi = false;

            this.Loaded += BankaHareketleriPage_Loaded;
        }

        async void ListeDoldur()
        {
			Genel.LoadingPanelOpen();
			List<BankaHareket> liste = new List<BankaHareket>();
			// With a null BankaLogicalRef, TumListe gets no predicate; otherwise the rows are
			// limited to BankRef equal to it.
			if (BankaLogicalRef == null)
			{
				await Task.Factory.StartNew(() =>
				{
                    liste = new BankaHareketView().TumListe(null);
                });

				genelliste = liste;
				grid.ItemsSource = liste;
				grid.RefreshData();
            }
			else
			{
				await Task.Factory.StartNew(() =>
				{
					liste = new BankaHareketView().TumListe(a => a.BankRef == BankaLogicalRef).ToList();
				});
				genelliste = liste;
				grid.ItemsSource = liste;
				grid.RefreshData();
			}
			
			Genel.LoadingPanelClose();
			// This runs after the new data is bound, so the saved focus lands on the reloaded
			// rows.
			grid.View.FocusedRowHandle = index;
		}

        void BankaHareketleriPage_Loaded(object sender, RoutedEventArgs e)
        {
            //hızlı tuş kayıtları
            HotKeyPress gv = new HotKeyPress();
            this.CommandBindings.AddRange(gv.HotKeyPressList());
            gv.ESC_Press += new ExecutedRoutedEventHandler(btn_kapat_Click);
            gv.F3_Press += new ExecutedRoutedEventHandler(btn_kapat_Click);
            // F5 goes through the refresh handler, so it also saves and restores the focused row.
            gv.F5_Press += btn_yenile_my_Click;
			

			ListeDoldur();
        }

        private void btn_kapat_Click(object sender, RoutedEventArgs e)
        {
            if (IsPopup)
            {
                // When IsPopup is true the hosting window must be a JalmevexPopup, or this cast
                // throws.
                JalmevexPopup popup = (JalmevexPopup)Window.GetWindow(this);
                // A true result tells the opener that at least one delete happened while the popup
                // was open.
                if (SilmeOperasyonuVarmi)
                {
                    popup.DialogResult = true;
                }
                else
                {
                    popup.DialogResult = false;
                }
                popup.Close();
            }
            else
            {
                Genel.AktifTabKapat();
            }
        }

        private void btn_tumunulistele_my_Click(object sender, EventArgs e)
        {
            List<BankaHareket> liste = genelliste;
            object baslangicDeger = date_baslangic.EditValue;
            // An empty editor gives a null bound, and a null bound does not limit that side of the
            // range.
            DateTime? baslangic = baslangicDeger == null ? (DateTime?)null : ObjectToDateTimeConverter.TryConvertToDateTime(baslangicDeger);
            object bitisDeger = date_bitis.EditValue;
            DateTime? bitis = bitisDeger == null ? (DateTime?)null : ObjectToDateTimeConverter.TryConvertToDateTime(bitisDeger);

            // Start only keeps rows on or after the start, and end only keeps rows on or before
            // the end. For example, a start of the 1st with no end keeps the 1st and every later
            // date.
            if (baslangic != null && bitis==null)
            {
                liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= baslangic.Value).ToList();
            }
            else if (baslangic==null && bitis!=null)
            {
                liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() <= bitis.Value).ToList();
            }

            // This is a separate if: when both dates are set, both bounds apply inclusively, so
            // the 1st to the 3rd keeps rows on the 1st, 2nd and 3rd.
            if (baslangic != null && bitis != null)
            {
                liste = genelliste.Where(a => a.IslemTarihi.Value.ToSadeceTarih() >= baslangic.Value && a.IslemTarihi.Value.ToSadeceTarih() <= bitis.Value).ToList();
            }

            // With neither date set, the full cached list is shown again.
            if (baslangic == null && bitis == null)
            {
                liste = genelliste;
            }

            grid.ItemsSource = liste;
            grid.RefreshData();
        }

        async private void btn_sil_my_Click(object sender, EventArgs e)
        {
            BankaHareket selected = grid.SelectedItem as BankaHareket;
            if (selected!=null)
            {
                bool result = JalmevexMessageBox.Confirm("Silmek İstiyormusunuz?");

                if (result)
                {
                    Genel.LoadingPanelOpen();

                    // Only the worker task is guarded. On an exception the panel is closed, the
                    // message is shown and the method returns, so SilmeOperasyonuVarmi and the
                    // grid stay unchanged.
                    try
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            #region silme işlemi
                            // IslemTuru 3 removes every movement with the same BelgeNo. Types 4
                            // and 5 delete the movement by HareketLogicalRef and also delete the
                            // cari movements whose IslemCode equals BelgeNo. Any other type
                            // deletes the single movement.
                            if (selected.IslemTuru == 3)
                            {
                                new BllBankaHareketleri().MultiSil(a => a.BelgeNo == selected.BelgeNo);
                            }
                            else if (selected.IslemTuru == 5 || selected.IslemTuru == 4)
                            {
                                new BllBankaHareketleri().Sil(a => a.LogicalRef == selected.HareketLogicalRef);
                                new BLLCariHareketler().Sil(a => a.IslemCode == selected.BelgeNo);
                            }
                            else
                            {
                                new BllBankaHareketleri().Sil(a => a.LogicalRef == selected.HareketLogicalRef);
                            }
                            #endregion
                        });
                    }catch(Exception ee)
                    {
                        Genel.LoadingPanelClose();
                        MessageBox.Show(ee.Message);
                        return;
                    }
                    SilmeOperasyonuVarmi = true;
                    JalmevexMessageBox.Information("Silme İşlemi Tamamlandı");
                    ListeDoldur();
                    Genel.LoadingPanelClose();
                }
            }
        }
     
        private void btn_yazdir_my_Click_1(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, "BANKA HAREKETLERİ RAPORU");
        }
        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            // The focused row is captured before the grid's data is replaced, and ListeDoldur
            // re-applies it.
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        private void btn_duzenle_my_Click(object sender, EventArgs e)
        {
            BankaHareket selected = grid.SelectedItem as BankaHareket;
            if (selected != null)
            {
                JalmevexPopup pop = null;
                // Types 1 and 2 pass the LogicalRef of the kasa movement with the same BelgeNo.
                // Types 3, 4 and 5 pass the row's own HareketLogicalRef.
                if (selected.IslemTuru == 2)
                {
                    var logicalref = new BllKasaHareketleri().FirstorDefault(a => a.BelgeNo == selected.BelgeNo).LogicalRef;
                     pop = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.BankadanCekilen, logicalref));
                    pop.Baslik = selected.BelgeNo + " Nolu Bankadan Çekilen";
                }
                else if (selected.IslemTuru == 1)
                {
                    var logicalref = new BllKasaHareketleri().FirstorDefault(a => a.BelgeNo == selected.BelgeNo).LogicalRef;
                    pop = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.BankayaYatan, logicalref));
                    pop.Baslik = selected.BelgeNo + " Nolu Bankaya Yatan";
                }
                else if (selected.IslemTuru == 3)
                {
                    pop = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.BankaVirman, selected.HareketLogicalRef));
                    pop.Baslik = selected.BelgeNo + " Nolu Banka Virman";
                }
                else if (selected.IslemTuru == 5)
                {
                    pop = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.GelenHavale_EFT, selected.HareketLogicalRef));
                    pop.Baslik = selected.BelgeNo + " Nolu Gelen Havale/EFT";
                }
                else if (selected.IslemTuru == 4)
                {
                    pop = new JalmevexPopup(new Tahsilat_OdemeIslemiPage(JalmevexIslemTurleri.GidenHavale_EFT, selected.HareketLogicalRef));
                    pop.Baslik = selected.BelgeNo + " Nolu Giden Havale/EFT";
                }
                // The grid is not reloaded after this dialog closes; refresh or F5 shows any
                // changes.
                pop.ShowDialog();
            }
        }

        private void grid_SelectedItemChanged(object sender, DevExpress.Xpf.Grid.SelectedItemChangedEventArgs e)
        {
            BankaHareket selected = grid.SelectedItem as BankaHareket;
            // Editing is enabled only for IslemTuru 1 to 5, the values that btn_duzenle_my_Click
            // maps to a page.
            if (selected != null && (selected.IslemTuru == 2 || selected.IslemTuru == 3 || selected.IslemTuru == 1 || selected.IslemTuru == 5 || selected.IslemTuru == 4 ))
            {
                btn_duzenle.IsEnabled = true;
            }
            else
            {
                btn_duzenle.IsEnabled = false;
            }
        }
    }
}
