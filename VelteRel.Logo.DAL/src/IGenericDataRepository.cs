/*
 * Generic data-access contract over a class entity T. Queries return a list, a count or one item;
 * writes add, update or remove items. Adding comes in array, single-item and List forms, each
 * returning the same shape it takes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace VelteRel.Logo.DAL
{
    public interface IGenericDataRepository<T> where T : class
    {
        IList<T> GetAll (Expression<Func<T, bool>> filter = null,
                            Func<IQueryable<T>, IOrderedQueryable<T>> orderBy = null,
                            params Expression<Func<T, object>>[] navigationProperties);

        int Count (Expression<Func<T, bool>> filter = null);

        /// <summary>
        /// The where argument is a delegate, not an expression tree like GetAll's filter, so it
        /// can't be inspected as a query expression; the same holds for the Remove overload below.
        /// </summary>
        T GetSingle (Func<T, bool> where,
                    params Expression<Func<T, object>>[] navigationProperties);

        T[] Add (params T[] items);

        T AddSingle(T item);

        List<T> Add (List<T> items);

        void Update (params T[] items);

        void Remove (params T[] items);

        void Remove (Func<T, bool> where,
                    params Expression<Func<T, object>>[] navigationProperties);
    }
}
