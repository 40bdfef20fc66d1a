/*
 * Contract for a data store over one entity class T: filtered and ordered reads that can eagerly
 * load navigation properties, a count, a single-item lookup, and bulk add, update and remove.
 * GetAll and Count take expression-tree filters, while GetSingle and Remove-by-condition take a
 * plain delegate.
 */
namespace VelteRel.DAL
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

 public   interface IGenericDataRepository<T> where T : class
    {
        IList<T> GetAll(
            Expression<Func<T, bool>> filter = null,
            Func<System.Linq.IQueryable<T>, System.Linq.IOrderedQueryable<T>> orderBy = null,
            params Expression<Func<T, object>>[] navigationProperties);

        int Count(Expression<Func<T, bool>> filter = null);


        T GetSingle(Func<T, bool> @where, params Expression<Func<T, object>>[] navigationProperties );

        T[] Add(params T[] items);
        T AddSingle(T item);

        List<T> Add(List<T> items);

        void Update(params T[] items);

        void Remove(params T[] items);

        void Remove(Func<T, bool> @where, params Expression<Func<T, object>>[] navigationProperties);

        
    }
}
