/*
 * Shows a filter string editor for a report's SQL select query inside a dialog window and writes
 * the result back into the report diagram as one transaction. After Loaded, it checks and opens
 * the data source connection, loads the schema for the query's tables and builds a filters view
 * that feeds the base editor's properties. Closing the window commits the transaction if
 * DialogResult is true and rolls it back otherwise.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using DevExpress.Data;
using DevExpress.Data.Utils;
using DevExpress.DataAccess;
using DevExpress.DataAccess.Native.Sql;
using DevExpress.DataAccess.Native.Sql.QueryBuilder;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.ConnectionParameters;
using DevExpress.DataAccess.Wizard;
using DevExpress.DataAccess.Wizard.Native;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.DataAccess.Native;
using DevExpress.Xpf.DataAccess.WaitForm;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
    public class SelectQueryFilterStringEditor : QueryBuilderFilterStringEditor {
		public static readonly DependencyProperty ReportModelProperty;
		public static readonly DependencyProperty SelectQueryProperty;
		public static readonly DependencyProperty MessageBoxServiceTemplateProperty;
		/// <summary>
		/// Produced by RegisterServiceTemplateProperty; the DoWith methods below pass their actions
		/// through these to the services built from the matching template properties.
		/// </summary>
		static readonly Action<SelectQueryFilterStringEditor, Action<IMessageBoxService>> messageBoxServiceAccessor;
		public static readonly DependencyProperty SplashScreenServiceTemplateProperty;
		static readonly Action<SelectQueryFilterStringEditor, Action<ISplashScreenService>> splashScreenServiceAccessor;

		/// <summary>
		/// Setting ReportModel runs OnReportModelChanged, which creates the transaction helper that
		/// every later edit uses.
		/// </summary>
		static SelectQueryFilterStringEditor() {
			DependencyPropertyRegistrator<SelectQueryFilterStringEditor>.New()
				.Register(d => d.ReportModel, out ReportModelProperty, default(XtraReportDiagramItem),
					d => d.OnReportModelChanged())
				.Register(d => d.SelectQuery, out SelectQueryProperty, default(SelectQuery))
				.RegisterServiceTemplateProperty(d => d.MessageBoxServiceTemplate, out MessageBoxServiceTemplateProperty, out messageBoxServiceAccessor)
				.RegisterServiceTemplateProperty(d => d.SplashScreenServiceTemplate, out SplashScreenServiceTemplateProperty, out splashScreenServiceAccessor)
				.OverrideDefaultStyleKey();
		}
		
		/// <summary>
		/// Null until ReportModel is set to a non-null value; its Transaction collects parameter
		/// inserts and the filter change until CommitChanges commits or rolls back.
		/// </summary>
		DevExpress.Utils.WrappedExecuteHelper executeHelper;
		IParameterService parameterService;
		readonly CurrentWindowService currentWindowService;

		public SelectQueryFilterStringEditor() {
			this.currentWindowService = new CurrentWindowService();
			Loaded += OnLoaded;
		}
		
		internal virtual PropertyDescriptor FilterStringPropertyDescriptor {
			get {
				return XRProxyPropertyDescriptor.Create<SelectQuery>(PropertyDescriptorHelper.GetProperty((SelectQuery x) => x.FilterString), x => x);
			}
		}
		
		public XtraReportDiagramItem ReportModel {
			get { return (XtraReportDiagramItem)GetValue(ReportModelProperty); }
			set { SetValue(ReportModelProperty, value); }
		}
		void OnReportModelChanged() {
			if(ReportModel == null) {
				return;
			}
			// A new ReportModel replaces the helper, but a parameter service already cached keeps
			// the transaction of the earlier helper.
			this.executeHelper = ExecuteWithSelectionRestoreHelper.Create(ReportModel.Diagram);
		}
		
		public SelectQuery SelectQuery {
			get { return (SelectQuery)GetValue(SelectQueryProperty); }
			set { SetValue(SelectQueryProperty, value); }
		}
		protected void DoWithMessageBoxService(Action<IMessageBoxService> action) {
			messageBoxServiceAccessor(this, action);
		}
		public DataTemplate MessageBoxServiceTemplate {
			get { return (DataTemplate)GetValue(MessageBoxServiceTemplateProperty); }
			set { SetValue(MessageBoxServiceTemplateProperty, value); }
		}
		protected void DoWithSplashScreenService(Action<ISplashScreenService> action) {
			splashScreenServiceAccessor(this, action);
		}
		public DataTemplate SplashScreenServiceTemplate {
			get { return (DataTemplate)GetValue(SplashScreenServiceTemplateProperty); }
			set { SetValue(SplashScreenServiceTemplateProperty, value); }
		}
		public override void OnApplyTemplate() {
			base.OnApplyTemplate();
			// Closing the host window runs CommitChanges, which chooses between saving and rolling
			// back.
			this.currentWindowService.ClosingCommand = DelegateCommandFactory.Create(CommitChanges);
			Interaction.GetBehaviors(this).Add(this.currentWindowService);
		}
		
		internal IParameterService GetParameterService() {
			// Returns null while ReportModel is null, and nothing is cached in that case, so a
			// later call tries again.
			return this.parameterService ?? (this.parameterService = ReportModel.With(x => new ParameterServiceWrapper(x, this.executeHelper.Transaction)));
		}
		
		internal virtual FiltersView CreateFiltersView(DBSchema dbSchema) {
			var dbObjects = dbSchema.Tables.Union(dbSchema.Views).ToArray();
			// Keys are each query table's ActualName, and values are the schema table or view
			// whose Name equals the table's Name under a case-sensitive comparison, or null if
			// none does. ToDictionary throws if two query tables share an ActualName.
			var tableByName = SelectQuery.Tables.ToDictionary(x => x.ActualName, table => dbObjects.FirstOrDefault(x => string.Equals(x.Name, table.Name, StringComparison.Ordinal)));
			var filterModel = new FilterModel(SelectQuery.FilterString, SelectQuery.Parameters);
			var filtersView = FiltersView.Create(x => { }, GetParameterService());
			// CommitChanges detaches this handler when the window closes.
			filtersView.ParameterCreated += OnParameterCreated;
			var filterPresenter = new FilterPresenter<FilterModel, FiltersView>(filterModel, filtersView, SelectQuery, tableByName);
			filterPresenter.InitView();
			((IFilterView)filtersView).SetExistingParameters(SelectQuery.Parameters);
			return filtersView;
		}
		
		/// <summary>
		/// Applied to the edited filter just before it is saved; here it returns the string
		/// unchanged.
		/// </summary>
		internal virtual string CoerceFilterString(string filterString) {
			return filterString;
		}
		/// <summary>
		/// Either failure, a rejected connection check or a connection that does not open, closes
		/// the dialog before any view is built.
		/// </summary>
		void ConfigureEditor(XtraReportDiagramItem reportModel, SelectQuery query) {
			DevExpress.Utils.Guard.ArgumentNotNull(reportModel, "reportModel");
			DevExpress.Utils.Guard.ArgumentNotNull(query, "query");
			bool isValid = true;
			DoWithMessageBoxService((dialog) => {
				// A null result from the validator marks the connection as unusable.
				if(SlqDataSourceConnectionValidator.ValidateConnection(SelectQuery.DataSource, dialog) == null) {
					isValid = false;
				}
			});
			if(!isValid) {
				currentWindowService.ActualWindow.Close();
				return;
			}
			var splashScreenActivator = new WaitFormActivator(DoWithSplashScreenService);
			var exceptionHandler = new ExceptionHandler(DoWithMessageBoxService, null);
			var parametersService = ServiceProviderExtensions.GetService<IDataConnectionParametersService>(SelectQuery.DataSource);
			if(!ConnectionHelper.OpenConnection(SelectQuery.DataSource.Connection, exceptionHandler, splashScreenActivator, parametersService)) {
				isValid = false;
			}
			if(!isValid) {
				currentWindowService.ActualWindow.Close();
				return;
			}
			var uiDataLoader = new UIDataLoader(splashScreenActivator, exceptionHandler);
			var providerTemp = new DBSchemaProviderEx();
			DBSchemaProviderExFactory.GetIDBSchemaProviderEx(new DBSchemaProvider(), providerTemp);
			var tables = SelectQuery.Tables.Select(x => x.Name).ToArray();
			DBSchema dbSchema = uiDataLoader.LoadSchema(providerTemp, SelectQuery.DataSource.Connection, tables);
			FiltersView filtersView = CreateFiltersView(dbSchema);
			// SetCurrentValue changes these values without removing bindings set on them.
			SetCurrentValue(FilterStringUITypeEditorBase.EditValueProperty, filtersView.FilterString);
			SetCurrentValue(QueryBuilderFilterStringEditor.FiltersViewProperty, filtersView);
			SetCurrentValue(QueryBuilderFilterStringEditor.AdditionalPropertiesProperty, filtersView.AdditionalProperties);
			SetCurrentValue(FilterStringUITypeEditorBase.ParameterServiceProperty, filtersView.ParameterService);
			SetCurrentValue(QueryBuilderFilterStringEditor.ObjectTypeProperty, typeof(Stub));
			SetCurrentValue(FilterStringUITypeEditorBase.ShowGroupCommandsIconProperty, true);
		}
		void OnLoaded(object sender, RoutedEventArgs e) {
			Loaded -= OnLoaded;
			// The handler removes itself so configuration runs once, and BeginInvoke defers it to
			// a later dispatcher operation.
			Dispatcher.BeginInvoke(new Action(() => {
				ConfigureEditor(ReportModel, SelectQuery);
			}));
		}
		/// <summary>
		/// Inserts a parameter created in the filter view into the parameter list of the same-named
		/// query in the data source's diagram item, at index SelectQuery.Parameters.Count, within
		/// the open transaction.
		/// </summary>
		void OnParameterCreated(object sender, ParameterCreatedEventArgs e) {
			IAddRemoveActions actions = new AddRemoveActions();
			DiagramItemFinder sqlDataSourceFinder = ReportModel.Factory.GetModel(SelectQuery.DataSource).GetFinder();
			var queryParametersFinder = new CompositeFinder<IDiagramItem, IList<QueryParameter>>(sqlDataSourceFinder,
				x => x.GetXRObject<SqlDataSource>().Queries[SelectQuery.Name].Parameters);
			actions.InsertItem(executeHelper.Transaction, queryParametersFinder, e.Parameter, SelectQuery.Parameters.Count);
		}
		void Save() {
			// Applying the filter first brings EditValue up to date before it is read below.
			ApplyFilterCommand.Execute(null);
			var dataSourceFinder = ReportModel.Factory.GetModel(SelectQuery.DataSource).GetFinder();
			Func<SelectQuery, IItemFinder<SelectQuery>> queryFinder = query =>
				new CompositeFinder<IDiagramItem, SelectQuery>(dataSourceFinder,
					x => (SelectQuery)x.GetXRObject<SqlDataSource>().Queries[query.Name]);
			// The finder locates the query by name within the data source's diagram item. The
			// value passes through CoerceFilterString and the overridable descriptor, so a
			// subclass can change both the text and the target property.
			PropertyActions.SetProperty(this.executeHelper.Transaction, CoerceFilterString(EditValue), SelectQuery, FilterStringPropertyDescriptor, queryFinder, null);
			this.executeHelper.Commit();
		}
		void CommitChanges() {
			if(FiltersView != null)
				FiltersView.ParameterCreated -= OnParameterCreated;
			// Any result other than true, including null, rolls back every change in the
			// transaction, parameter inserts included.
			if(currentWindowService.ActualWindow.DialogResult == true) {
				Save();
			} else {
				this.executeHelper.Rollback();
			}
		}
	}
}
