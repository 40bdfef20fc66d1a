// Stand-in for DevExpress WPF Grid (DevExpress.Xpf.Grid): GridControl hands its rows to WPF's ItemsControl;
// columns, summaries and views are plain holders of what the VelteRel program sets. Sorting is WPF's; no filtering,
// summaries or export are done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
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
        public int RowHandle { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class GridControl : ItemsControl
    {
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(GridControl),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => { var g = (GridControl)d; g.SelectedItemChanged?.Invoke(g, new SelectedItemChangedEventArgs()); }));
        DataViewBase view;
        object itemsSource;

        public GridControl() { Columns = new GridColumnCollection(); TotalSummary = new List<GridSummaryItem>(); SelectedItems = new List<object>(); }

        /// <summary>Any object, as in the suite; an IEnumerable is handed to WPF's ItemsControl.</summary>
        public new object ItemsSource { get { return itemsSource; } set { itemsSource = value; base.ItemsSource = value as IEnumerable; } }
        public object SelectedItem { get { return GetValue(SelectedItemProperty); } set { SetValue(SelectedItemProperty, value); } }
        public IList SelectedItems { get; }
        public GridColumnCollection Columns { get; }
        public List<GridSummaryItem> TotalSummary { get; }
        public AutoGenerateColumnsMode AutoGenerateColumns { get; set; }
        public MultiSelectMode SelectionMode { get; set; }
        public DataViewBase View { get { return view; } set { view = value; if (value != null) value.Grid = this; } }

        /// <summary>The stand-in does not filter; only clearing the filter is accepted.</summary>
        public CriteriaOperator FilterCriteria
        {
            get { return null; }
            set { if (!ReferenceEquals(value, null)) throw new NotSupportedException("stand-in: GridControl does not filter rows"); }
        }

        public event SelectedItemChangedEventHandler SelectedItemChanged;
        public event GridSelectionChangedEventHandler SelectionChanged;
        public event CustomSummaryEventHandler CustomSummary;

        /// <summary>Row handles are positions in WPF's item view (the stand-in does not group).</summary>
        public object GetRow(int rowHandle) { return rowHandle >= 0 && rowHandle < Items.Count ? Items[rowHandle] : null; }
        public void RefreshData() { Items.Refresh(); }
        public void SelectAll() { SelectedItems.Clear(); foreach (var i in Items) SelectedItems.Add(i); }
        /// <summary>WPF's item view sorts by the column's field.</summary>
        public void SortBy(GridColumn column) { Items.SortDescriptions.Clear(); Items.SortDescriptions.Add(new SortDescription(column.FieldName, ListSortDirection.Ascending)); }
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        public GridColumn this[string fieldName] { get { return this.FirstOrDefault(c => c.FieldName == fieldName); } }
    }

    public class GridColumn : DependencyObject
    {
        /// <summary>The stand-in does not filter; only an empty filter is accepted.</summary>
        public object AutoFilterValue
        {
            get { return null; }
            set { if (!string.IsNullOrEmpty(Convert.ToString(value))) throw new NotSupportedException("stand-in: GridControl does not filter rows"); }
        }
        public string FieldName { get; set; }
        public object Header { get; set; }
        public bool AllowEditing { get; set; }
        public bool Visible { get; set; } = true;
        public GridLength Width { get; set; }
        public BindingBase Binding { get; set; }
        public BaseEditSettings EditSettings { get; set; }
        public DataTemplate HeaderTemplate { get; set; }
    }

    public class GridSummaryItem : DependencyObject
    {
        public string FieldName { get; set; }
        public SummaryItemType SummaryType { get; set; }
        public bool Visible { get; set; } = true;
    }

    public abstract class DataViewBase : Control, IPrintableControl
    {
        internal GridControl Grid { get; set; }
        public int FocusedRowHandle { get; set; }
        public bool AllowEditing { get; set; }
        public bool ShowGroupPanel { get; set; }
        public bool ShowTotalSummary { get; set; }
        public void MoveLastRow() { if (Grid != null) FocusedRowHandle = Grid.Items.Count - 1; }
        public void ExportToXlsx(string filePath) { throw new NotSupportedException("stand-in: no Excel export"); }
    }

    public class TableView : DataViewBase
    {
        public TableView() { RowCellMenuCustomizations = new ObservableCollection<BarItem>(); }
        public bool AutoWidth { get; set; }
        public ObservableCollection<BarItem> RowCellMenuCustomizations { get; }
        public event CellValueChangedEventHandler CellValueChanged;
    }
}
