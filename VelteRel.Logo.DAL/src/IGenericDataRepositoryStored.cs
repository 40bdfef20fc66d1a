/*
 * Runs stored procedures by name and returns the rows as T, or as another class TType. A call with
 * only a name binds to the one-argument overload.
 */
using System.Collections.Generic;
using System.Data.SqlClient;

namespace VelteRel.Logo.DAL
{
    public interface IGenericDataRepositoryStored<T> where T : class
    {

        IList<T> StoredProcedureCalistir(string procedureName);

        IList<T> StoredProcedureCalistir(string procedureName, SqlParameter[] parameters = null);

        IList<TType> StoredProcedureCalistirExternal<TType>(string procedureName, SqlParameter[] parameters = null) where TType : class;

    }
}
