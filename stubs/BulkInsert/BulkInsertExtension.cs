// Stand-in for EntityFramework.BulkInsert-ef6 (not served): BulkInsert writes the rows through the
// context itself, so it joins the caller's TransactionScope like the real package does.
using System.Collections.Generic;
using System.Data.Entity;

namespace EntityFramework.BulkInsert.Extensions
{
    public static class BulkInsertExtension
    {
        public static void BulkInsert<T>(this DbContext context, IEnumerable<T> entities) where T : class
        {
            context.Set<T>().AddRange(entities);
            context.SaveChanges();
        }
    }
}
