/*
 * Generic Entity Framework repository for entity T over context TDB2. Every method opens its own
 * context through GetContext and disposes it before returning, so returned entities are detached,
 * and related data is filled only when passed as Include expressions. Read methods catch errors,
 * show a topmost message box and return an empty list, null or false. Add(List), Update and both
 * Remove paths write only while today's date is before MConfigClass.SonIslemTarihi; otherwise they
 * show a message and change nothing. BulkInsert reports its outcome as a MyException value instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Data.Entity;
using System.Linq.Expressions;

namespace VelteRel.DAL
{
    using System.Windows.Forms;
    using static VelteRel.BaseClass;
    using EntityFramework.BulkInsert.Extensions;
    using LinqKit;
    using VelteRel.DAL.MyType;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Data.Entity.Infrastructure;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using System.Transactions;

    public class GenericDataRepository<T, TDB2> : IGenericDataRepository<T>
        , IGenericDataRepositoryStored<T>
        where T : class
        where TDB2 : DbContext, new()
    {

        /// <summary>
        /// Creates a new context on each call. The caller owns it and must dispose it, which each
        /// method here does with using. With proxies and lazy loading off, entities are plain
        /// objects, and navigation properties stay empty unless they are included.
        /// </summary>
        public TDB2 GetContext()
        {
            TDB2 context = new TDB2();
            context.Configuration.ProxyCreationEnabled = false;
            context.Configuration.LazyLoadingEnabled = false;

            // Replaces the context's default connection with one built from the MConfigClass
            // settings. MultipleActiveResultSets lets one connection keep more than one reader
            // open.
            string connectionString = string.Format("data source={0};initial catalog={1};persist security info=True;user id={2};password={3};MultipleActiveResultSets=True;App=EntityFramework&quot;",
                MConfigClass.SqlServer, MConfigClass.Database, MConfigClass.Username, MConfigClass.Password);
            context.Database.Connection.ConnectionString = connectionString;

            return context;
        }

        /// <summary>
        /// Never throws. All three catch blocks return the same shape with Hata true and the
        /// messages, so callers must check Hata rather than rely on exceptions.
        /// </summary>
        public virtual MyException BulkInsert(List<T> liste)
        {
            try
            {
                using (TDB2 context = GetContext())
                {
                    try
                    {
                        // using özelliği TransactionScope'un using'in sonunda islemlerin tamamlandığını işaretlememiz lazım
                        using (var transaction = new TransactionScope())
                        {
                            try
                            {
                                // Convert.ToDateTime throws if the setting does not parse; the
                                // inner catch turns that into a failure result before any row is
                                // inserted.
                                var SonIslemTarihi = Convert.ToDateTime(MConfigClass.SonIslemTarihi);

                                context.BulkInsert(liste);
                                    context.SaveChanges();
                                    // Without Complete, disposing the scope at the end of the
                                    // using rolls the bulk insert back.
                                    transaction.Complete();

                                    return new MyException
                                    {
                                        Hata = false
                                    };
                            }
                            catch (Exception ex)
                            {
                                return new MyException
                                {
                                    Hata = true,
                                    Message = ex.Message,
                                    InnerException = ex.InnerException?.Message
                                };
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        return new MyException
                        {
                            Hata = true,
                            Message = ex.Message,
                            InnerException = ex.InnerException?.Message
                        };
                    }
                }
            }
            catch (Exception ex)
            {
                return new MyException
                {
                    Hata = true,
                    Message = ex.Message,
                    InnerException = ex.InnerException?.Message
                };
            }
        }

        /// <summary>
        /// The filter, includes and ordering only build the query; it runs at ToList while the
        /// context is still open. On failure the empty list returned is indistinguishable from a
        /// query that matched no rows.
        /// </summary>
        public virtual IList<T> GetAll(Expression<Func<T, bool>> filter = null, Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null, params Expression<Func<T, object>>[] navigationProperties)
        {
            try
            {
                using (TDB2 context = GetContext())
                {
                    // In seconds, so a slow query gets ten minutes here instead of the provider
                    // default.
                    context.Database.CommandTimeout = 600;
                    IQueryable<T> query = context.Set<T>();

                    if (filter != null)
                    {
                        query = query.Where(filter);
                    }

                    if (navigationProperties != null)
                    {
                        foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                            query = query.Include(navigationProperty);
                    }

                    if (orderBy != null)
                        return orderBy(query).AsQueryable().ToList();
                    else
                        return query.AsQueryable().ToList();
                }
            }
            catch (Exception ex)
            {
                Form frm = new Form { TopMost = true };
                MessageBox.Show(frm, "Veritabanı Bağlantısı Yok" + "\n" + ex.InnerException?.Message + "\n" + ex.Message);
            }
            List<T> list = new List<T>();
            return list;
        }
        /// <summary>
        /// Returns null when filter is null even if rows exist, because the query only runs when a
        /// filter is given. Null entries in navigationProperties are skipped here.
        /// </summary>
        public virtual T FirstorDefault(Expression<Func<T, bool>> filter = null, params Expression<Func<T, object>>[] navigationProperties)
        {
            try
            {
                T item = null;

                using (TDB2 context = GetContext())
                {
                    IQueryable<T> query = context.Set<T>();

                    if (navigationProperties != null)
                    {
                        foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                            if (navigationProperty != null)
                            {
                                query = query.Include(navigationProperty);
                            }
                    }

                    if (filter != null)
                    {
                        item = query.AsNoTracking().FirstOrDefault(filter);
                    }
                }

                return item;
            }
            catch (Exception ex)
            {
                Form frm = new Form { TopMost = true };
                MessageBox.Show(frm, "Veritabanı Bağlantısı Yok" + "\n" + ex.InnerException?.Message + "\n" + ex.Message);
            }

            return null;
        }
        /// <summary>
        /// Like FirstorDefault, this yields false for a null filter without querying. Otherwise the
        /// database answers with an existence check instead of loading rows.
        /// </summary>
        public virtual bool Any(Expression<Func<T, bool>> filter = null, params Expression<Func<T, object>>[] navigationProperties)
        {
            try
            {
                bool result = false;

                using (TDB2 context = GetContext())
                {
                    IQueryable<T> query = context.Set<T>();

                    if (navigationProperties != null)
                    {
                        foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                            query = query.Include(navigationProperty);
                    }

                    if (filter != null)
                    {
                        result = query.AsNoTracking().Any(filter);
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                Form frm = new Form { TopMost = true };
                MessageBox.Show(frm, "Veritabanı Bağlantısı Yok" + "\n" + ex.InnerException?.Message + "\n" + ex.Message);
            }

            return false;
        }
        /// <summary>
        /// Entities come back untracked, so changes to them are saved only through Update or
        /// Remove, which set their state explicitly.
        /// </summary>
        public virtual IList<T> GetAll_AsNoTracking(Expression<Func<T, bool>> filter = null, Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null, params Expression<Func<T, object>>[] navigationProperties)
        {
            try
            {
                using (TDB2 context = GetContext())
                {
                    IQueryable<T> query = context.Set<T>();

                    if (filter != null)
                    {
                        // AsExpandable lets LinqKit expand predicates built with Invoke or
                        // PredicateBuilder before Entity Framework translates them.
                        query = query.AsNoTracking().AsExpandable().Where(filter);
                    }

                    if (navigationProperties != null)
                    {
                        foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                            query = query.Include(navigationProperty);
                    }

                    if (orderBy != null)
                        return orderBy(query).AsNoTracking().AsQueryable().ToList();
                    else
                        return query.AsNoTracking().AsQueryable().ToList();
                }
            }
            catch (Exception ex)
            {
                Form frm = new Form { TopMost = true };
                MessageBox.Show(frm, "Veritabanı Bağlantısı Yok" + "\n" + ex.InnerException?.Message + "\n" + ex.Message);
            }
            List<T> list = new List<T>();
            return list;
        }
        /// <summary>
        /// Paging read. For example, skip 20 and top 10 with no orderBy returns rows 21 to 30 in
        /// key order. Top alone takes the first rows in whatever order the database gives. Null for
        /// both returns all rows.
        /// </summary>
        public virtual IList<T> GetAll_AsNoTracking_Top(Expression<Func<T, bool>> filter = null, int? top = null, int? skip = null,
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null, params Expression<Func<T, object>>[] navigationProperties)
        {
            try
            {
                using (TDB2 context = GetContext())
                {
                    IQueryable<T> query = context.Set<T>();

                    if (filter != null)
                    {
                        query = query.AsNoTracking().AsExpandable().Where(filter).AsQueryable();
                    }

                    if (navigationProperties != null)
                    {
                        foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                            query = query.Include(navigationProperty);
                    }

                    // Only skip forces a sort. Take alone is translated without one, so top
                    // without skip keeps the caller's ordering choice, or none.
                    if (orderBy == null && skip != null)
                        orderBy = q => AnahtaraGoreSirala(context, q);

                    if (orderBy != null)
                    {
                        if (skip != null && top == null)
                            return orderBy(query).AsNoTracking().Skip(skip.Value).AsQueryable().ToList();

                        if (skip == null && top != null)
                            return orderBy(query).AsNoTracking().Take(top.Value).AsQueryable().ToList();

                        if (skip != null && top != null)
                            return orderBy(query).AsNoTracking().Skip(skip.Value).Take(top.Value).AsQueryable().ToList();

                        return orderBy(query).AsNoTracking().AsQueryable().ToList();
                    }
                    else
                    {
                        if (skip != null && top == null)
                            return query.AsNoTracking().Skip(skip.Value).AsQueryable().ToList();

                        if (skip == null && top != null)
                            return query.AsNoTracking().Take(top.Value).AsQueryable().ToList();

                        if (skip != null && top != null)
                            return query.AsNoTracking().Skip(skip.Value).Take(top.Value).AsQueryable().ToList();

                        return query.AsNoTracking().AsQueryable().ToList();
                    }
                }
            }
            catch (Exception ex)
            {
                Form frm = new Form { TopMost = true };
                MessageBox.Show(frm, "Veritabanı Bağlantısı Yok" + "\n" + ex.InnerException?.Message + "\n" + ex.Message);
            }
            List<T> list = new List<T>();
            return list;
        }
        /// <summary>
        /// Orders by the entity's key members, as Entity Framework takes Skip only on sorted input.
        /// </summary>
        private static IOrderedQueryable<T> AnahtaraGoreSirala(DbContext context, IQueryable<T> query)
        {
            // For a key of (A, B) this builds query.OrderBy(a => a.A).ThenBy(a => a.B), one call
            // per key member in metadata order.
            var a = Expression.Parameter(typeof(T), "a");
            string yontem = "OrderBy";
            // Key members come from the Entity Framework model metadata, so this follows the key
            // as mapped, not as declared by attributes on the class.
            foreach (var anahtar in ((IObjectContextAdapter)context).ObjectContext.CreateObjectSet<T>().EntitySet.ElementType.KeyMembers)
            {
                var sira = Expression.Property(a, anahtar.Name);
                // Quote wraps the lambda as an expression tree so Queryable.OrderBy or ThenBy can
                // take it. The generic arguments are T and the key property's type.
                query = query.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), yontem, new[] { typeof(T), sira.Type }, query.Expression, Expression.Quote(Expression.Lambda(sira, a))));
                yontem = "ThenBy";
            }
            // The cast holds because Entity Framework requires a key on every entity set, so at
            // least one OrderBy call was applied.
            return (IOrderedQueryable<T>)query;
        }
        /// <summary>
        /// The where argument is a Func, not an Expression, so FirstOrDefault binds to the
        /// in-memory Enumerable version. Rows with their includes are streamed from the database
        /// and tested one by one until the first match. Unlike the other readers, a null
        /// navigationProperties array throws here and ends in the catch.
        /// </summary>
        public virtual T GetSingle(Func<T, bool> where, params Expression<Func<T, object>>[] navigationProperties)
        {
            try
            {
                T item = null;

                using (TDB2 context = GetContext())
                {
                    IQueryable<T> dbQuery = context.Set<T>();

                    foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                        dbQuery = dbQuery.Include(navigationProperty);

                    item = dbQuery.AsNoTracking().FirstOrDefault(where);
                }

                return item;
            }
            catch (Exception ex)
            {
                Form frm = new Form { TopMost = true };
                MessageBox.Show(frm, "Veritabanı Bağlantısı Yok" + "\n" + ex.InnerException?.Message + "\n" + ex.Message);
            }
            return null;
        }
        /// <summary>
        /// Marks every item Added and saves them in one SaveChanges call. Keys generated by the
        /// store are written back into the same objects, which are returned. This overload has no
        /// date check, and its errors reach the caller.
        /// </summary>
        public virtual T[] Add(params T[] items)
        {
            using (TDB2 context = GetContext())
            {
                foreach (T item in items)
                {
                    context.Entry(item).State = System.Data.Entity.EntityState.Added;
                }
                context.SaveChanges();

                return items;
            }
        }
        public List<T> Add(List<T> items)
        {
            using (TDB2 context = GetContext())
            {
                // The date check compares today's midnight with the parsed limit. If the limit is
                // midnight of day D, writes work on every day before D and are refused from D on.
                var SonIslemTarihi = Convert.ToDateTime(MConfigClass.SonIslemTarihi);

                if (DateTime.Now.Date < SonIslemTarihi)
                {
                    foreach (T item in items)
                    {
                        context.Entry(item).State = System.Data.Entity.EntityState.Added;
                    }
                    context.SaveChanges();
                    return items;
                }
                else
                {
                    Form frm = new Form { TopMost = true };
                    MessageBox.Show(frm, "Yazma İzni Yok\n");
                }
                // Null, not an empty list, signals that writing was refused.
                return null;
            }
        }
        /// <summary>
        /// Setting Modified on a detached entity attaches it and writes every mapped column, so
        /// each item must carry its key and complete values. Unset fields overwrite stored data.
        /// </summary>
        public virtual void Update(params T[] items)
        {
            try
            {
                using (TDB2 context = GetContext())
                {

                    var SonIslemTarihi = Convert.ToDateTime(MConfigClass.SonIslemTarihi);

                    if (DateTime.Now.Date < SonIslemTarihi)
                    {
                        foreach (T item in items)
                        {
                            context.Entry(item).State = System.Data.Entity.EntityState.Modified;
                        }
                        context.SaveChanges();
                    }
                    else
                    {
                        Form frm = new Form { TopMost = true };
                        MessageBox.Show(frm, "Yazma İzni Yok\n");
                    }
                }
            }
            catch (System.Data.Entity.Validation.DbEntityValidationException e)
            {
                // Each failed entity and property is written to Debug output, then the exception
                // is rethrown unchanged. Other exceptions are not caught here.
                foreach (System.Data.Entity.Validation.DbEntityValidationResult eve in e.EntityValidationErrors)
                {
                    Debug.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        eve.Entry.Entity.GetType().Name, eve.Entry.State);
                    foreach (System.Data.Entity.Validation.DbValidationError ve in eve.ValidationErrors)
                    {
                        Debug.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                            ve.PropertyName, ve.ErrorMessage);
                    }
                }
                throw;
            }
        }
        public virtual void Remove(params T[] items)
        {
            using (TDB2 context = GetContext())
            {
                var SonIslemTarihi = Convert.ToDateTime(MConfigClass.SonIslemTarihi);

                if (DateTime.Now.Date < SonIslemTarihi)
                {
                    foreach (T item in items)
                    {
                        // Setting Deleted on a detached entity attaches it and deletes by key, so
                        // only the key needs to be filled.
                        context.Entry(item).State = System.Data.Entity.EntityState.Deleted;
                    }
                    context.SaveChanges();
                }
                else
                {
                    Form frm = new Form { TopMost = true };
                    MessageBox.Show(frm, "Yazma İzni Yok\n");
                }
            }
        }
        /// <summary>
        /// Removes at most the first match; if nothing matches, nothing is removed.
        /// </summary>
        public void Remove(Func<T, bool> where, params Expression<Func<T, object>>[] navigationProperties)
        {
            // GetSingle's in-memory search and error handling apply here. A failed lookup shows
            // its message and returns null, so nothing is removed, and the date check then runs in
            // Remove(params).
            var items = this.GetSingle(where, navigationProperties);
            if (items != null)
                Remove(items);
        }
        /// <summary>
        /// Returns the number of rows the command affected. Parameters bind to matching @ names in
        /// the SQL text.
        /// </summary>
        public int SorguCalistir(string sql, params SqlParameter[] parameters)
        {
            using (TDB2 context = GetContext())
            {
                return context.Database.ExecuteSqlCommand(sql, parameters);
            }
        }

        /// <summary>
        /// Result columns map to T's properties by name. A call with just a procedure name binds to
        /// this overload rather than the optional-parameter one.
        /// </summary>
        public IList<T> StoredProcedureCalistir(string procedureName)
        {
            using (TDB2 context = GetContext())
            {
                return context.Database.SqlQuery<T>("EXEC " + procedureName).ToList();
            }
        }
        public IList<T> StoredProcedureCalistir(string procedureName, SqlParameter[] parameters = null)
        {
            using (TDB2 context = GetContext())
            {
                return parameters == null ? context.Database.SqlQuery<T>("EXEC " + procedureName).ToList() :
                    context.Database.SqlQuery<T>("EXEC " + procedureName, parameters).ToList();
            }
        }
        /// <summary>
        /// Same as above, but maps results to any class TType. The context type still comes from
        /// TDB2.
        /// </summary>
        public IList<TType> StoredProcedureCalistirExternal<TType>(string procedureName, SqlParameter[] parameters = null)
            where TType : class
        {
            using (TDB2 context = GetContext())
            {
                return parameters == null ?
                    context.Database.SqlQuery<TType>("EXEC " + procedureName).ToList() :
                    context.Database.SqlQuery<TType>("EXEC " + procedureName, parameters).ToList();
            }
        }


        /// <summary>
        /// Counts on the server, and a null filter counts every row. Unlike the read methods,
        /// errors here are not caught and reach the caller.
        /// </summary>
        public int Count(Expression<Func<T, bool>> filter = null)
        {
            using (TDB2 context = GetContext())
            {
                IQueryable<T> query = context.Set<T>();

                if (filter != null)
                {
                    query = query.AsNoTracking().AsExpandable().Where(filter);
                }

                return query.AsNoTracking().AsQueryable().Count();
            }
        }

        public T AddSingle(T item)
        {
            // A single T binds to the params T[] overload, so this inserts without the date check
            // and returns the same object with any generated key filled in.
            return Add(item).First();
        }
        public T GetId(int id)
        {
            using (var context = GetContext())
            {
                // Find looks up by primary key, which must be a single int column or Find throws.
                // It returns null when no row matches.
                return context.Set<T>().Find(id);
            }
        }

        public async Task<T> GetAsync(int id)
        {
            using (var context = GetContext())
            {
                // The await keeps the context alive until the lookup finishes. Returning the task
                // without awaiting would dispose the context while the query is still running.
                return await context.Set<T>().FindAsync(id);
            }
        }
    }
}
