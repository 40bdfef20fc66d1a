/*
 * A WPF expression editor that checks expressions against the columns and parameters in its
 * Presenter's context and writes an accepted expression back into ExpressionString. The static
 * constructor registers the dependency properties and a message box service template, which yields
 * an accessor for showing messages. SaveCommand runs Save, and Save asks the base editor logic
 * whether OK may close the editor before copying the expression out. The nested EditorLogic fills
 * the field and parameter lists from the presenter context. It validates text with an
 * ErrorsEvaluatorCriteriaValidator, publishes the result through IsValidExpression and reports
 * errors through the message box service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data;
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Editors.ExpressionEditor;

namespace DevExpress.Xpf.DataAccess.DataSourceWizard {
    public class QueryBuilderExpressionEditor : ExpressionEditorControl {
        public static readonly DependencyProperty PresenterProperty;
        public static readonly DependencyProperty IsValidExpressionProperty;
        public static readonly DependencyProperty ExpressionStringProperty;
        public static readonly DependencyProperty MessageBoxServiceTemplateProperty;

        static QueryBuilderExpressionEditor() {
            var dProperty = DependencyPropertyRegistrator<QueryBuilderExpressionEditor>.New()
                .Register(d => d.Presenter, out PresenterProperty, (IExpressionEditorPresenter)null)
                .Register(d => d.IsValidExpression, out IsValidExpressionProperty, false)
                .Register(d => d.ExpressionString, out ExpressionStringProperty, string.Empty);
            // The out parameter assigns the static accessor that DoWithMessageBoxService calls, so
            // this registration must run before any instance tries to show a message.
            dProperty.RegisterServiceTemplateProperty(d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor);
        }

        /// <summary>
        /// Called with an editor instance and a callback that receives the message box service
        /// built from that instance's MessageBoxServiceTemplate.
        /// </summary>
        static readonly Action<QueryBuilderExpressionEditor, Action<IMessageBoxService>> messageBoxServiceAccessor;

        readonly ICommand saveCommand;

        public QueryBuilderExpressionEditor() {
            saveCommand = DelegateCommandFactory.Create(Save);
        }

        public ICommand SaveCommand {
            get { return saveCommand; }
        }

        public IExpressionEditorPresenter Presenter {
            get { return (IExpressionEditorPresenter)GetValue(PresenterProperty); }
            set { SetValue(PresenterProperty, value); }
        }
        public bool IsValidExpression {
            get { return (bool)GetValue(IsValidExpressionProperty); }
            set { SetValue(IsValidExpressionProperty, value); }
        }
        public string ExpressionString {
            get { return (string)GetValue(ExpressionStringProperty); }
            set { SetValue(ExpressionStringProperty, value); }
        }

        protected void DoWithMessageBoxService(Action<IMessageBoxService> action) {
            messageBoxServiceAccessor(this, action);
        }
        public DataTemplate MessageBoxServiceTemplate {
            get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
            set { SetValue(MessageBoxServiceTemplateProperty, value); }
        }

        /// <summary>
        /// The logic reads Presenter when it is created, and EditorLogic's constructor dereferences
        /// presenter.Context. Presenter must therefore be set before the base class asks for the
        /// logic.
        /// </summary>
        protected override DevExpress.Data.ExpressionEditor.ExpressionEditorLogic GetExpressionEditorLogic() {
            return new EditorLogic(this, null, Presenter);
        }

        /// <summary>
        /// If the base logic rejects closing with OK, ExpressionString keeps its old value.
        /// SetCurrentValue changes the value without replacing any binding on the property, so a
        /// bound source still receives the new expression.
        /// </summary>
        void Save() {
            if(!fEditorLogic.CanCloseWithOKResult())
                return;
            SetCurrentValue(ExpressionStringProperty, fEditorLogic.GetExpression());
        }


        class EditorLogic : DevExpress.Data.ExpressionEditor.ExpressionEditorLogic {
            readonly IExpressionEditorPresenter presenter;
            /// <summary>
            /// Columns and parameters as bound properties, in that order. This is the only schema
            /// the validator checks names against.
            /// </summary>
            readonly List<IBoundProperty> properties;


            public EditorLogic(DevExpress.Data.ExpressionEditor.IExpressionEditor editor, object contextInstance, IExpressionEditorPresenter presenter)
                : base(editor, contextInstance) {
                this.presenter = presenter;
                var data = presenter.Context.Parameters.Select(x => new BoundPropertyData(x.Name, x.Type));
                // Union drops any parameter entry that compares equal to a column entry. ToList
                // makes the list once here, so later changes to the context do not reach the
                // validator.
                properties = presenter.Context.Columns.Select(c => new BoundPropertyData(c.Name, c.Type)).Union(data).ToList<IBoundProperty>();
            }

            QueryBuilderExpressionEditor Editor {
                get { return (QueryBuilderExpressionEditor)editor; }
            }

            protected override void FillParametersTable(Dictionary<string, string> itemsTable) {
                // Parameters are listed with a "?" prefix, so a parameter named Count appears as
                // "?Count". Columns appear under their bare names.
                FillItemsTableCore(itemsTable, presenter.Context.Parameters.Select(p => "?" + p.Name));
            }
            protected override void FillFieldsTable(Dictionary<string, string> itemsTable) {
                FillItemsTableCore(itemsTable, presenter.Context.Columns.Select(c => c.Name));
            }

            /// <summary>
            /// Each name becomes a dictionary key with an empty value. Dictionary.Add throws if two
            /// names in one call are equal, so names must be unique within each list.
            /// </summary>
            void FillItemsTableCore(Dictionary<string, string> itemsTable, IEnumerable<string> data) {
                if(data == null)
                    return;
                foreach(var item in data)
                    itemsTable.Add(item, string.Empty);
            }

            protected override object[] GetListOfInputTypesObjects() {
                // The five category captions come from the editor's resources in this fixed order.
                return new object[] { editor.GetResourceString("Functions.Text"), editor.GetResourceString("Operators.Text"), editor.GetResourceString("Fields.Text"), editor.GetResourceString("Constants.Text"), editor.GetResourceString("Parameters.Text") };
            }
            protected override string GetExpressionMemoEditText() {
                // The memo starts from the current ExpressionString rather than from any text kept
                // inside the logic.
                return Editor.ExpressionString;
            }

            protected override bool ValidateExpression() {
                // The result of the base validation is stored in IsValidExpression so bindings can
                // react. The value is then read back from the property and returned.
                Editor.SetCurrentValue(IsValidExpressionProperty, base.ValidateExpression());
                return Editor.IsValidExpression;
            }

            /// <summary>
            /// Empty or null text fails right away. Otherwise every validator error is collected,
            /// and all of them are joined one per line into a single ArgumentException. For
            /// example, errors "A" and "B" give the message "A" newline "B".
            /// </summary>
            protected override void ValidateExpressionEx(string expression) {
                if(string.IsNullOrEmpty(expression))
                    throw new ArgumentException("Expression text cannot be empty.");
                var validator = new ErrorsEvaluatorCriteriaValidator(properties);
                validator.Validate(expression);
                var errors = new List<CriteriaValidatorError>();
                for(var i = 0; i < validator.Count; i++) {
                    errors.Add(validator[i]);
                }
                if(errors.Count > 0)
                    throw new ArgumentException(string.Join(Environment.NewLine, errors.Select(x => x.Text)));
            }

            protected override void ShowError(Exception exception) {
                // Shows the exception message under an "Errors:" line in a warning box titled
                // "Validation", with only an OK button.
                Editor.DoWithMessageBoxService(d => d.ShowMessage("Errors:" + Environment.NewLine + exception.Message, "Validation", MessageButton.OK, MessageIcon.Warning));
            }
        }
    }
}
