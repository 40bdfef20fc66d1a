/*
 * Shows the query builder as a modal dialog through a dialog service callback, with OK and Cancel
 * commands built by an IOkCancelCommandManager. When OK is pressed, the Ok event handlers run
 * first. If any of them calls ShowError, the hasError flag cancels closing, so the dialog stays
 * open after the warning. The flag is then cleared for the next attempt. Stop and Dispose do
 * nothing.
 */
using DevExpress.DataAccess.UI.Localization;
using DevExpress.DataAccess.Native.Sql.QueryBuilder;
using DevExpress.DataAccess.Wizard.Services;

using DevExpress.Mvvm;
using System;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Mvvm.Native;

namespace DevExpress.Xpf.DataAccess.DataSourceWizard {
    public class QueryBuilderView : IQueryBuilderView {
        readonly Action<Action<IDialogService>> queryBuilderDialogService;
        readonly Action<Action<IMessageBoxService>> messageBoxService;
        readonly QueryBuilderDialogServiceViewModel queryBuilderDialogServiceViewModel;
        readonly IOkCancelCommandManager okCancelCommandManager;
        /// <summary>
        /// Set by ShowError, and read then cleared inside the OK command handler.
        /// </summary>
        bool hasError;

        /// <summary>
        /// Supplies a new OkCancelCommandManager when the caller does not provide one.
        /// </summary>
        public QueryBuilderView(Action<Action<IDialogService>> queryBuilderDialogService, Action<Action<IMessageBoxService>> messageBoxService, IQueryBuilderViewModel vm, bool enableCustomSql, IParameterService parameterService, bool useLegacyExpressionEditor = false)
            : this(queryBuilderDialogService, messageBoxService, vm, enableCustomSql, parameterService, new OkCancelCommandManager(), useLegacyExpressionEditor) {
        }

        public QueryBuilderView(Action<Action<IDialogService>> queryBuilderDialogService, Action<Action<IMessageBoxService>> messageBoxService, IQueryBuilderViewModel vm, bool enableCustomSql, IParameterService parameterService, IOkCancelCommandManager okCancelCommandManager, bool useLegacyExpressionEditor = false) {
            this.queryBuilderDialogService = queryBuilderDialogService;
            this.messageBoxService = messageBoxService;
            this.okCancelCommandManager = okCancelCommandManager;
            queryBuilderDialogServiceViewModel = new QueryBuilderDialogServiceViewModel(vm, enableCustomSql, parameterService, useLegacyExpressionEditor);
        }

        event EventHandler IQueryBuilderView.Ok {
            add { ok += value; }
            remove { ok -= value; }
        }
        /// <summary>
        /// Backing delegate for the explicitly implemented Ok event.
        /// </summary>
        EventHandler ok;

        /// <summary>
        /// Records the error before showing it, so an OK handler that reports a problem also stops
        /// the dialog from closing.
        /// </summary>
        void IQueryBuilderView.ShowError(string message) {
            hasError = true;
            messageBoxService(d => d.ShowMessage(message, DataAccessUILocalizer.GetString(DataAccessUIStringId.MessageBoxWarningTitle), MessageButton.OK, MessageIcon.Warning));
        }

        void IQueryBuilderView.Start() {
            queryBuilderDialogService(d =>
                                      d.ShowDialog(okCancelCommandManager.GenerateCommands(e => {
                                          // The handlers must run before hasError is read, because
                                          // ShowError calls made inside them are what set the
                                          // flag.
                                          ok.Do(x => x(this, EventArgs.Empty));
                                          // For example, an Ok handler that calls ShowError sets
                                          // hasError to true, so Cancel becomes true and the
                                          // dialog stays open. With no error, Cancel is false and
                                          // the dialog closes.
                                          e.Cancel = hasError;
                                          // Clears the flag so an error from one OK press does not
                                          // cancel the next one.
                                          hasError = false;
                                      }), DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryBuilder), queryBuilderDialogServiceViewModel)
                );
        }

        void IQueryBuilderView.Stop()
        {
            
        }

        void IDisposable.Dispose() { }
    }
}
