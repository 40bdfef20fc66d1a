/*
 * Maps the columns of the first worksheet in an Excel workbook onto the properties of a type T,
 * then builds a list of T from the sheet's rows. Hazirla<T> reads the header row and adds one
 * ExcelSutunEsle mapping row per eligible property to BarkodLayout. Aktar<T> later walks those
 * same rows for every data row, so Hazirla must run first and both calls must use the same T. The
 * cancel and save buttons close the hosting window with a false or true DialogResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using VelteRel.Wpf.Classes;
using VelteRel.Wpf.UserControls;
using OfficeOpenXml;

namespace VelteRel.Wpf.Popup
{
    public partial class ExcelSutunAyarlaPopup : UserControl
    {
        private readonly string _file;
        private JalmevexPopup popup;
        public ExcelSutunAyarlaPopup(string file)
        {
            _file = file;
            InitializeComponent();
        }

        public void Hazirla<T>()
        {
            List<ExcelSutunlari> headers = new List<ExcelSutunlari>();
            // The workbook is opened from the path given to the constructor; Aktar opens its own
            // package from the same path.
            var package = new ExcelPackage(new FileInfo(_file));
            var sheet = package.Workbook.Worksheets.FirstOrDefault();
            // LogicalRef, abstract-typed properties and types from the VelteRel.DAL namespace are
            // left out. They get no mapping row and are never set on import.
            List<PropertyInfo> Propertyler = typeof(T).GetProperties().Where(a => a.Name != "LogicalRef" && !a.PropertyType.IsAbstract && !a.PropertyType.Namespace.Contains("VelteRel.DAL")).ToList();
            // Index 0 is a pseudo-column that means "use the default value". It cannot clash with
            // a real column because worksheet columns start at 1.
            headers.Add(new ExcelSutunlari {Index = 0, Value = "Default", Name = "Default"});

            // Row 1 is taken as the header row. Each column in the used range becomes an entry
            // whose Index is its column number, so a header in column C gets Index 3. An empty
            // header cell yields an empty name.
            for (int i = sheet.Dimension.Start.Column; i <= sheet.Dimension.End.Column; ++i)
            {
                var s = sheet.Cells[1, i].Value;
                headers.Add(new ExcelSutunlari {Index = i, Value = s?.ToString() ?? string.Empty, Name = s?.ToString() ?? string.Empty});
            }

            foreach (var item in Propertyler)
            {
                LayoutEkle(item, headers);
            }
        }

        /// <summary>
        /// If any cell fails, it shows an alert and returns null for the whole import, not a
        /// partial list.
        /// </summary>
        public List<T> Aktar<T>()
        {
            List<T> DonusenList = new List<T>();
            var packa = new ExcelPackage(new FileInfo(_file));
            var sheet = packa.Workbook.Worksheets.FirstOrDefault();
            // Data starts one row below the first used row, which matches the header row read by
            // Hazirla.
            for (int i = sheet.Dimension.Start.Row + 1; i <= sheet.Dimension.End.Row; i++)
            {
                // T needs a public parameterless constructor.
                T DonusenData = (T) Activator.CreateInstance(typeof(T));
                // Only ExcelSutunEsle children count; each one carries the property and the column
                // selected for it.
                foreach (var element in BarkodLayout.Children)
                {
                    if (element is ExcelSutunEsle)
                    {
                        ExcelSutunEsle
                            gelenElement = (ExcelSutunEsle) element;
                        PropertyInfo prop = gelenElement._propertyInfo;
                        ExcelSutunAyarlaPopup.ExcelSutunlari sutunService = gelenElement.Sutun;
                        object value = null;
                        // Index 0 means the Default entry was picked, so the same DefaultObject
                        // goes into every row.
                        if (sutunService.Index == 0)
                        {
                            value = gelenElement.DefaultObject;
                        }
                        else
                        {
                            value = sheet.Cells[i, sutunService.Index].Value;
                        }

                        //bu tipi nullable mı kontrol ediyoruz
                        if (prop.PropertyType.IsValueType &&
                            Nullable.GetUnderlyingType(prop.PropertyType) == null)
                        {
                            // A non-nullable value type such as int or decimal cannot hold null.
                            // An empty cell or a missing default therefore aborts the import, and
                            // the message names the row and the source.
                            if (value == null)
                            {
                                JalmevexMessageBox.Alert("Excel Dosyası " + i.ToString() + ".Satır " +
                                                      (sutunService.Index == 0
                                                          ? "Default Değer-->"
                                                          : sutunService.Name + " Sütün ->") + prop.Name +
                                                      " alanına aktarılırken NULL bırakılamaz");
                                return null;
                            }
                        }

                        // For Nullable<X> the conversion targets X, because Convert.ChangeType
                        // cannot convert to a Nullable type directly.
                        Type g = Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType;

                        try

                        {
                            // A null value stays null; after the check above, that can only reach
                            // reference or nullable properties.
                            object ConvertedValue = value == null ? null : Convert.ChangeType(value, g);
                            DonusenData.SetProperty(prop.Name, ConvertedValue);
                        }
                        catch (Exception e)
                        {
                            // The message appends the inner exception text when there is one.
                            JalmevexMessageBox.Alert("Excel " + i.ToString() + " Satır " +
                                                  (sutunService.Index == 0
                                                      ? "Default Değer-->"
                                                      : sutunService.Name + " Sütün ->") + prop.Name +
                                                  " alanına çevirlemedi (Tip Uyuşmazlığı) \r" +
                                                  e.InnerException?.ToString());
                            return null;
                        }
                    }
                }


                DonusenList.Add(DonusenData);
            }

            return DonusenList;
        }

        public class ExcelSutunlari
        {
            public int Index { get; set; }
            public string Value { get; set; }
            public string Name { get; set; }
        }


        /// <summary>
        /// Each mapping row is 35 units high with no margin and gets the full header list, so a
        /// column or Default can be picked for it.
        /// </summary>
        void LayoutEkle(PropertyInfo propertyInfo, List<ExcelSutunlari> excelSutunlaris)
        {
            ExcelSutunEsle Esles = new ExcelSutunEsle(propertyInfo, excelSutunlaris);
            Esles.Margin = new Thickness(0, 0, 0, 0);
            Esles.Height = 35;
            BarkodLayout.Children.Add(Esles);
        }

        private void btn_vazgec_my_Click(object sender, EventArgs e)
        {
            // The control must be hosted in a JalmevexPopup; DialogResult false signals
            // cancellation to whoever showed the window.
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.DialogResult = false;
            popup.Close();
        }

        private void btn_kaydet_my_Click(object sender, EventArgs e)
        {
            // DialogResult true signals confirmation to whoever showed the window.
            popup = (JalmevexPopup)Window.GetWindow(this);
            popup.DialogResult = true;
            popup.Close();
        }
    }
}
