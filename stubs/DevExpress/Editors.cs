// Stand-in for DevExpress WPF Editors (DevExpress.Xpf.Editors, .Settings, .Helpers, .DataPager): each editor is the
// WPF control that does the work (TextBox, ComboBox, DatePicker, CheckBox, PasswordBox) with EditValue and the
// members the VelteRel program uses. Editor buttons, masks and the pager's page buttons are not drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors.Settings")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors.DataPager")]

namespace DevExpress.Xpf.Editors
{
    public enum MaskType { None, Numeric, DateTime }
    public enum EditorPlacement { None, EditBox }
    public enum GlyphKind { None, Plus, Refresh, Search }

    public class EditValueChangedEventArgs : RoutedEventArgs { }
    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    /// <summary>WPF's TextBox; EditValue and Text follow each other.</summary>
    public class TextEdit : TextBox
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register("EditValue", typeof(object), typeof(TextEdit),
            new PropertyMetadata(null, (d, e) => ((TextEdit)d).OnEditValueChanged(e.NewValue)));
        bool syncing;
        public object EditValue { get { return GetValue(EditValueProperty); } set { SetValue(EditValueProperty, value); } }
        public MaskType MaskType { get; set; }
        public event EditValueChangedEventHandler EditValueChanged;

        void OnEditValueChanged(object newValue)
        {
            if (!syncing) { syncing = true; Text = Convert.ToString(newValue, CultureInfo.CurrentCulture); syncing = false; }
            EditValueChanged?.Invoke(this, new EditValueChangedEventArgs());
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (!syncing) { syncing = true; EditValue = Text; syncing = false; }
        }
    }

    public class ButtonInfo : FrameworkContentElement
    {
        public GlyphKind GlyphKind { get; set; }
        public event RoutedEventHandler Click;
    }

    public class ButtonEdit : TextEdit
    {
        public bool AllowDefaultButton { get; set; } = true;
        public ObservableCollection<ButtonInfo> Buttons { get; } = new ObservableCollection<ButtonInfo>();
        public EditorPlacement NullValueButtonPlacement { get; set; }
        public event RoutedEventHandler DefaultButtonClick;
    }

    public class SpinEdit : TextEdit
    {
        public decimal Value { get { return Helpers.ObjectToDecimalConverter.TryConvertToDecimal(EditValue); } set { EditValue = value; } }
        public decimal MinValue { get; set; }
        public bool IsFloatValue { get; set; }
    }

    /// <summary>WPF's ComboBox: DisplayMember, ValueMember and IsTextEditable set its DisplayMemberPath, SelectedValuePath and IsEditable.</summary>
    public class ComboBoxEdit : ComboBox
    {
        object lastEditValue;
        public string DisplayMember { get { return DisplayMemberPath; } set { DisplayMemberPath = value; } }
        public string ValueMember { get { return SelectedValuePath; } set { SelectedValuePath = value; } }
        public bool IsTextEditable { get { return IsEditable; } set { IsEditable = value; } }
        public bool AutoComplete { get; set; }
        public bool IncrementalFiltering { get; set; }
        public bool ImmediatePopup { get; set; }
        public ObservableCollection<ButtonInfo> Buttons { get; } = new ObservableCollection<ButtonInfo>();
        /// <summary>The selected value when ValueMember is set, otherwise the selected item.</summary>
        public object EditValue
        {
            get { return string.IsNullOrEmpty(ValueMember) ? SelectedItem : SelectedValue; }
            set { if (string.IsNullOrEmpty(ValueMember)) SelectedItem = value; else SelectedValue = value; }
        }
        public object SelectedItemValue { get { return EditValue; } }
        /// <summary>A single-selection combo box: the selected item, if any.</summary>
        public IList SelectedItems { get { var l = new List<object>(); if (SelectedItem != null) l.Add(SelectedItem); return l; } }
        public event EditValueChangedEventHandler EditValueChanged;
        public event RoutedEventHandler SelectedIndexChanged;
        public event RoutedEventHandler PopupOpened;
        public void RefreshData() { Items.Refresh(); }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectedIndexChanged?.Invoke(this, new RoutedEventArgs());
            object old = lastEditValue; lastEditValue = EditValue;
            if (!Equals(old, lastEditValue)) EditValueChanged?.Invoke(this, new EditValueChangedEventArgs());
        }

        protected override void OnDropDownOpened(EventArgs e)
        {
            base.OnDropDownOpened(e);
            PopupOpened?.Invoke(this, new RoutedEventArgs());
        }
    }

    /// <summary>WPF's DatePicker; EditValue and DateTime are its SelectedDate.</summary>
    public class DateEdit : DatePicker
    {
        public object EditValue { get { return SelectedDate; } set { SelectedDate = value == null ? (DateTime?)null : Helpers.ObjectToDateTimeConverter.TryConvertToDateTime(value); } }
        public DateTime DateTime { get { return SelectedDate ?? DateTime.MinValue; } }
    }

    /// <summary>WPF's CheckBox; EditValueChanged follows IsChecked.</summary>
    public class CheckEdit : CheckBox
    {
        public event EditValueChangedEventHandler EditValueChanged;
        protected override void OnChecked(RoutedEventArgs e) { base.OnChecked(e); EditValueChanged?.Invoke(this, new EditValueChangedEventArgs()); }
        protected override void OnUnchecked(RoutedEventArgs e) { base.OnUnchecked(e); EditValueChanged?.Invoke(this, new EditValueChangedEventArgs()); }
        protected override void OnIndeterminate(RoutedEventArgs e) { base.OnIndeterminate(e); EditValueChanged?.Invoke(this, new EditValueChangedEventArgs()); }
    }

    /// <summary>Holds a WPF PasswordBox; Password and Text are its Password.</summary>
    public class PasswordBoxEdit : ContentControl
    {
        readonly PasswordBox box = new PasswordBox();
        public PasswordBoxEdit()
        {
            Content = box;
            Focusable = false;
            GotFocus += (s, e) => box.Focus();
        }
        public string Password { get { return box.Password; } }
        public string Text { get { return box.Password; } }
        public new bool Focus() { return box.Focus(); }
    }

    /// <summary>The stand-in draws no colour picker, so EditValue stays the empty colour and ColorChanged is never raised.</summary>
    public class ColorEdit : Control
    {
        public object EditValue { get; } = new Color();
        public event RoutedEventHandler ColorChanged;
    }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public abstract class BaseEditSettings : DependencyObject { }
    public class CheckEditSettings : BaseEditSettings { }
}

namespace DevExpress.Xpf.Editors.Helpers
{
    /// <summary>Conversions of an editor value; a value that does not convert gives the type's default.</summary>
    public static class ObjectToDecimalConverter
    {
        public static decimal TryConvertToDecimal(object value)
        {
            try { return value == null || value is DBNull || (value is string && ((string)value).Trim() == "") ? 0m : Convert.ToDecimal(value, CultureInfo.CurrentCulture); }
            catch (FormatException) { return 0m; }
            catch (InvalidCastException) { return 0m; }
            catch (OverflowException) { return 0m; }
        }
    }

    public static class ObjectToDoubleConverter
    {
        public static double TryConvertToDouble(object value) { return (double)ObjectToDecimalConverter.TryConvertToDecimal(value); }
    }

    public static class ObjectToDateTimeConverter
    {
        public static DateTime TryConvertToDateTime(this object value)
        {
            try { return value == null || value is DBNull ? DateTime.MinValue : Convert.ToDateTime(value, CultureInfo.CurrentCulture); }
            catch (FormatException) { return DateTime.MinValue; }
            catch (InvalidCastException) { return DateTime.MinValue; }
        }
    }
}

namespace DevExpress.Xpf.Editors.DataPager
{
    public class DataPagerPageIndexChangedEventArgs : RoutedEventArgs
    {
        public int OldValue { get; }
        public int NewValue { get; }
    }
    public delegate void DataPagerPageIndexChangedEventHandler(object sender, DataPagerPageIndexChangedEventArgs e);

    /// <summary>Holds the paging numbers; the stand-in draws no page buttons, so the page index stays 0.</summary>
    public class DataPager : Control
    {
        public int ActualPageIndex { get; }
        public int ItemCount { get; set; }
        public int PageSize { get; set; }
        public int NumericButtonCount { get; set; }
        public event DataPagerPageIndexChangedEventHandler PageIndexChanged;
    }
}
