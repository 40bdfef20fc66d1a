// Stand-in for DevExpress WPF Grid (DevExpress.Xpf.Grid): GridControl shows its rows in a WPF ListView inside its
// view, one GridView column per visible GridColumn (value from FieldName, or from the column's Binding); a grid with
// no columns, or with AutoGenerateColumns AddNew, adds one per simple property of its rows. A click selects the row:
// SelectedItem, SelectedItems, SelectionChanged and FocusedRowHandle follow the user's selection in the shown order,
// and the first row is selected when rows arrive.
// Cells of editable columns are text boxes (check boxes for CheckEditSettings and bool fields) bound to the row, and
// an edit raises TableView.CellValueChanged. FilterCriteria and AutoFilterValue filter the shown rows, and
// RowCellMenuCustomizations is the rows' context menu. Summaries are not computed; ExportToXlsx writes nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Printing;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]

namespace DevExpress.Xpf.Grid
{
    public enum AutoGenerateColumnsMode { None, AddNew }
    public enum MultiSelectMode { None, Row }

    public class SelectedItemChangedEventArgs : RoutedEventArgs { }
    public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs e);
    public class GridSelectionChangedEventArgs : RoutedEventArgs { }
    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);
    public class CellValueChangedEventArgs : RoutedEventArgs
    {
        internal CellValueChangedEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>Shows its View, which holds the ListView of the rows; row handles are positions among the shown rows.</summary>
    public class GridControl : ContentControl
    {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(GridControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((GridControl)d).OnSelectedItemChanged(e.NewValue)));
        internal readonly ListView Rows = new ListView();
        readonly List<GridColumn> generated = new List<GridColumn>();
        DataViewBase view;
        object itemsSource;
        CriteriaOperator filterCriteria;
        MultiSelectMode selectionMode;

        public GridControl()
        {
            Focusable = false;
            Columns = new GridColumnCollection(this); TotalSummary = new List<GridSummaryItem>();
            Rows.SelectionMode = System.Windows.Controls.SelectionMode.Single;
            Rows.IsSynchronizedWithCurrentItem = true; // as in the suite, the first row is focused when rows arrive
            Rows.SelectionChanged += (s, e) => { SelectedItem = Rows.SelectedItem; SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs()); };
            Rows.AddHandler(Binding.SourceUpdatedEvent, new EventHandler<DataTransferEventArgs>((s, e) =>
                (View as TableView)?.OnCellValueChanged(Rows.Items.IndexOf(((FrameworkElement)e.TargetObject).DataContext))));
            // Clicking into a cell editor selects its row, as a click on the row does.
            var rowStyle = new Style(typeof(ListViewItem));
            rowStyle.Setters.Add(new EventSetter(GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler((s, e) => { if (e.OriginalSource != s) ((ListViewItem)s).IsSelected = true; })));
            Rows.ItemContainerStyle = rowStyle;
        }

        /// <summary>Any object, as in the suite; an IEnumerable is shown.</summary>
        public object ItemsSource { get { return itemsSource; } set { itemsSource = value; Rows.ItemsSource = value as IEnumerable; BuildColumns(); ApplyFilter(); } }
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public IList SelectedItems { get { return Rows.SelectedItems; } }
        public GridColumnCollection Columns { get; }
        public List<GridSummaryItem> TotalSummary { get; }
        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }
        /// <summary>Row lets the user select several rows (Ctrl and Shift clicks).</summary>
        public MultiSelectMode SelectionMode
        {
            get { return selectionMode; }
            set { selectionMode = value; Rows.SelectionMode = value == MultiSelectMode.Row ? System.Windows.Controls.SelectionMode.Extended : System.Windows.Controls.SelectionMode.Single; }
        }
        public DataViewBase View
        {
            get { return view; }
            set { view = value; Content = value; value?.Show(this); }
        }

        /// <summary>Only the rows that fit the criteria are shown; null shows every row.</summary>
        public CriteriaOperator FilterCriteria { get { return filterCriteria; } set { filterCriteria = value; ApplyFilter(); } }

        public event SelectedItemChangedEventHandler SelectedItemChanged;
        public event GridSelectionChangedEventHandler SelectionChanged;
        public event CustomSummaryEventHandler CustomSummary;

        public object GetRow(int rowHandle) { return rowHandle >= 0 && rowHandle < Rows.Items.Count ? Rows.Items[rowHandle] : null; }
        public void RefreshData() { Rows.Items.Refresh(); }
        /// <summary>Selects every shown row; a single-selection grid keeps several selected rows from then on.</summary>
        public void SelectAll() { Rows.SelectionMode = System.Windows.Controls.SelectionMode.Extended; Rows.SelectAll(); }
        public void SortBy(GridColumn column) { Rows.Items.SortDescriptions.Clear(); Rows.Items.SortDescriptions.Add(new SortDescription(column.Path, ListSortDirection.Ascending)); }
        /// <summary>Focuses the selected row, or the list, so that keys reach the rows and the view.</summary>
        public new bool Focus()
        {
            var row = Rows.SelectedItem == null ? null : Rows.ItemContainerGenerator.ContainerFromItem(Rows.SelectedItem) as UIElement;
            return (row ?? Rows).Focus();
        }

        protected override void OnInitialized(EventArgs e) { base.OnInitialized(e); BuildColumns(); }

        void OnSelectedItemChanged(object value)
        {
            if (Rows.SelectedItem != value) Rows.SelectedItem = value;
            if (value != null) Rows.ScrollIntoView(value);
            SelectedItemChanged?.Invoke(this, new SelectedItemChangedEventArgs());
        }

        void BuildColumns()
        {
            Type rowType = RowType();
            if (rowType != null && (AutoGenerateColumns == AutoGenerateColumnsMode.AddNew || Columns.Count == generated.Count))
            {
                foreach (var column in generated) Columns.Remove(column);
                generated.Clear();
                foreach (var property in rowType.GetProperties().Where(p => p.GetIndexParameters().Length == 0 && Columns[p.Name] == null
                    && Type.GetTypeCode(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType) != TypeCode.Object))
                {
                    var column = new GridColumn { FieldName = property.Name };
                    generated.Add(column);
                    Columns.Add(column);
                }
            }
            var gridView = new GridView();
            foreach (var column in Columns.Where(c => c.Visible)) gridView.Columns.Add(column.ViewColumn(rowType, column.AllowEditing ?? view?.AllowEditing ?? true));
            Rows.View = gridView;
        }

        /// <summary>The rows' type: the element type of the source, or the type of its first row.</summary>
        Type RowType()
        {
            var rows = itemsSource as IEnumerable;
            if (rows == null) return null;
            var type = rows.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))?.GetGenericArguments()[0];
            return type != null && type != typeof(object) ? type : rows.Cast<object>().FirstOrDefault()?.GetType();
        }

        internal void ApplyFilter()
        {
            var autoFilters = Columns.Where(c => !string.IsNullOrEmpty(Convert.ToString(c.AutoFilterValue, CultureInfo.CurrentCulture))).ToList();
            if (filterCriteria == null && autoFilters.Count == 0) { Rows.Items.Filter = null; return; }
            Rows.Items.Filter = row => (filterCriteria == null || filterCriteria.Fits(name => Value(row, Columns[name]?.Path ?? name)))
                && autoFilters.All(c => Convert.ToString(Value(row, c.Path), CultureInfo.CurrentCulture)
                    .IndexOf(Convert.ToString(c.AutoFilterValue, CultureInfo.CurrentCulture), StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        /// <summary>The value at a property path such as "StokKartiView.Name"; null where a step is missing.</summary>
        static object Value(object row, string path)
        {
            foreach (var name in path.Split('.')) row = row?.GetType().GetProperty(name)?.GetValue(row);
            return row;
        }
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        readonly GridControl grid;
        internal GridColumnCollection(GridControl grid) { this.grid = grid; }
        public GridColumn this[string fieldName] { get { return this.FirstOrDefault(c => c.FieldName == fieldName); } }
        protected override void InsertItem(int index, GridColumn item) { item.Grid = grid; base.InsertItem(index, item); }
    }

    public class GridColumn : DependencyObject
    {
        object autoFilterValue;
        internal GridControl Grid { get; set; }
        /// <summary>Shows only the rows whose value contains this text, ignoring case; empty shows them all.</summary>
        public object AutoFilterValue { get { return autoFilterValue; } set { autoFilterValue = value; Grid?.ApplyFilter(); } }
        public string FieldName { get; set; }
        public object Header { get; set; }
        /// <summary>Null leaves it to the view's AllowEditing.</summary>
        public bool? AllowEditing { get; set; }
        public bool Visible { get; set; } = true;
        public GridLength Width { get; set; }
        public BindingBase Binding { get; set; }
        public BaseEditSettings EditSettings { get; set; }
        public DataTemplate HeaderTemplate { get; set; }

        /// <summary>The property path of the value: the Binding's path where one is given, else FieldName.</summary>
        internal string Path { get { return (Binding as Binding)?.Path?.Path ?? FieldName; } }

        internal GridViewColumn ViewColumn(Type rowType, bool editable)
        {
            var result = new GridViewColumn { Header = Header ?? FieldName, HeaderTemplate = HeaderTemplate, Width = Width.IsAbsolute ? Width.Value : double.NaN };
            Type type = rowType;
            foreach (var name in Path.Split('.')) type = type?.GetProperty(name)?.PropertyType;
            bool check = EditSettings is CheckEditSettings || type == typeof(bool) || type == typeof(bool?);
            if (!editable && !check) { result.DisplayMemberBinding = new Binding(Path); return result; }
            var cell = new FrameworkElementFactory(check ? typeof(CheckBox) : typeof(TextBox));
            cell.SetBinding(check ? ToggleButton.IsCheckedProperty : TextBox.TextProperty,
                new Binding(Path) { Mode = editable ? BindingMode.TwoWay : BindingMode.OneWay, NotifyOnSourceUpdated = true });
            cell.SetValue(UIElement.IsEnabledProperty, editable);
            cell.SetValue(FrameworkElement.ContextMenuProperty, null); // the row menu, not the text box's own, opens on a cell
            result.CellTemplate = new DataTemplate { VisualTree = cell };
            return result;
        }
    }

    public class GridSummaryItem : DependencyObject
    {
        public string FieldName { get; set; }
        public SummaryItemType SummaryType { get; set; }
        public bool Visible { get; set; } = true;
    }

    /// <summary>Holds the grid's ListView of rows.</summary>
    public abstract class DataViewBase : ContentControl, IPrintableControl
    {
        GridControl grid;
        protected DataViewBase() { Focusable = false; }
        internal void Show(GridControl owner) { grid = owner; Content = owner.Rows; }
        /// <summary>The selected row's position among the shown rows (-1 for none); setting it selects that row, or the last.</summary>
        public int FocusedRowHandle
        {
            get { return grid?.Rows.SelectedIndex ?? -1; }
            set { if (grid != null) grid.Rows.SelectedIndex = Math.Max(-1, Math.Min(value, grid.Rows.Items.Count - 1)); }
        }
        public bool AllowEditing { get; set; } = true;
        public bool ShowGroupPanel { get; set; }
        public bool ShowTotalSummary { get; set; }
        public void MoveLastRow() { if (grid != null) FocusedRowHandle = grid.Rows.Items.Count - 1; }
        /// <summary>The stand-in has no Excel writer: nothing is written.</summary>
        public void ExportToXlsx(string filePath) { }
    }

    public class TableView : DataViewBase
    {
        public TableView()
        {
            RowCellMenuCustomizations = new ObservableCollection<BarItem>();
            RowCellMenuCustomizations.CollectionChanged += (s, e) => ContextMenu = ContextMenu ?? PopupMenu.ContextMenuOf(RowCellMenuCustomizations);
        }
        public bool AutoWidth { get; set; }
        public ObservableCollection<BarItem> RowCellMenuCustomizations { get; }
        public event CellValueChangedEventHandler CellValueChanged;
        internal void OnCellValueChanged(int rowHandle) { CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle)); }
    }
}
