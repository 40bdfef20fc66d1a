// ReSharper disable once CheckNamespace
using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using System.Text;

namespace VelteRel.Logo.DAL
{
    public static class IQueryableExtensions
    {
        public static string ToTraceQuery<T>(this IQueryable<T> query)
        {
            var objectQuery = GetQueryFromQueryable<T>(query);
            var traceStr = objectQuery.ToTraceString();
            foreach (var p in objectQuery.Parameters)
            {
                var pattern = $"@{p.Name}";
                var replaceTo = p.Value == null ? "NULL" : $"'{p.Value.ToString()}'";
                traceStr = traceStr.Replace(pattern, replaceTo);
            }
            return traceStr;
        }

        /// <summary>
        /// Get debug view of LINQ to Entities query.
        /// Returned string has SQL query finished with its parameters.
        /// </summary>
        /// <typeparam name="T">Entity type</typeparam>
        /// <param name="query">IQueryable object which contains info about LINQ to Entities query.</param>
        /// <returns>String with SQL formatted query and query parameters.</returns>
        public static String ToTraceString<T>(IQueryable<T> query) {

            // get the IQueryable internal query
            FieldInfo internalQueryField =
              query.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(f => f.Name.Equals("_internalQuery"));
            object internalQuery = internalQueryField.GetValue(query);

            // get the ObjectQuery field
            FieldInfo objectQueryField = internalQuery.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(f => f.Name.Equals("_objectQuery"));
            ObjectQuery<T> objectQuery = objectQueryField.GetValue(internalQuery) as ObjectQuery<T>;

            return ToTraceStringWithParameters<T>(objectQuery);
        }

        /// <summary>
        /// Get debug view of ObjectQuery{T} object with translated SQL code and its parameters.
        /// </summary>
        /// <typeparam name="T">Class of entity which is in ObjectQuery{} object.</typeparam>
        /// <param name="query">ObjectQuery{} object which contains info about batabase query.</param>
        /// <returns>String with SQL formatted query and query parameters.</returns>
        public static String ToTraceStringWithParameters<T>(ObjectQuery<T> query) {

            StringBuilder sb = new StringBuilder();
            string str = "" + query.ToTraceString() + Environment.NewLine;
            foreach (var p in query.Parameters) {
                str += p.Name + " [" + p.ParameterType.FullName + "] = " + p.Value + "\n";
            }
            return str;
        }
        // get the ObjectQuery
        private static ObjectQuery<T> GetQueryFromQueryable<T>(IQueryable<T> query)
        {

            FieldInfo internalQueryField =
              query.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
            .FirstOrDefault(
              f => f.Name.Equals("_internalQuery"));
            object internalQuery = internalQueryField.GetValue(query);

            // get the ObjectQuery field
            FieldInfo objectQueryField = internalQuery.GetType().GetFields(
              BindingFlags.NonPublic | BindingFlags.Instance)
            .FirstOrDefault(f => f.Name.Equals("_objectQuery"));
            ObjectQuery<T> objectQuery = objectQueryField.GetValue(internalQuery) as ObjectQuery<T>;
            return objectQuery;
        }
    }
}
