/*
 * Maps one property of a target type to a column from a list of Excel columns, with an optional
 * default value. The constructor shows the property's name and its type with Nullable unwrapped,
 * fills the column combo and selects its first entry, and loads a False/True picker. When the
 * selected column has Index 0, DefaultAlanAyarla shows the editor that fits the property type. The
 * two editor handlers then keep DefaultObject in step with what the user enters, and Sutun holds
 * the chosen column.
 */
using VelteRel.Wpf.Classes;
using static VelteRel.Wpf.Popup.ExcelSutunAyarlaPopup;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
namespace VelteRel.Wpf.UserControls
{
    /// <summary>
    /// Interaction logic for ExcelSutunEsle.xaml
    /// </summary>
    public partial class ExcelSutunEsle : UserControl
    {
        public readonly PropertyInfo _propertyInfo;
        public readonly List<ExcelSutunlari> _excelSutunlaris;
        /// <summary>
        /// Holds the chosen column and is updated by ComboSutun_EditValueChanged; it stays null
        /// until that handler runs.
        /// </summary>
        public ExcelSutunlari Sutun;
        /// <summary>
        /// Holds the default value from whichever editor is shown: a bool from the picker, or the
        /// text editor's raw EditValue.
        /// </summary>
        public object DefaultObject = null;
        /// <summary>
        /// Item type for the bool picker, pairing a display name with the value that is copied into
        /// DefaultObject.
        /// </summary>
        public class DefaultBoolean
        {
            public bool Value { get; set; }
            public string Name { get; set; }
        }
        public ExcelSutunEsle(PropertyInfo propertyInfo, List<ExcelSutunlari> excelSutunlaris)
        {
            _propertyInfo = propertyInfo;
            _excelSutunlaris = excelSutunlaris;
            InitializeComponent();
            // Unwraps nullable types, so an int? property shows Int32 and gets the same editor as
            // int.
            var type = Nullable.GetUnderlyingType(_propertyInfo.PropertyType) ??
               _propertyInfo.PropertyType;
            lbl_Name.Content = _propertyInfo.Name;
            lbl_type_name.Content = type.Name;
            ComboSutun.ItemsSource = _excelSutunlaris;
            ComboSutun.SelectedIndex = 0;
            DefaultBoolean f = new DefaultBoolean
            {
                Name = "False",
                Value = false
            };
            DefaultBoolean tr = new DefaultBoolean
            {
                Name = "True",
                Value = true
            };
            default_bool.Items.Add(f);
            default_bool.Items.Add(tr);
            // The initial selection is made before the handler is attached, so it does not set
            // DefaultObject. DefaultAlanAyarla sets it itself to match the current selection.
            default_bool.SelectedIndex = 0;
            default_bool.EditValueChanged += Default_bool_EditValueChanged;
            default_txt.EditValueChanged += Default_txt_EditValueChanged; ;
        }
        private void Default_txt_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            DefaultObject = default_txt.EditValue;
        }
        private void Default_bool_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            DefaultBoolean defaultBoolean = default_bool.SelectedItem as DefaultBoolean;
            // Stores the bool itself rather than the picker item, so readers of DefaultObject get
            // plain true or false.
            DefaultObject = defaultBoolean.Value;
        }
        private void DefaultAlanAyarla()
        {
            stack_default.Visibility = Visibility.Visible;
            var type = Nullable.GetUnderlyingType(_propertyInfo.PropertyType) ??
               _propertyInfo.PropertyType;
            // Types are matched by their short Name only. Int32, Int64 and Decimal get a numeric
            // mask, DateTime gets a date mask, and any other type gets a plain text editor.
            if (type.Name == typeof(bool).Name)
            {
                default_bool.Visibility = Visibility.Visible;
                // Matches the picker's current selection. That item is already selected, so no
                // change event would set it.
                DefaultObject = (default_bool.SelectedItem as DefaultBoolean)?.Value ?? false;
            }
            else if ((type.Name == typeof(int).Name) || (type.Name == typeof(long).Name) || (type.Name == typeof(decimal).Name))
            {
                default_txt.Visibility = Visibility.Visible;
                default_txt.MaskType = DevExpress.Xpf.Editors.MaskType.Numeric;
                // Clears the editor so it starts empty for the type now being shown.
                default_txt.EditValue = null;
            }
            else if (type.Name == typeof(DateTime).Name)
            {
                default_txt.Visibility = Visibility.Visible;
                default_txt.MaskType = DevExpress.Xpf.Editors.MaskType.DateTime;
                default_txt.EditValue = null;
            }
            else if (type.Name == typeof(byte[]).Name)
            {
                // A byte array property gets neither a column choice nor a default value: the
                // combo is locked and the default area is hidden.
                ComboSutun.IsEnabled = false;
                stack_default.Visibility = Visibility.Collapsed;

            }
            else
            {
                default_txt.Visibility = Visibility.Visible;
                default_txt.EditValue = null;
            }
        }
        private void ComboSutun_EditValueChanged(object sender, DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            ExcelSutunlari SeciliSutun = ComboSutun.SelectedItem as ExcelSutunlari;
            Sutun = SeciliSutun;
            // Only a column whose Index is 0 opens the default-value area; any other column hides
            // it.
            if (SeciliSutun.Index == 0)
            {
                DefaultAlanAyarla();

            }
            else
            {
                stack_default.Visibility = Visibility.Collapsed;
            }
        }
    }
}
