/*
 * Lists log records, filtered by an optional date range and log type, and opens a record's stored
 * object in an external viewer on double-click. The Loaded handler fills the type combo from the
 * LogIslemTuru enum. ListeDoldur builds a LinqKit predicate from the editors on the UI thread,
 * runs the query on a background task, then binds the grid and refocuses the saved row. The chosen
 * filter also sets rapor_text, which the print button uses as the report title. A delete button
 * removes the selected row's cash movement and writes a log entry for it.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.LayoutControl;
using VelteRel.Wpf.Classes;
using LinqKit;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Editors.Helpers;

namespace VelteRel.Wpf.Pages
{
    public partial class LogHareketleriPage
    {
        int index;
        /// <summary>
        /// Report title. It stays empty until the first listing and reflects the filters of the
        /// last listing, not the current editor state.
        /// </summary>
        private string rapor_text = "";

        public LogHareketleriPage()
        {
            InitializeComponent();
            Loaded += LogHareketleriPage_Loaded;
        }

        private void LogHareketleriPage_Loaded(object sender, RoutedEventArgs e)
        {
            var hotKeyPress = new HotKeyPress();
            this.CommandBindings.AddRange(hotKeyPress.HotKeyPressList());

            hotKeyPress.ESC_Press += btn_kapat_my_Click;
            hotKeyPress.F3_Press += btn_kapat_my_Click;

            // Each enum value becomes a combo entry, with its string value as the name and its
            // integer value as LogicalRef.
            var list = DAL.Enums.MyEnum.EnumToList<DAL.Enums.LogIslemTuru>().Select(a => new logtur { Name = DAL.Enums.MyEnum.StringValue(a), LogicalRef = (int)a }).ToList();
            // The "Tümü" entry with LogicalRef 0 must stay at index 0, because ListeDoldur skips
            // the type filter only when SelectedIndex is 0 or nothing is selected.
            list.Insert(0, new logtur { LogicalRef = 0, Name = "Tümü" });
            ComboLogTuru.ItemsSource = list;
            ComboLogTuru.RefreshData();
        }

        private async void ListeDoldur()
        {
            List<DAL.View.Log> liste = new List<DAL.View.Log>();
            Genel.LoadingPanelOpen();
            // Starts from an always-true predicate so that each optional filter can be ANDed on;
            // with no filters, every log row is returned.
            Expression<Func<DAL.MX_001_LOG, bool>>
            predicate = PredicateBuilder.True<DAL.MX_001_LOG>();

            var baslangic = date_baslangic.EditValue == null ? (DateTime?)null : DevExpress.Xpf.Editors.Helpers.ObjectToDateTimeConverter.TryConvertToDateTime(date_baslangic.EditValue);
            var bitis = date_bitis.EditValue == null ? (DateTime?)null : DevExpress.Xpf.Editors.Helpers.ObjectToDateTimeConverter.TryConvertToDateTime(date_bitis.EditValue);

            if (baslangic.HasValue)
            {
                // TruncateTime compares only the date part of the log timestamp inside the
                // database query, so records late on the end date still pass the end-date check
                // below.
                predicate = predicate.And(a => (DbFunctions.TruncateTime(a.IslemTarihSaati.Value)) >= baslangic);
            }
            if (bitis.HasValue)
            {
                predicate = predicate.And(a => (DbFunctions.TruncateTime(a.IslemTarihSaati.Value)) <= bitis);
            }
            if (ComboLogTuru.SelectedIndex > 0)
            {
                // SelectedItemValue is read as the logtur entry itself, and its LogicalRef is
                // matched against IslemTuru.
                var secililog = ComboLogTuru.SelectedItemValue as logtur;
                rapor_text = secililog.Name + " Log Hareketleri";
                predicate = predicate.And(a => a.IslemTuru == secililog.LogicalRef);
            }
            else
            {
                rapor_text = "Tüm Log Hareketleri";
            }

            await Task.Factory.StartNew(() =>
            {
                // Only the database call runs off the UI thread; the result goes into the captured
                // local and is bound after the await.
                liste = new BLL.BllLog().TumListe(predicate).ToList();
            });
            Genel.LoadingPanelClose();
            grid.ItemsSource = liste;
            grid.RefreshData();
            grid.View.FocusedRowHandle = index;
        }

        private void btn_listele_my_Click(object sender, EventArgs e)
        {
            ListeDoldur();
        }

        private void btn_kapat_my_Click(object sender, EventArgs e)
        {
            try
            {
                // A page not hosted in a JalmevexPopup fails either the cast or Close on a null
                // window, and the catch then closes the active tab instead.
                var window = (JalmevexPopup)Window.GetWindow(this);
                window.Close();
            }
            catch (Exception)
            {
                Genel.AktifTabKapat();
            }
        }

        private void btn_yazdir_my_Click(object sender, EventArgs e)
        {
            Genel.RaporOlustur(grid, rapor_text, false);
        }

        private void btn_yenile_my_Click(object sender, EventArgs e)
        {
            index = grid.View.FocusedRowHandle;
            ListeDoldur();
        }

        private async void btn_sil_my_Click(object sender, EventArgs e)
        {
            // Deletes by the row's Hareket_LogicalRef, and the log entry records the amount, the
            // row object and the active user.
            var item = grid.SelectedItem as DAL.View.KasaHareket;
            if (item != null)
            {
                var result = JalmevexMessageBox.Confirm("Silmek İstiyormusunuz?");
                if (result)
                {
                    Genel.LoadingPanelOpen();
                    try
                    {
                        await Task.Factory.StartNew(() =>
                        {
                            new BLL.BllKasaHareketleri().Sil(a => a.LogicalRef == item.Hareket_LogicalRef);
                            var log = new BLL.BllLog().Log_Olustur(DAL.Enums.LogIslemTuru.KasaHareketiSilme, item.Tutar, item,
                                "KASA HAREKET SİLME İŞLEMİ",
                                Genel.AktifKullanici());

                            new BLL.BllLog().LogEkle(new List<DAL.MX_001_LOG>() { log });
                        });
                        JalmevexMessageBox.Information("Silme İşlemi Tamamlandı");
                        // The reload is started without being awaited.
                        ListeDoldur();
                    }
                    catch (Exception ee)
                    {
                        JalmevexMessageBox.Alert(ee.Message);
                    }

                    Genel.LoadingPanelClose();
                }
            }
        }

        private void grid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var item = grid.SelectedItem as DAL.View.Log;
            if (item != null && item.Object!=null)
            {
                // Quotes become | and spaces become @, so the whole object text reaches the viewer
                // as one command-line argument.
                System.Diagnostics.Process.Start("Jalmevex.Json.Viewer.exe", item.Object.Replace("\"", "|").Replace(" ", "@"));
            }
        }

        /// <summary>
        /// Combo entry type; LogicalRef 0 marks the entry for all types.
        /// </summary>
        public class logtur
        {
            public int LogicalRef { get; set; }
            public string Name { get; set; }
        }
    }
}
