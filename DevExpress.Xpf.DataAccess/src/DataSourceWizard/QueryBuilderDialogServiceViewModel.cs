/*
 * Bundles the query builder view model, the parameter service and two flags into one read-only
 * object. QueryBuilderView builds it once and passes it to the dialog service as the dialog's view
 * model. The dialog content reads these values through the getters.
 */
using DevExpress.DataAccess.Native.Sql.QueryBuilder;
using DevExpress.DataAccess.Wizard.Services;

namespace DevExpress.Xpf.DataAccess.DataSourceWizard {
    public class QueryBuilderDialogServiceViewModel {
        readonly IParameterService parameterService;
        readonly IQueryBuilderViewModel viewModel;
        readonly bool enableCustomSql;
        readonly bool useLegacyExpressionEditor;

        public QueryBuilderDialogServiceViewModel(IQueryBuilderViewModel viewModel, bool enableCustomSql, IParameterService parameterService) {
            this.parameterService = parameterService;
            this.viewModel = viewModel;
            this.enableCustomSql = enableCustomSql;
        }

        /// <summary>
        /// Chains to the three-argument constructor and then sets the legacy editor flag. When the
        /// shorter constructor is used alone, the flag keeps its default of false.
        /// </summary>
        public QueryBuilderDialogServiceViewModel(IQueryBuilderViewModel viewModel, bool enableCustomSql, IParameterService parameterService, bool useLegacyExpressionEditor) : this(viewModel, enableCustomSql, parameterService) {
            this.useLegacyExpressionEditor = useLegacyExpressionEditor;
        }
        
        public IParameterService ParameterService {
            get { return parameterService; }
        }

        public IQueryBuilderViewModel ViewModel {
            get { return viewModel; }
        }

        public bool EnableCustomSql {
            get { return enableCustomSql; }
        }

        public bool UseLegacyExpressionEditor {
            get { return useLegacyExpressionEditor; }
        }
    }
}
