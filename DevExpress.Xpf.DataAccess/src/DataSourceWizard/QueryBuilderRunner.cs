/*
 * Runs the query builder in WPF by supplying the view that the base runner shows for its view
 * model. The base class receives the schema provider, schema, connection, parameter service,
 * custom query validator and an expression editor context built by ExpressionEditorContextHelper.
 * This class keeps the dialog and message box callbacks and the two flags. CreateView hands all of
 * these to a new QueryBuilderView.
 */
using DevExpress.Mvvm;
using DevExpress.DataAccess.Sql;
using System;
using DevExpress.DataAccess.Native.Sql.QueryBuilder;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.DataAccess.UI.Wizard;
using DevExpress.Xpf.DataAccess.Editors.Native;

namespace DevExpress.Xpf.DataAccess.DataSourceWizard {
    public class QueryBuilderRunner : QueryBuilderRunnerBase {
        /// <summary>
        /// The runner never holds a dialog service itself. It calls this delegate with a callback,
        /// and the delegate passes that callback a service to use.
        /// </summary>
        private readonly Action<Action<IDialogService>> queryBuilderDialogService;
        private readonly Action<Action<IMessageBoxService>> messageBoxService;
        private readonly bool enableCustomSql;
        private readonly bool useLegacyExpressionEditor;

        public QueryBuilderRunner(Action<Action<IDialogService>> queryBuilderDialogService, Action<Action<IMessageBoxService>> messageBoxService, IDBSchemaProviderEx schemaProvider,
            DBSchema dbSchema, SqlDataConnection connection, IParameterService parameterService, ICustomQueryValidator customQueryValidator, bool enableCustomSql) 
            : base(schemaProvider, dbSchema, connection, parameterService, customQueryValidator, ExpressionEditorContextHelper.GetContext(true, true, false)) {
            this.queryBuilderDialogService = queryBuilderDialogService;
            this.messageBoxService = messageBoxService;
            this.enableCustomSql = enableCustomSql;
        }
        /// <summary>
        /// Runs the eight-argument constructor first and then sets the legacy editor flag. The
        /// shorter constructor leaves the flag false.
        /// </summary>
        public QueryBuilderRunner(Action<Action<IDialogService>> queryBuilderDialogService, Action<Action<IMessageBoxService>> messageBoxService, IDBSchemaProviderEx schemaProvider,
            DBSchema dbSchema, SqlDataConnection connection, IParameterService parameterService, ICustomQueryValidator customQueryValidator, bool enableCustomSql,
            bool useLegacyExpressionEditor) : this(queryBuilderDialogService, messageBoxService, schemaProvider, dbSchema, connection, parameterService, customQueryValidator, enableCustomSql) {
            this.useLegacyExpressionEditor = useLegacyExpressionEditor;
        }

        /// <summary>
        /// Called by the base runner with the view model it built. ParameterService comes from the
        /// base class, so the view uses the same parameter service the runner was given.
        /// </summary>
        protected override IQueryBuilderView CreateView(QueryBuilderViewModel vm) {
            return new QueryBuilderView(queryBuilderDialogService, messageBoxService, vm, enableCustomSql, ParameterService, useLegacyExpressionEditor);
        }
    }
}
