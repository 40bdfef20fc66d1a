/*
 * An ExpressionEditorControl that carries an expression editor Presenter as a dependency property
 * and blocks saving when the autocomplete text is blank.
 */
using System.Windows;
using DevExpress.Data.Controls.ExpressionEditor;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.DataAccess.Editors.Native;

namespace DevExpress.Xpf.DataAccess.DataSourceWizard {
    public class QueryBuilderExpressionEditorControl : ExpressionEditorControl {
        public static readonly DependencyProperty PresenterProperty;
        static QueryBuilderExpressionEditorControl() {
            DependencyPropertyRegistrator<QueryBuilderExpressionEditorControl>.New()
                .Register(d => d.Presenter, out PresenterProperty, (IExpressionEditorPresenter)null);
        }

        public IExpressionEditorPresenter Presenter {
            get { return (IExpressionEditorPresenter)GetValue(PresenterProperty); }
            set { SetValue(PresenterProperty, value); }
        }

        protected override bool CanSaveExpression() {
            // Both checks must pass, so text such as "   " blocks saving even when the base check
            // allows it.
            return base.CanSaveExpression() && !string.IsNullOrWhiteSpace(AutoCompleteListViewModel.GetText());
        }
    }
}
