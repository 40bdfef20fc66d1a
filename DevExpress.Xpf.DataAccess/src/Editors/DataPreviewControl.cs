/*
 * Shows a bindable Data sequence as a grid-column layout, and rebuilds Columns whenever Data
 * changes. A ResultTable supplies its columns from its result-column list, and byte-array columns
 * are shown as images. Any other sequence supplies columns from the public properties of its first
 * item's runtime type. Columns keeps the same collection instance across changes and is only
 * cleared and refilled, so anything bound to it sees the updates.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;

namespace DevExpress.Xpf.DataAccess.Editors {
    public class DataPreviewControl : Control {
        public static readonly DependencyProperty DataProperty;

        static DataPreviewControl() {
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<DataPreviewControl>.New();
            dependencyPropertyRegistrator
                .Register(d => d.Data, out DataProperty, null, d => d.OnDataChanged())
                .OverrideDefaultStyleKey();
        }

        public DataPreviewControl() {
            Columns = new ObservableCollection<GridColumn>();
        }

        public IEnumerable Data {
            get { return (IEnumerable)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        void OnDataChanged() {
            // Clearing first means a null Data, or one that yields no columns, leaves an empty set
            // rather than stale columns.
            Columns.Clear();
            if(Data == null)
                return;
            var resultTable = Data as ResultTable;
            if(resultTable != null) {
                FillWithResultTableColumns(Columns, resultTable.Columns);
                return;
            }
            // Only the first item is inspected. An empty sequence gives null and so no columns,
            // and later items of other types are never looked at.
            var firstItem = Data.Cast<object>().FirstOrDefault();
            FillWithProperties(Columns, firstItem);
        }

        /// <summary>
        /// The setter is private and only the constructor assigns it, so OnDataChanged always
        /// refills the one instance consumers hold.
        /// </summary>
        public ObservableCollection<GridColumn> Columns { get; private set; }

        static void FillWithResultTableColumns(ObservableCollection<GridColumn> columns, List<ResultColumn> resultColumns) {
            foreach(var resultColumn in resultColumns) {
                var gridColumn = new GridColumn { FieldName = resultColumn.Name };
                // Byte-array values get image edit settings so they render as pictures, stretched
                // uniformly with the editor menu hidden.
                if(resultColumn.PropertyType == typeof(byte[])) {
                    gridColumn.EditSettings = new ImageEditSettings {
                        ShowMenu = false,
                        Stretch = System.Windows.Media.Stretch.Uniform
                    };
                }
                columns.Add(gridColumn);
            }
        }
        static void FillWithProperties(ObservableCollection<GridColumn> columns, object obj) {
            if(obj == null)
                return;
            // The properties come from the item's runtime type, not the sequence's declared
            // element type, so a derived item contributes its extra properties.
            IEnumerable<GridColumn> newColumns = obj.GetType()
                .GetProperties()
                .Select<PropertyInfo,GridColumn>(x => {
                    var result = new GridColumn {
                        FieldName = x.Name
                    };
                    return result;
                });
            foreach(var gridColumn in newColumns)
                columns.Add(gridColumn);
        }
    }
}
