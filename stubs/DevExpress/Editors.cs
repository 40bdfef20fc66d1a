// Stand-in for DevExpress WPF Editors (DevExpress.Xpf.Editors, .Settings, .Helpers, .DataPager): each editor is the
// WPF control that does the work (TextBox, ComboBox, DatePicker, CheckBox, PasswordBox) with EditValue and the
// members the VelteRel program uses. ButtonEdit and ComboBoxEdit draw their buttons at their right end and raise
// the buttons' clicks; DataPager pages with previous and next buttons; ColorEdit takes a colour as text. Masks are
// not applied.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Xpf.Editors.Internal;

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
        internal Button Make() { return EditorButtons.Make(() => GlyphKind, () => Click?.Invoke(this, new RoutedEventArgs())); }
    }

    /// <summary>A TextEdit with its default button (when AllowDefaultButton) and one button per ButtonInfo at its right end.</summary>
    public class ButtonEdit : TextEdit
    {
        readonly StackPanel strip = new StackPanel { Orientation = Orientation.Horizontal };
        bool allowDefaultButton = true;
        public ButtonEdit() { AddVisualChild(strip); Buttons.CollectionChanged += (s, e) => ShowButtons(); ShowButtons(); }
        public bool AllowDefaultButton { get { return allowDefaultButton; } set { allowDefaultButton = value; ShowButtons(); } }
        public ObservableCollection<ButtonInfo> Buttons { get; } = new ObservableCollection<ButtonInfo>();
        /// <summary>
        /// This is kept but not drawn: the stub shows no null-value button, while DevExpress's
        /// EditBox placement puts one in the editor that clears its value.
        /// </summary>
        public EditorPlacement NullValueButtonPlacement { get; set; }
        public event RoutedEventHandler DefaultButtonClick;

        void ShowButtons()
        {
            strip.Children.Clear();
            if (AllowDefaultButton) strip.Children.Add(EditorButtons.Make(() => GlyphKind.None, () => DefaultButtonClick?.Invoke(this, new RoutedEventArgs())));
            foreach (var button in Buttons) strip.Children.Add(button.Make());
            InvalidateMeasure();
        }

        protected override int VisualChildrenCount { get { return base.VisualChildrenCount + 1; } }
        protected override Visual GetVisualChild(int index) { return index < base.VisualChildrenCount ? base.GetVisualChild(index) : strip; }
        protected override Size MeasureOverride(Size constraint) { return EditorButtons.Measure(strip, constraint, base.MeasureOverride); }
        protected override Size ArrangeOverride(Size arrangeBounds) { return EditorButtons.Arrange(strip, arrangeBounds, base.ArrangeOverride); }
    }

    public class SpinEdit : TextEdit
    {
        public decimal Value { get { return Helpers.ObjectToDecimalConverter.TryConvertToDecimal(EditValue); } set { EditValue = value; } }
        /// <summary>
        /// MinValue is only stored in this stub: values below it are not stopped, as they are in
        /// DevExpress's SpinEdit, and no spin buttons are drawn.
        /// </summary>
        public decimal MinValue { get; set; }
        public bool IsFloatValue { get; set; }
    }

    /// <summary>WPF's ComboBox: DisplayMember, ValueMember and IsTextEditable set its DisplayMemberPath, SelectedValuePath and IsEditable;
    /// one button per ButtonInfo at its right end.</summary>
    public class ComboBoxEdit : ComboBox
    {
        readonly StackPanel strip = new StackPanel { Orientation = Orientation.Horizontal };
        object lastEditValue;
        public ComboBoxEdit()
        {
            AddVisualChild(strip);
            Buttons.CollectionChanged += (s, e) => { strip.Children.Clear(); foreach (var button in Buttons) strip.Children.Add(button.Make()); InvalidateMeasure(); };
        }
        public string DisplayMember { get { return DisplayMemberPath; } set { DisplayMemberPath = value; } }
        public string ValueMember { get { return SelectedValuePath; } set { SelectedValuePath = value; } }
        public bool IsTextEditable { get { return IsEditable; } set { IsEditable = value; } }
        /// <summary>
        /// These three are stored but change nothing in this stub, while in DevExpress they
        /// complete typed text, filter the list while typing and open the popup at once.
        /// </summary>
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

        protected override int VisualChildrenCount { get { return base.VisualChildrenCount + 1; } }
        protected override Visual GetVisualChild(int index) { return index < base.VisualChildrenCount ? base.GetVisualChild(index) : strip; }
        protected override Size MeasureOverride(Size constraint) { return EditorButtons.Measure(strip, constraint, base.MeasureOverride); }
        protected override Size ArrangeOverride(Size arrangeBounds) { return EditorButtons.Arrange(strip, arrangeBounds, base.ArrangeOverride); }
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

    /// <summary>WPF's TextBox taking a colour as #RRGGBB, #AARRGGBB or a colour name; a valid one becomes EditValue and raises ColorChanged.</summary>
    public class ColorEdit : TextBox
    {
        public object EditValue { get; private set; } = new Color();
        public event RoutedEventHandler ColorChanged;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            Color color;
            try { color = (Color)ColorConverter.ConvertFromString(Text); }
            catch (FormatException) { return; }
            EditValue = color;
            ColorChanged?.Invoke(this, new RoutedEventArgs());
        }
    }
}

namespace DevExpress.Xpf.Editors.Internal
{
    /// <summary>Editor buttons: a strip of WPF buttons that an editor draws, as an extra visual child, at the right of its own template.</summary>
    static class EditorButtons
    {
        /// <summary>A button showing the glyph (read when it loads, after the XAML has set it) that calls click.</summary>
        internal static Button Make(Func<GlyphKind> glyph, Action click)
        {
            var button = new Button { Focusable = false, MinWidth = 22 };
            button.Loaded += (s, e) => button.Content = new[] { "…", "+", "↻", "⌕" }[(int)glyph()];
            button.Click += (s, e) => click();
            return button;
        }

        internal static Size Measure(StackPanel strip, Size constraint, Func<Size, Size> measureEditor)
        {
            strip.Measure(constraint);
            Size editor = measureEditor(new Size(Math.Max(0, constraint.Width - strip.DesiredSize.Width), constraint.Height));
            return new Size(editor.Width + strip.DesiredSize.Width, Math.Max(editor.Height, strip.DesiredSize.Height));
        }

        internal static Size Arrange(StackPanel strip, Size size, Func<Size, Size> arrangeEditor)
        {
            double width = Math.Min(strip.DesiredSize.Width, size.Width);
            arrangeEditor(new Size(size.Width - width, size.Height));
            strip.Arrange(new Rect(size.Width - width, 0, width, size.Height));
            return size;
        }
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
        internal DataPagerPageIndexChangedEventArgs(int oldValue, int newValue) { OldValue = oldValue; NewValue = newValue; }
        public int OldValue { get; }
        public int NewValue { get; }
    }
    public delegate void DataPagerPageIndexChangedEventHandler(object sender, DataPagerPageIndexChangedEventArgs e);

    /// <summary>
    /// Previous and next buttons around "page / pages", with ItemCount / PageSize pages. ActualPageIndex is -1 while there
    /// is no page and stays within the pages when ItemCount or PageSize change; each change raises PageIndexChanged.
    /// </summary>
    public class DataPager : ContentControl
    {
        readonly TextBlock page = new TextBlock { Margin = new Thickness(6, 0, 6, 0), VerticalAlignment = VerticalAlignment.Center };
        int itemCount, pageSize;

        public DataPager()
        {
            var previous = new Button { Content = "<" };
            var next = new Button { Content = ">" };
            previous.Click += (s, e) => { if (ActualPageIndex > 0) MoveTo(ActualPageIndex - 1); };
            next.Click += (s, e) => { if (ActualPageIndex < PageCount - 1) MoveTo(ActualPageIndex + 1); };
            Content = new StackPanel { Orientation = Orientation.Horizontal, Children = { previous, page, next } };
            ShowPage();
        }

        public int ActualPageIndex { get; private set; } = -1;
        public int ItemCount { get { return itemCount; } set { itemCount = value; KeepWithinPages(); } }
        public int PageSize { get { return pageSize; } set { pageSize = value; KeepWithinPages(); } }
        /// <summary>
        /// This is kept but unused: the stub draws no numbered page buttons, while DevExpress's
        /// DataPager shows up to this many.
        /// </summary>
        public int NumericButtonCount { get; set; }
        public event DataPagerPageIndexChangedEventHandler PageIndexChanged;

        int PageCount { get { return pageSize > 0 ? (itemCount + pageSize - 1) / pageSize : 0; } }

        void KeepWithinPages() { if (PageCount == 0) MoveTo(-1); else MoveTo(Math.Min(Math.Max(ActualPageIndex, 0), PageCount - 1)); }

        void MoveTo(int index)
        {
            int old = ActualPageIndex;
            ActualPageIndex = index;
            ShowPage();
            if (old != index) PageIndexChanged?.Invoke(this, new DataPagerPageIndexChangedEventArgs(old, index));
        }

        void ShowPage() { page.Text = (ActualPageIndex + 1) + " / " + PageCount; }
    }
}
