// Stand-in for LinqKit's Entity Framework 6 flavour (package LinqKit, not served): AsExpandable in
// namespace LinqKit. LinqKit.Core expands the PredicateBuilder/Invoke expressions when the query runs;
// Include and AsNoTracking are handed on to the wrapped Entity Framework query, so they still load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace LinqKit
{
    public static class EntityFrameworkExtensions
    {
        public static IQueryable<T> AsExpandable<T>(this IQueryable<T> query)
        {
            return query is ExpandableQuery<T> ? query : new ExpandableQuery<T>(query);
        }
    }

    /// <summary>
    /// Unlike LinqKit's Entity Framework 6 build, this query does not implement IDbAsyncEnumerable,
    /// so Entity Framework's async calls such as ToListAsync throw InvalidOperationException on it
    /// instead of running the query.
    /// </summary>
    public class ExpandableQuery<T> : IOrderedQueryable<T>
    {
        private readonly IQueryable<T> inner;
        private readonly ExpandableQueryProvider provider;

        internal ExpandableQuery(IQueryable<T> inner)
        {
            this.inner = inner;
            provider = new ExpandableQueryProvider(inner.Provider);
        }

        public Type ElementType => typeof(T);
        public Expression Expression => inner.Expression;
        public IQueryProvider Provider => provider;
        public IEnumerator<T> GetEnumerator() => inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public override string ToString() => inner.ToString();

        // Entity Framework's Include and AsNoTracking extensions look these methods up on the query.
        public IQueryable<T> Include(string path) => new ExpandableQuery<T>((IQueryable<T>)QueryableExtensions.Include((IQueryable)inner, path));
        public IQueryable<T> AsNoTracking() => new ExpandableQuery<T>((IQueryable<T>)QueryableExtensions.AsNoTracking((IQueryable)inner));
    }

    internal class ExpandableQueryProvider : IQueryProvider
    {
        private readonly IQueryProvider inner;

        internal ExpandableQueryProvider(IQueryProvider inner)
        {
            this.inner = inner;
        }

        public IQueryable<TElement> CreateQuery<TElement>(Expression expression)
            => new ExpandableQuery<TElement>(inner.CreateQuery<TElement>(expression.Expand()));

        public IQueryable CreateQuery(Expression expression)
        {
            var type = expression.Type.GetInterfaces().Concat(new[] { expression.Type })
                .First(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IQueryable<>)).GetGenericArguments()[0];
            return (IQueryable)GetType().GetMethods().First(m => m.Name == "CreateQuery" && m.IsGenericMethod)
                .MakeGenericMethod(type).Invoke(this, new object[] { expression });
        }

        public TResult Execute<TResult>(Expression expression) => inner.Execute<TResult>(expression.Expand());
        public object Execute(Expression expression) => inner.Execute(expression.Expand());
    }
}
