/*
 * Contract for running a named stored procedure with optional SqlParameter values and mapping its
 * rows to T or, through the generic method, to any class TType.
 */
namespace VelteRel.DAL
{
    using System.Data.SqlClient;
    using System.Collections.Generic;
    public interface IGenericDataRepositoryStored<T> where T : class
    {
        IList<T> StoredProcedureCalistir(string procedureName);
        IList<T>
            StoredProcedureCalistir(string procedureName, SqlParameter[] parameters = null);

        IList<TType> StoredProcedureCalistirExternal<TType>(string procedureName, SqlParameter[] parameters=null)
            where TType : class;
    }
}
