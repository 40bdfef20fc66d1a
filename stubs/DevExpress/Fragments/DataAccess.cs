// Stand-in for DevExpress DataAccess types (DevExpress, not served) that the fragments in
// DevExpress.Xpf.DataAccess name; only what those files use.
namespace DevExpress.DataAccess.Native.Sql.QueryBuilder
{
    public interface IQueryBuilderViewModel { }
}

namespace DevExpress.DataAccess.Wizard.Services
{
    public interface IParameterService { }
}
