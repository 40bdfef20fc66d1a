/*
 * Expression editor for the data source wizard whose list of available parameters mirrors those of
 * an attached parameter service. Assigning ParameterService rebuilds that list, and saving is
 * refused while the typed text is blank.
 */
using System.Linq;
using System.Windows;
using DevExpress.Xpf.DataAccess.Editors.Native;
using DevExpress.Mvvm.UI.Native;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Mvvm.Native;
using DevExpress.Data.ExpressionEditor;
using DevExpress.Data.Filtering;
using DevExpress.Data.Controls.ExpressionEditor;

namespace DevExpress.Xpf.DataAccess.Editors {
    public class DataSourceWizardExpressionEditorControl : ExpressionEditorControl {
        public static readonly DependencyProperty ParameterServiceProperty;

        static DataSourceWizardExpressionEditorControl() {
            DependencyPropertyRegistrator<DataSourceWizardExpressionEditorControl>.New()
                .Register(d => d.ParameterService, out ParameterServiceProperty, null, d => d.OnParameterServiceChanged());
        }

        public DataSourceWizardExpressionEditorControl() {
            // Context is created here so that a ParameterService assigned later has a parameter
            // list to fill.
            Context = ExpressionEditorContextHelper.GetContext(true, true, false);
        }

        public IParameterService ParameterService {
            get { return (IParameterService)GetValue(ParameterServiceProperty); }
            set { SetValue(ParameterServiceProperty, value); }
        }

        protected override bool CanSaveExpression() {
            // Adds a rule to the base checks: text that is empty or only whitespace cannot be
            // saved.
            return base.CanSaveExpression() && !string.IsNullOrWhiteSpace(AutoCompleteListViewModel.GetText());
        }

        void OnParameterServiceChanged() {
            if (Context == null)
                return;
            // Cleared first so parameters from a previously assigned service do not remain; when
            // the new service is null, nothing is added back.
            Context.Parameters.Clear();
            ParameterService.Do(x =>
                Context.Parameters.AddRange(x.Parameters.Select(p => new ParameterInfo(p))));
        }
    }
}
