/*
 * Edits a select query's GroupFilterString through the base editor's dialog, connection and
 * transaction flow, replacing the target property, the filter model and the table set.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;

using DevExpress.Data;
using DevExpress.Data.Utils;
using DevExpress.DataAccess.Native.Sql.QueryBuilder;
using DevExpress.DataAccess.Sql;
using DevExpress.DataAccess.Wizard.Services;
using DevExpress.Diagram.Core.Native;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.DataAccess.DataSourceWizard;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpf.Reports.UserDesigner.Editors {
	public class SelectQueryGroupFilterStringEditor : SelectQueryFilterStringEditor {
		internal override PropertyDescriptor FilterStringPropertyDescriptor {
			get {
				return XRProxyPropertyDescriptor.Create<SelectQuery>(
					PropertyDescriptorHelper.GetProperty((SelectQuery x) => x.GroupFilterString),
					x => x);
			}
		}
		internal override FiltersView CreateFiltersView(DBSchema dbSchema) {
			// The filter is edited with table names prepended, against a virtual schema from
			// GroupFilterPatcher keyed by name; a null parameter service gives an empty parameter
			// list.
			string filterStringWithTableNames = GroupFilterPatcher.PrependTableNames(SelectQuery.GroupFilterString, SelectQuery);
			var filterModel = new FilterModel(filterStringWithTableNames, SelectQuery.Parameters);
			var tables = GroupFilterPatcher.GetVirtualSchema(SelectQuery, dbSchema, GetParameterService().With(x => x.Parameters) ?? Enumerable.Empty<IParameter>())
				.ToDictionary(x => x.Name);
			var filtersView = FiltersView.Create(x => { }, GetParameterService());
			var filterPresenter = new FilterPresenter<FilterModel, FiltersView>(filterModel, filtersView, SelectQuery, tables);
			filterPresenter.InitView();
			return filtersView;
		}
		/// <summary>
		/// Reverses the prepending done in CreateFiltersView, so the saved GroupFilterString
		/// carries no added table names.
		/// </summary>
		internal override string CoerceFilterString(string filterString) {
			return GroupFilterPatcher.CutOffTableNames(filterString, SelectQuery);
		}
	}
}
