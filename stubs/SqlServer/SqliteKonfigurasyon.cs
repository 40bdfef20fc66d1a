// Stand-in for SQL Server: an EF6 DbConfiguration that serves the invariant name System.Data.SqlClient
// with SQLite, so database-first SQL Server models run on a SQLite file named by the data source.
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.SQLite;
using System.Data.SQLite.EF6;
using System.Linq;

namespace SqlServer.Replacement
{
    public class SqliteKonfigurasyon : DbConfiguration
    {
        public SqliteKonfigurasyon()
        {
            // Here System.Data.SqlClient resolves to SQLite's factory, so the connections the
            // models open are SQLiteConnection objects rather than SqlConnection objects.
            SetProviderFactory("System.Data.SqlClient", SQLiteFactory.Instance);
            SetProviderServices("System.Data.SqlClient", new SqlServerTurAdlari(
                (DbProviderServices)((IServiceProvider)SQLiteProviderFactory.Instance).GetService(typeof(DbProviderServices))));
            SetProviderFactoryResolver(new FactoryResolver());
            // Database-first contexts: no initializer for any context type.
            AddDependencyResolver(new InitializerResolver());
            AddInterceptor(new BaglantiInterceptor());
        }

        class FactoryResolver : IDbProviderFactoryResolver
        {
            public DbProviderFactory ResolveProviderFactory(DbConnection connection)
            {
                return connection is SQLiteConnection ? SQLiteFactory.Instance : DbProviderFactories.GetFactory(connection);
            }
        }

        class InitializerResolver : IDbDependencyResolver
        {
            public object GetService(Type type, object key)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IDatabaseInitializer<>))
                    return Activator.CreateInstance(typeof(NullDatabaseInitializer<>).MakeGenericType(type.GetGenericArguments()));
                return null;
            }

            public System.Collections.Generic.IEnumerable<object> GetServices(Type type, object key)
            {
                var s = GetService(type, key);
                return s == null ? Enumerable.Empty<object>() : new[] { s };
            }
        }

        /// <summary>Rewrites a SQL Server connection string into SQLite's just before it opens.</summary>
        class BaglantiInterceptor : IDbConnectionInterceptor
        {
            /// <summary>
            /// User id, password and integrated security are thrown away instead of being used for
            /// a SQL Server login, and the catalog name is dropped; the data source becomes the
            /// path of a SQLite file.
            /// </summary>
            static readonly string[] Atilanlar = { "initial catalog", "user id", "password", "multipleactiveresultsets", "app",
                "persist security info", "integrated security" };

            public void Opening(DbConnection connection, DbConnectionInterceptionContext interceptionContext)
            {
                if (!(connection is SQLiteConnection)) return;
                var kaynak = new DbConnectionStringBuilder { ConnectionString = connection.ConnectionString.Replace("&quot;", "") };
                var hedef = new SQLiteConnectionStringBuilder();
                foreach (string anahtar in kaynak.Keys)
                {
                    if (Atilanlar.Contains(anahtar.ToLowerInvariant())) continue;
                    var deger = kaynak[anahtar]?.ToString();
                    if (anahtar.Equals("data source", StringComparison.OrdinalIgnoreCase))
                        hedef.DataSource = deger;
                    else
                        hedef[anahtar] = deger;
                }
                if (connection.ConnectionString != hedef.ConnectionString)
                    connection.ConnectionString = hedef.ConnectionString;
            }

            public void Opened(DbConnection c, DbConnectionInterceptionContext i) { }
            public void BeganTransaction(DbConnection c, BeginTransactionInterceptionContext i) { }
            public void BeginningTransaction(DbConnection c, BeginTransactionInterceptionContext i) { }
            public void Closed(DbConnection c, DbConnectionInterceptionContext i) { }
            public void Closing(DbConnection c, DbConnectionInterceptionContext i) { }
            public void ConnectionStringGetting(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void ConnectionStringGot(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void ConnectionStringSet(DbConnection c, DbConnectionPropertyInterceptionContext<string> i) { }
            public void ConnectionStringSetting(DbConnection c, DbConnectionPropertyInterceptionContext<string> i) { }
            public void ConnectionTimeoutGetting(DbConnection c, DbConnectionInterceptionContext<int> i) { }
            public void ConnectionTimeoutGot(DbConnection c, DbConnectionInterceptionContext<int> i) { }
            public void DatabaseGetting(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void DatabaseGot(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void DataSourceGetting(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void DataSourceGot(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void Disposed(DbConnection c, DbConnectionInterceptionContext i) { }
            public void Disposing(DbConnection c, DbConnectionInterceptionContext i) { }
            public void EnlistedTransaction(DbConnection c, EnlistTransactionInterceptionContext i) { }
            public void EnlistingTransaction(DbConnection c, EnlistTransactionInterceptionContext i) { }
            public void ServerVersionGetting(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void ServerVersionGot(DbConnection c, DbConnectionInterceptionContext<string> i) { }
            public void StateGetting(DbConnection c, DbConnectionInterceptionContext<System.Data.ConnectionState> i) { }
            public void StateGot(DbConnection c, DbConnectionInterceptionContext<System.Data.ConnectionState> i) { }
        }
    }
}
