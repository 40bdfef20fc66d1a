/*
 * Hosts an expression editor built from a rich-edit template part, an auto-complete list, an
 * optional documentation control and an errors grid, and hands editing logic to an
 * ExpressionEditorController. OnApplyTemplate fetches the parts, then Loaded calls
 * OnContextChanged to build the controller, focuses the editor and pushes EditValue into it.
 * Rich-edit events reach the controller through the exposed ICommand properties. Each validation
 * replaces the read-only Errors list, which gates SaveCommand. Saving copies the rich-edit text
 * back into EditValue, which binds two-way by default. The control stores itself in the inherited
 * attached Editor property so elements beneath it can find it through GetEditor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.DataAccess.Native.ExpressionEditor;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Services;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using Point = System.Windows.Point;
using ToolTip = System.Windows.Controls.ToolTip;
using Control = System.Windows.Controls.Control;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;

namespace DevExpress.Xpf.DataAccess.Editors.Native {
    [TemplatePart(Name = PART_IntelliSenseRichEdit, Type = typeof(IntelliSenseRichEdit))]
    public class ExpressionEditorControl : Control {
        const string PART_IntelliSenseRichEdit = "PART_IntelliSenseRichEdit";

        public static readonly DependencyProperty ErrorsProperty;
        /// <summary>
        /// The key stays private so only this control can change Errors; outside code sees the
        /// read-only ErrorsProperty.
        /// </summary>
        static readonly DependencyPropertyKey ErrorsPropertyKey;        
        public static readonly DependencyProperty ContextProperty;
        public static readonly DependencyProperty EditValueProperty;
        public static readonly DependencyProperty DocumentationControlTemplateProperty;
        public static readonly DependencyProperty EditorProperty;
        static readonly DependencyPropertyKey EditorPropertyKey;

        /// <summary>
        /// Created once and kept for the control's lifetime, it is handed to every controller that
        /// OnContextChanged builds.
        /// </summary>
        readonly AutoCompleteListViewModel autoCompleteListViewModel;
        readonly ICommand saveCommand;
        readonly ICommand onContentChangedCommand;
        readonly ICommand onPreviewKeyDownCommand;
        readonly ICommand onPreviewTextInputCommand;
        readonly ICommand onMouseDownCommand;
        readonly ICommand onLostFocusCommand;
        readonly ICommand onSelectionChangedCommand;
        readonly ICommand onPopupMenuShowingCommand;
        readonly ICommand onBeforePagePaintCommand;
        readonly ICommand onMouseMoveCommand;
        readonly ICommand onErrorGridMouseDoubleClickCommand;

        /// <summary>
        /// Passed to the controller when it is constructed, so a documentation control attached
        /// after OnContextChanged has run is not seen by the current controller.
        /// </summary>
        protected DocumentationControl documentationControl;

        /// <summary>
        /// Stays null until OnContextChanged finds the rich-edit part. Most commands call it
        /// directly, so they rely on the template being applied and the control loaded.
        /// </summary>
        ExpressionEditorController controller;
        IntelliSenseRichEdit richEdit;
        GridControl errorsGrid;

        static ExpressionEditorControl() {
            var dependencyPropertyRegistrator = DependencyPropertyRegistrator<ExpressionEditorControl>.New();
            dependencyPropertyRegistrator
                .Register(d => d.EditValue, out EditValueProperty, null, d => d.OnEditValueChanged(), FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
                .Register(d => d.Context, out ContextProperty, null, d => d.OnContextChanged())
                .Register(d => d.DocumentationControlTemplate, out DocumentationControlTemplateProperty, null)
                .RegisterAttachedReadOnly<DependencyObject, ExpressionEditorControl>(d => GetEditor(d), out EditorPropertyKey, out EditorProperty, null, FrameworkPropertyMetadataOptions.Inherits)
                .RegisterReadOnly(d => d.Errors, out ErrorsPropertyKey, out ErrorsProperty, null)
                .OverrideDefaultStyleKey();
        }

        public ExpressionEditorControl() {
            SetEditor(this, this);
            // Errors starts as an empty list rather than null, so saving is allowed before the
            // first validation.
            SetValue(ErrorsPropertyKey, new List<ExpressionEditorController.ErrorInfo>());
            autoCompleteListViewModel = AutoCompleteListViewModel.Create();
            ((IAutoCompleteWindow)autoCompleteListViewModel).GotFocus += (s, ea) => ((IIntelliSenseRichEdit)richEdit).Focus();
            Loaded += OnExpressionEditorControlLoaded;
            // SetCurrentValue changes EditValue without replacing a binding set on it, so the
            // saved text still flows out to the bound source.
            saveCommand = DelegateCommandFactory.Create(() => SetCurrentValue(EditValueProperty, richEdit.Text), CanSaveExpression, true);
            // Do skips ApplySearch while no controller exists yet.
            onContentChangedCommand = DelegateCommandFactory.Create(() => { controller.Do(x => x.ApplySearch()); });
            onPreviewKeyDownCommand = DelegateCommandFactory.Create<KeyEventArgs>(OnPreviewRichEditKeyDown);
            onPreviewTextInputCommand = DelegateCommandFactory.Create<TextCompositionEventArgs>(OnPreviewRichEditTextInput);
            onMouseDownCommand = DelegateCommandFactory.Create(() => controller.OnMouseDown());
            onLostFocusCommand = DelegateCommandFactory.Create(() => controller.OnLostFocus());
            onSelectionChangedCommand = DelegateCommandFactory.Create(() => {
                controller.OnSelectionChanged();
                // The rich edit is redrawn after the controller handles the selection change.
                richEdit.Refresh();
            });
            // Clearing the items removes the rich edit's default context-menu entries.
            onPopupMenuShowingCommand = DelegateCommandFactory.Create<DevExpress.Xpf.RichEdit.PopupMenuShowingEventArgs>(x => x.Menu.Items.Clear());
            // The page canvas is handed to the controller so it can draw on the page; the call is
            // skipped while no controller exists.
            onBeforePagePaintCommand = DelegateCommandFactory.Create<DevExpress.XtraRichEdit.BeforePagePaintEventArgs>(x => controller.Do(y => y.BeforePagePaint(x.Canvas)));
            onMouseMoveCommand = DelegateCommandFactory.Create<MouseEventArgs>(OnRichEditMouseMove);
            onErrorGridMouseDoubleClickCommand = DelegateCommandFactory.Create(OnErrorGridMouseDoubleClick);
        }
        public ICommand SaveCommand { get { return saveCommand; } }
        public ICommand OnContentChangedCommand { get { return onContentChangedCommand; } }
        public ICommand OnPreviewKeyDownCommand { get { return onPreviewKeyDownCommand; } }
        public ICommand OnPreviewTextInputCommand { get { return onPreviewTextInputCommand; } }
        public ICommand OnMouseDownCommand { get { return onMouseDownCommand; } }
        public ICommand OnLostFocusCommand { get { return onLostFocusCommand; } }
        public ICommand OnSelectionChangedCommand { get { return onSelectionChangedCommand; } }
        public ICommand OnPopupMenuShowingCommand { get { return onPopupMenuShowingCommand; } }
        public ICommand OnBeforePagePaintCommand { get { return onBeforePagePaintCommand; } }
        public ICommand OnMouseMoveCommand { get { return onMouseMoveCommand; } }
        public ICommand OnErrorGridMouseDoubleClickCommand { get { return onErrorGridMouseDoubleClickCommand; } }

        public static ExpressionEditorControl GetEditor(DependencyObject d) {
            return (ExpressionEditorControl)d.GetValue(EditorProperty);
        }
        static void SetEditor(DependencyObject d, ExpressionEditorControl value) {
            d.SetValue(EditorPropertyKey, value);
        }

        public AutoCompleteListViewModel AutoCompleteListViewModel {
            get { return autoCompleteListViewModel; }
        }
        public IEnumerable<ExpressionEditorController.ErrorInfo> Errors {
            get { return (IEnumerable<ExpressionEditorController.ErrorInfo>)GetValue(ErrorsProperty); }
            private set { SetValue(ErrorsPropertyKey, value); }
        }
        public string EditValue {
            get { return (string)GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
        public ExpressionEditorContext Context {
            get { return (ExpressionEditorContext)GetValue(ContextProperty); }
            set { SetValue(ContextProperty, value); }
        }
        public DataTemplate DocumentationControlTemplate {
            get { return (DataTemplate)GetValue(DocumentationControlTemplateProperty); }
            set { SetValue(DocumentationControlTemplateProperty, value); }
        }

        public void AttachDocumentationControl(DocumentationControl documentationControl) {
            this.documentationControl = documentationControl;
            ((IExpressionDocumentationControl)documentationControl).Do(x => x.ElementSelected += OnDocumentationControlElementSelected);
        }
        /// <summary>
        /// Saving is allowed when Errors is null or empty; derived editors can override this rule.
        /// </summary>
        protected virtual bool CanSaveExpression() {
            return Errors == null || !Errors.Any();
        }

        void OnEditValueChanged() {
            // A null EditValue leaves the controller's expression unchanged. A value set before
            // the controller exists is applied later by the Loaded handler.
            if(EditValue != null && controller != null)
                controller.Expression = EditValue;
        }
        void OnPreviewRichEditKeyDown(KeyEventArgs e) {
            // Escape only closes the auto-complete list and is marked handled, so the rich edit
            // never receives it.
            if(e.Key == Key.Escape) {
                ((IAutoCompleteWindow)autoCompleteListViewModel).Hide();
                e.Handled = true;
                return;
            }
            // The controller takes WinForms key arguments, so the WPF key becomes a virtual-key
            // code. For Ctrl+Space the result is Keys.Space combined with Keys.Control. Only the
            // Control modifier is folded in; Shift and Alt are not passed on.
            var keyCode = (System.Windows.Forms.Keys)KeyInterop.VirtualKeyFromKey(e.Key);
            var ctrlPressed = (ModifierKeysHelper.GetKeyboardModifiers() & ModifierKeys.Control) != 0;
            if(ctrlPressed)
                keyCode = keyCode | System.Windows.Forms.Keys.Control;

            var args = new System.Windows.Forms.KeyEventArgs(keyCode);
            controller.OnKeyDown(args);
            // Copying Handled back stops keys the controller consumed from reaching the rich edit.
            e.Handled = args.Handled;
        }
        void OnRichEditMouseWheel(MouseWheelEventArgs e) {
        }
        /// <summary>
        /// Input that is not exactly one character is skipped, so only one-character input
        /// reaches the controller.
        /// </summary>
        void OnPreviewRichEditTextInput(TextCompositionEventArgs e) {
            if(string.IsNullOrEmpty(e.Text) || e.Text.Length != 1)
                return;
            // The single character is wrapped as a WinForms key press for the controller, and
            // Handled is copied back as in key down.
            var keyArgs = new System.Windows.Forms.KeyPressEventArgs(e.Text.ToCharArray().Single());
            controller.OnKeyPress(keyArgs);
            e.Handled = keyArgs.Handled;
        }
        protected void OnDocumentationControlElementSelected(object sender, IntelliElementSelectedEventArgs e) {
            // The focus change and the text replacement run later on the dispatcher, after the
            // documentation control's selection event has returned.
            Dispatcher.BeginInvoke(new Action(() => {
                ((IIntelliSenseRichEdit)richEdit).Focus();
                controller.ReplaceTextUnderCaret(e.Element, true);
            }));
        }
        void OnContextChanged() {
            // Nothing happens before the template supplies the rich edit; the Loaded handler calls
            // this method again once it exists.
            if(richEdit == null || autoCompleteListViewModel == null)
                return;
            // Each call builds a new controller from the current Context and whatever
            // documentation control is attached at that moment.
            controller = new ExpressionEditorController(richEdit, autoCompleteListViewModel,
                documentationControl,
                new ExpressionEditorToolTipProvider(richEdit), Context);
            // A fresh list is assigned on every validation, so the property value changes each
            // time and bindings on Errors are notified.
            controller.ExpressionValidated += (s, e) => SetValue(ErrorsPropertyKey, controller.Errors.ToList());
            ((IAutoCompleteWindow)autoCompleteListViewModel).IntelliSenseListClick -= OnIntelliSenseListClick;
            ((IAutoCompleteWindow)autoCompleteListViewModel).IntelliSenseListClick += OnIntelliSenseListClick;

            // Any existing highlight service, such as one from a previous controller, is removed
            // so the new controller takes its place.
            if(richEdit.GetService<ISyntaxHighlightService>() != null)
                richEdit.RemoveService(typeof(ISyntaxHighlightService));
            richEdit.AddService(typeof(ISyntaxHighlightService), controller);
        }
        void OnIntelliSenseListClick(object sender, EventArgs e) {
            controller.OnIntelliSenseListDoubleClick();
        }
        void OnExpressionEditorControlLoaded(object sender, RoutedEventArgs e) {
            // By now the template is applied, so the controller can be built. EditValue is pushed
            // last because it may have been set while no controller existed.
            OnContextChanged();
            richEdit.FocusKeyCodeTextBox();
            OnEditValueChanged();
        }
        void OnRichEditMouseMove(MouseEventArgs e) {
            // Nothing is shown unless a ToolTip has been assigned to the rich edit through
            // ToolTipService.
            var tooltip = ToolTipService.GetToolTip(richEdit) as ToolTip;
            if(tooltip == null)
                return;
            object activeObj;
            string info;
            var cursorPosition = e.GetPosition(richEdit);
            // The WPF position is truncated to whole numbers for the controller's
            // System.Drawing.Point. For example, 12.7, 30.2 becomes 12, 30.
            if(controller.OnGetActiveObjectInfo(new System.Drawing.Point((int)cursorPosition.X, (int)cursorPosition.Y), out activeObj, out info)) {
                tooltip.Content = info;
                tooltip.Visibility = Visibility.Visible;
                tooltip.IsOpen = true;
            } else {
                tooltip.Visibility = Visibility.Collapsed;
                tooltip.IsOpen = false;
            }
        }
        void OnErrorGridMouseDoubleClick() {
            // With yields null when the grid part is absent. A current row that is not an
            // ErrorInfo also leaves the caret where it is.
            var error = errorsGrid.With(x => x.CurrentItem) as ExpressionEditorController.ErrorInfo;
            if(error != null)
                controller.SetPosition(error.Line, error.Position);
        }
        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // A missing part leaves the field null, while a part of the wrong type makes the cast
            // throw.
            richEdit = (IntelliSenseRichEdit)GetTemplateChild(PART_IntelliSenseRichEdit);
            errorsGrid = (GridControl)GetTemplateChild("PART_ErrorsGrid");
        }

        /// <summary>
        /// Supplies the controller with one ToolTip placed above the rich edit, and moves it to
        /// each position requested.
        /// </summary>
        class ExpressionEditorToolTipProvider : IToolTipProvider {
            readonly ToolTip toolTip;
            readonly IntelliSenseRichEdit richEdit;

            public ExpressionEditorToolTipProvider(IntelliSenseRichEdit richEdit) {
                toolTip = new ToolTip {
                    PlacementTarget = richEdit,
                    Placement = System.Windows.Controls.Primitives.PlacementMode.Top, StaysOpen = false
                };
                this.richEdit = richEdit;
            }
            void IToolTipProvider.HideTooltip() {
                toolTip.IsOpen = false;
            }
            void IToolTipProvider.ShowTooltip(string text, System.Drawing.Point position) {
                // The tooltip is closed before new content and offsets are applied, then reopened,
                // so it is shown again at the new spot.
                if(toolTip.IsOpen)
                    toolTip.IsOpen = false;
                toolTip.Content = text;
                // The controller gives positions in the rich edit's drawing-surface coordinates.
                // They are translated into the rich edit's own coordinates because the tooltip
                // offsets are applied relative to its placement target.
                var ttPosition = richEdit.Surface.TranslatePoint(new Point(position.X, position.Y), richEdit);
                toolTip.HorizontalOffset = ttPosition.X;
                toolTip.VerticalOffset = ttPosition.Y;
                toolTip.IsOpen = true;
            }
        }
    }
}
