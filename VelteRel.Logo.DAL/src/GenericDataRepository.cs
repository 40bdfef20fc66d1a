/*
 * Reads and writes entities of type T through an Entity Framework 6 context of type TDB, and each
 * call to the database runs on a fresh context that is disposed in a finally block, so no entity
 * stays attached to a live context between calls. The query methods build a query from the filter,
 * includes, ordering and paging. They either run that query directly or, in the _by_TableName
 * variants, turn it into SQL text through InlineCapturedValues, swap the table name and run the
 * text as a raw query. AnahtaraGoreSirala supplies a key ordering when paging is asked for without
 * one. The writing methods attach the given objects with an explicit state and save once, and the
 * remaining methods pass SQL or procedure names straight to the database.
 */
using LinqKit;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Validation;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace VelteRel.Logo.DAL
{
    /// <summary>
    /// Generic data repository for querying * deleting * adding * updating data from a given table.
    /// </summary>
    
    public class GenericDataRepository<T,TDB> : IGenericDataRepository<T>, IGenericDataRepositoryStored<T>
    where T : class
    where TDB: DbContext,new()
    
    {

        #region Get Functions

        public virtual IList<T> GetAll_AsNoTracking_TableName(string TableName,
            Expression<Func<T, bool>> filter = null,
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
            params Expression<Func<T, object>>[] navigationProperties)
        {
           TDB _db = new TDB();
            
            try
            {
                // Raises the command timeout to 300 seconds for this context only; of the query
                // methods, only this one and GetAll change it.
                _db.Database.CommandTimeout = 300;
                IQueryable<T> dbQuery = _db.Set<T>();
                // AsExpandable lets LinqKit expand filters composed from other expressions, for
                // example through Invoke or PredicateBuilder, before Entity Framework translates
                // them.
                dbQuery = dbQuery.AsNoTracking().AsExpandable();
                if (filter != null)
                {
                    dbQuery = dbQuery.Where(filter);
                }

                //Apply eager loading
                if (navigationProperties != null)
                {
                    // Each Include adds the given navigation path to the generated query; an empty
                    // array adds nothing.
                    foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                        dbQuery = dbQuery.Include(navigationProperty);
                }

                if (orderBy != null)
                {
                    dbQuery = orderBy(dbQuery);
                }

                // The class name in brackets is the text searched for in the generated SQL: for
                // class Item and TableName Item_Archive, each [Item] becomes [Item_Archive] and
                // all other text stays as generated.
                string tableName = typeof(T).Name;

                // Inlining the captured values first puts the filter's values into the SQL as
                // literals instead of parameter names, which matters because SqlQuery below
                // receives the bare text with no parameters.
                string sqlQuery = InlineCapturedValues(dbQuery.AsNoTracking().AsQueryable()).ToString().Replace("[" + tableName + "]", "[" + TableName + "]");

                // The raw query maps result columns onto T's properties by name and does not track
                // the results.
                return _db.Database.SqlQuery<T>(sqlQuery).ToList();
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
        }

        /// <summary>
        /// Unlike the _AsNoTracking variants this query tracks its results, but the context is
        /// disposed before returning, so that tracking ends with the call.
        /// </summary>
        public virtual IList<T> GetAll(Expression<Func<T, bool>> filter = null, Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null , params Expression<Func<T,object>>[] navigationProperties)
        {
            TDB _db = new TDB();
            try
            {
                _db.Database.CommandTimeout = 300;

                IQueryable<T> dbQuery = _db.Set<T>();

                //Apply eager loading
                if (filter != null)
                {
                    dbQuery = dbQuery.Where(filter); 
                }
                if (navigationProperties != null)
                {
                    foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                        dbQuery = dbQuery.Include(navigationProperty);
                }
                
                if (orderBy != null)
                {
                    // Ordering is applied last, so it sorts the filtered set; without orderBy the
                    // rows come in whatever order the database returns.
                    return orderBy(dbQuery).AsQueryable().ToList();
                }
            
                return dbQuery.AsQueryable().ToList();
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }

        }

       
       
        public virtual T FirstorDefault_by_TableName(string TableName, Expression<Func<T, bool>> filter = null, params Expression<Func<T, object>>[] navigationProperties)
        {
            T entity = default(T);

            TDB _db = new TDB();
            
           

            try
            {
                IQueryable<T> dbQuery = _db.Set<T>();
                dbQuery = dbQuery.AsNoTracking().AsExpandable();
               
                //Apply eager loading
                if (navigationProperties != null)
                {
                    foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                        dbQuery = dbQuery.Include(navigationProperty);
                }

               
                // Take(1) is added only together with a filter; without one the SQL reads every
                // row and FirstOrDefault keeps the first, and with no matching row the result is
                // null.
                if (filter != null)
                {
                    dbQuery = dbQuery.Where(filter).Take(1);
                }


                string tableName = typeof(T).Name;

                string sqlQuery = InlineCapturedValues(dbQuery.AsNoTracking().AsQueryable()).ToString().Replace("[" + tableName + "]", "[" + TableName + "]");

                entity =  _db.Database.SqlQuery<T>(sqlQuery).FirstOrDefault();


                return entity;
            }

            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
                   
            }

           
        }
        public virtual T FirstorDefault(Expression<Func<T, bool>> filter = null, params Expression<Func<T, object>>[] navigationProperties)
        {
            T entity = default(T);

            TDB _db = new TDB();
            
            try
            {
                IQueryable<T> dbQuery = _db.Set<T>();
               
                //Apply eager loading
                if (navigationProperties != null)
                {
                    foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                        dbQuery = dbQuery.Include(navigationProperty);
                }

               
                // With no filter no query runs and the result stays null, the default of T.
                if (filter != null)
                {
                    entity = dbQuery.AsNoTracking().FirstOrDefault(filter);    
                }

                return entity;
            }

            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }

           
        }

        public virtual bool Any(Expression<Func<T, bool>> filter = null, params Expression<Func<T, object>>[] navigationProperties)
        {
            bool entity = false;

            TDB _db = new TDB();

            try
            {
                IQueryable<T> dbQuery = _db.Set<T>();

                //Apply eager loading
                if (navigationProperties != null)
                {
                    foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                        dbQuery = dbQuery.Include(navigationProperty);
                }


                // With a null filter the answer is false without querying, so a call with no
                // filter never reports that the table has rows.
                if (filter != null)
                {
                    entity = dbQuery.AsNoTracking().Any(filter);
                }

                return entity;
            }

            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }


        }

        public virtual IList<T> GetAll_AsNoTracking(Expression<Func<T, bool>> filter = null, Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null, params Expression<Func<T, object>>[] navigationProperties)
        {
            TDB _db = new TDB();

            try
            {
                IQueryable<T> dbQuery = _db.Set<T>();

                //Apply eager loading
                if (filter != null)
                {
                    // AsNoTracking and AsExpandable are applied here together with the filter; the
                    // returns below add AsNoTracking for the unfiltered path.
                    dbQuery = dbQuery.AsNoTracking().AsExpandable().Where(filter);
                }

                if (navigationProperties != null)
                {
                    foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                        dbQuery = dbQuery.Include(navigationProperty);
                }

                if (orderBy != null)
                {
                    return orderBy(dbQuery).AsNoTracking().AsQueryable().ToList();
                }

                return dbQuery.AsNoTracking().AsQueryable().ToList();
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }

        }


        public virtual IList<T> GetAll_AsNoTracking_Top_by_TableName(string TableName, 
           
            Expression<Func<T, bool>> filter = null,
            int? top = default(int?),
            int? skip = default(int?),
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
            params Expression<Func<T, object>>[] navigationProperties)
        {
           TDB _db = new TDB();
            
            try
            {
                IQueryable<T> dbQuery = _db.Set<T>();

                dbQuery = dbQuery.AsNoTracking().AsQueryable().AsExpandable();
                
                if (filter != null)
                {
                    dbQuery = dbQuery.Where(filter);
                }

                //Apply eager loading
                if (navigationProperties != null)
                {
                    foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                        dbQuery = dbQuery.Include(navigationProperty);
                }

                // EF6 rejects Skip on an unsorted query, so paging with a skip but no orderBy
                // sorts by the key members; Take alone needs no order and is left unsorted.
                if (orderBy == null && skip.HasValue)
                    orderBy = q => AnahtaraGoreSirala(_db, q);

                if (orderBy != null)
                {
                    // Skip runs before Take, so skip 20 and top 10 return rows 21 to 30 of the
                    // ordered set; with neither value the whole ordered query is kept.
                    if (skip.HasValue && !top.HasValue)
                        dbQuery = orderBy(dbQuery).AsNoTracking().Skip<T>(skip.Value).AsQueryable();
                    else if (!skip.HasValue && top.HasValue)
                        dbQuery = orderBy(dbQuery).AsNoTracking().Take<T>(top.Value).AsQueryable();
                    else if (skip.HasValue && top.HasValue)
                    {
                        dbQuery = orderBy(dbQuery).AsNoTracking().Skip<T>(skip.Value).Take<T>(top.Value).AsQueryable();
                    }
                    else
                        dbQuery = orderBy(dbQuery).AsNoTracking().AsQueryable();

                }
                else
                {
                    if (skip.HasValue && !top.HasValue)
                        dbQuery = dbQuery.AsNoTracking().Skip<T>(skip.Value).AsQueryable();
                    else if (!skip.HasValue && top.HasValue)
                        dbQuery = dbQuery.AsNoTracking().Take<T>(top.Value).AsQueryable();
                    else if (skip.HasValue && top.HasValue)
                    {
                        dbQuery = dbQuery.AsNoTracking().Skip<T>(skip.Value).Take<T>(top.Value).AsQueryable();
                    }
                    else
                        dbQuery = dbQuery.AsNoTracking().AsQueryable();

                }



                string tableName = typeof(T).Name;

                // The paging becomes part of the generated SQL before the table name is swapped,
                // so the raw query returns only the requested page.
                string sqlQuery = InlineCapturedValues(dbQuery.AsNoTracking().AsQueryable()).ToString().Replace("[" + tableName + "]", "[" + TableName + "]");



                return _db.Database.SqlQuery<T>(sqlQuery).ToList();
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
        }

        public virtual IList<T> GetAll_AsNoTracking_Top(
            Expression<Func<T, bool>> filter = null,
            int? top = default(int?),
            int? skip = default(int?),
            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
            params Expression<Func<T, object>>[] navigationProperties)
        {
            TDB _db = new TDB();
            
            try
            {
                IQueryable<T> dbQuery = _db.Set<T>();
                
                if (filter != null)
                {
                    // AsNoTracking and AsExpandable come with the filter here too; every return
                    // below adds AsNoTracking, so the results are never tracked.
                    dbQuery = dbQuery.AsNoTracking().AsExpandable().Where(filter).AsQueryable();
                }

                //Apply eager loading
                if (navigationProperties != null)
                {
                    foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                        dbQuery = dbQuery.Include(navigationProperty);
                }

                // Same key ordering rule as in GetAll_AsNoTracking_Top_by_TableName: a skip
                // without orderBy sorts by the entity's key.
                if (orderBy == null && skip.HasValue)
                    orderBy = q => AnahtaraGoreSirala(_db, q);

                if (orderBy != null)
                {
                    if (skip.HasValue && !top.HasValue)
                        return orderBy(dbQuery).AsNoTracking().Skip<T>(skip.Value).AsQueryable().ToList();
                    if (!skip.HasValue && top.HasValue)
                        return orderBy(dbQuery).AsNoTracking().Take<T>(top.Value).AsQueryable().ToList();
                    if (skip.HasValue && top.HasValue)
                    {
                        // Example: skip 0 and top 50 give the first 50 rows of the ordered set.
                        return orderBy(dbQuery).AsNoTracking().Skip<T>(skip.Value).Take<T>(top.Value).AsQueryable().ToList();
                    }
                    else
                        return orderBy(dbQuery).AsNoTracking().AsQueryable().ToList();
                }

                if (skip.HasValue && !top.HasValue)
                    return dbQuery.AsNoTracking().Skip<T>(skip.Value).AsQueryable().ToList();
                if (!skip.HasValue && top.HasValue)
                    return dbQuery.AsNoTracking().Take<T>(top.Value).AsQueryable().ToList();
                if (skip.HasValue && top.HasValue)
                {
                    return dbQuery.AsNoTracking().Skip<T>(skip.Value).Take<T>(top.Value).AsQueryable().ToList();
                }
                else
                    return dbQuery.AsNoTracking().AsQueryable().ToList();
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
        }

        public virtual T GetSingle(Func<T, bool> where, params Expression<Func<T, object>>[] navigationProperties)
        {
            T item = null;

            TDB _db = new TDB();
            
            try
            {
                IQueryable<T> dbQuery = _db.Set<T>();

                //Apply eager loading
                foreach (Expression<Func<T, object>> navigationProperty in navigationProperties)
                    dbQuery = dbQuery.Include(navigationProperty);

                // where is a compiled delegate rather than an expression, so FirstOrDefault binds
                // to the in-memory overload: rows are read from the database and tested in the
                // process until one matches, otherwise null is returned.
                item = dbQuery.AsNoTracking()  
                                .FirstOrDefault(where);
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }

            return item;
        }

        #endregion


        #region Add/Update Functions

        public virtual T[] Add(params T[] items)
        {
            TDB _db = new TDB();
            
            try
            {
                foreach (T item in items)
                {
                    _db.Entry(item).State = EntityState.Added;
                }
                // One SaveChanges writes all items in a single transaction, so a failure on any
                // item stores none; afterwards EF has filled store-generated keys on the same
                // objects, which is why the input array is returned.
                _db.SaveChanges();

                return items;
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
        }

        /// <summary>
        /// List overload of Add with the same single save; the list returned is the one passed in.
        /// </summary>
        public List<T> Add(List<T> items)
        {
            TDB _db = new TDB();

            try
            {
                foreach (T item in items)
                {
                    _db.Entry(item).State = EntityState.Added;
                }
                _db.SaveChanges();

                return items;
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
        }


        public virtual void Update(params T[] items)
        {
            try
            {
                // The context is created inside the outer try so that its finally disposes it
                // before the catch below logs validation errors.
                TDB _db = new TDB();
                
                try
                {
                    foreach (T item in items)
                    {
                        // Modified marks every mapped property as changed, so the update writes
                        // all columns from the given object, not only the ones the caller changed.
                        _db.Entry(item).State = EntityState.Modified;
                    }
                    _db.SaveChanges();
                }
                finally
                {
                    if (_db != null)
                        ((IDisposable)_db).Dispose();
                }
            }
            catch (DbEntityValidationException dbEx)
            {
                // Each failing entity and each of its property errors goes to the debug output,
                // and throw; then rethrows the same exception with its stack intact.
                foreach (var validationErrors in dbEx.EntityValidationErrors)
                {
                    Debug.WriteLine("Entity of type \"{0}\" in state \"{1}\" has the following validation errors:",
                        validationErrors.Entry.Entity.GetType().Name, validationErrors.Entry.State);

                    foreach (var validationError in validationErrors.ValidationErrors)
                        Debug.WriteLine("- Property: \"{0}\", Error: \"{1}\"",
                            validationError.PropertyName, validationError.ErrorMessage);
                }

                throw;
            }
        }

        public virtual void Remove(params T[] items)
        {
            TDB _db = new TDB();
            try
            {
                // Deleted attaches each object and marks it for removal, and the delete is matched
                // on the object's key values.
                foreach (T item in items)
                    _db.Entry(item).State = EntityState.Deleted;

                _db.SaveChanges();
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
        }

        public void Remove(Func<T, bool> where, params Expression<Func<T, object>>[] navigationProperties)
        {
            // Finds the first match with GetSingle on one context and deletes it on a second one,
            // so finding and deleting are separate round trips.
            Remove(GetSingle(where, navigationProperties));
        }
        #endregion

        public int SorguCalistir(string sql, params SqlParameter[] parameters)
        {
            TDB _db = new TDB();
           

            try
            {
                // Runs the SQL text with the given parameters and returns the number of rows the
                // database reports as affected.
                return _db.Database.ExecuteSqlCommand(sql, parameters);
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
        }
        public IList<T> StoredProcedureCalistir(string procedureName)
        {
            TDB _db = new TDB();

            try
            {
                // The text after EXEC is sent as given, so in this overload any arguments have to
                // be written into procedureName itself, for example "Rapor 5".
                return _db.Database.SqlQuery<T>("EXEC " + procedureName).ToList();
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
            
        }


        /// <summary>
        /// A call with only a name binds to the one-argument overload above, since C# prefers the
        /// candidate that needs no default filled in; this one is reached when an array or null is
        /// passed explicitly.
        /// </summary>
        public IList<T> StoredProcedureCalistir(string procedureName, SqlParameter[] parameters = null)
        {
            TDB _db = new TDB();
            try
            {
                if (parameters == null)
                    return _db.Database.SqlQuery<T>("EXEC " + procedureName).ToList();
                
                // The SqlParameter objects reach the command but are used only if procedureName
                // refers to them, e.g. "Rapor @bas, @bit" with parameters named @bas and @bit.
                return _db.Database.SqlQuery<T>("EXEC " + procedureName, parameters).ToList();
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
        }




     
    /// <summary>
    /// Like StoredProcedureCalistir, but maps the result set onto TType, so a procedure whose
    /// columns differ from T can be read through this repository.
    /// </summary>
    public IList<TType> StoredProcedureCalistirExternal <TType>(string procedureName, SqlParameter[] parameters = null) where TType : class
    {
        TDB _db = new TDB();
        try
        {

            if (parameters == null)
                return _db.Database.SqlQuery<TType>("EXEC " + procedureName).ToList();
            return _db.Database.SqlQuery<TType>("EXEC " + procedureName, parameters).ToList();
        }
        finally
        {
            if (_db != null)
                ((IDisposable)_db).Dispose();
        }
    }



   


   
        
        public int Count_by_TableName(string TableName, Expression<Func<T, bool>> filter = null)
        {
            TDB _db = new TDB();
          
            try
            {
                IQueryable<T> dbQuery = _db.Set<T>();
                dbQuery = dbQuery.AsNoTracking().AsExpandable();

                if (filter != null)
                {
                    dbQuery = dbQuery.Where(filter);
                }

                string tableName = typeof(T).Name;

                string innerSql = InlineCapturedValues(dbQuery.AsNoTracking().AsQueryable()).ToString().Replace("[" + tableName + "]", "[" + TableName + "]");

                // The filtered SELECT becomes a derived table and is counted: SELECT ... FROM
                // [Item_Archive] ... turns into select Count(*) from (SELECT ...) as t, which
                // yields one row that First reads.
                string sql = $"select Count(*) from ({innerSql}) as t";

                return _db.Database.SqlQuery<int>(sql).First();
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }

        }

        
        private static IQueryable<T> InlineCapturedValues(IQueryable<T> query)
        {
            // Rebuilds the query on the same provider with the rewritten expression tree; nothing
            // runs until the caller enumerates it or calls ToString.
            return query.Provider.CreateQuery<T>(new CapturedValueInliner().Visit(query.Expression));
        }

        /// <summary>
        /// Orders by the entity's key members, as Entity Framework takes Skip only on sorted input.
        /// </summary>
        private static IOrderedQueryable<T> AnahtaraGoreSirala(DbContext db, IQueryable<T> query)
        {
            // a is the parameter of each key selector; the first key uses OrderBy and every later
            // one ThenBy, so a key of (A, B) yields OrderBy(a => a.A).ThenBy(a => a.B).
            var a = Expression.Parameter(typeof(T), "a");
            string yontem = "OrderBy";
            // The key members come from the EF model's metadata for T's entity set, in the order
            // the model lists them.
            foreach (var anahtar in ((IObjectContextAdapter)db).ObjectContext.CreateObjectSet<T>().EntitySet.ElementType.KeyMembers)
            {
                var sira = Expression.Property(a, anahtar.Name);
                // Queryable's OrderBy or ThenBy is called by name with T and the key's property
                // type as generic arguments, and the selector is quoted because Queryable methods
                // take expression trees.
                query = query.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), yontem, new[] { typeof(T), sira.Type }, query.Expression, Expression.Quote(Expression.Lambda(sira, a))));
                yontem = "ThenBy";
            }
            return (IOrderedQueryable<T>)query;
        }

        /// <summary>
        /// Turns a member read on a constant, which is how a captured local variable appears inside
        /// a lambda, into a constant holding its current value: x =&gt; x.Id == id with id = 5
        /// becomes x =&gt; x.Id == 5.
        /// </summary>
        private class CapturedValueInliner : ExpressionVisitor
        {
            protected override Expression VisitMember(MemberExpression node)
            {
                var visited = (MemberExpression)base.VisitMember(node);
                // IQueryable members are left untouched so a captured subquery is still translated
                // as part of the query. Other members are evaluated now by compiling and invoking
                // the member read, and the constant keeps the member's declared type so the
                // surrounding expression still type-checks.
                if (visited.Expression is ConstantExpression && !typeof(IQueryable).IsAssignableFrom(visited.Type))
                    return Expression.Constant(Expression.Lambda(visited).Compile().DynamicInvoke(), visited.Type);
                return visited;
            }
        }

        private Expression VisitParameter(ParameterExpression node)
        {
            if (node.Name == "a")
                return Expression.Parameter(node.Type ,"something_else");

            return node;
        }

        public int Count(Expression<Func<T, bool>> filter = null)
        {
            TDB _db = new TDB();
            try
            {
                IQueryable<T> dbQuery = _db.Set<T>();

                if (filter != null)
                {
                    dbQuery = dbQuery.AsNoTracking().AsExpandable().Where(filter);
                }
                // Count is translated to SQL COUNT and runs on the server, so no rows are loaded.
                return dbQuery.AsNoTracking().AsQueryable().Count();
            }
            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
        }
      


        #region New Functions 

        public T AddSingle(T item)
        {
            // Add returns the array it was given, so First is the same object, with any
            // store-generated key filled after saving.
            return Add(item).First();
        }
        public T GetId(int id)
        {
            TDB _db = new TDB();


            try
            {

                // Find checks the context's tracked entities before the database and returns null
                // when no row has the key; since the context is new, it always goes to the
                // database here.
                return _db.Set<T>().Find(id);
            }

            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
        }

       
        public async Task<T> GetAsync(int id)
        {
            TDB _db = new TDB();

            try
            {

                // Awaiting inside the try keeps the context alive until FindAsync completes;
                // returning the task without awaiting it would dispose the context while the query
                // is still running.
                return await _db.Set<T>().FindAsync(id);
            }

            finally
            {
                if (_db != null)
                    ((IDisposable)_db).Dispose();
            }
        }



        #endregion

    }
}
