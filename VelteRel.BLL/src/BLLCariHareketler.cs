/*
 * Wraps the base data object for MX_001_CLFLINE rows. It adds, updates, and deletes in three ways:
 * by instance, by the first row a predicate matches, or by every row a filter expression returns.
 * Deleting by predicate goes through the public instance overload, whose null check turns a
 * missing match into a no-op.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System.Linq;

namespace VelteRel.BLL
{
    public class BLLCariHareketler : BaseDataObject<MX_001_CLFLINE>
    {
        public void Ekle(MX_001_CLFLINE item)
        {
            Add(item);
        }
        public void Guncelle(MX_001_CLFLINE item)
        {
            Update(item);
        }
        public void Sil(MX_001_CLFLINE item)
        {
            if (item != null)
                Remove(item);
        }

        /// <summary>
        /// The predicate is a plain Func, not an expression. GetSingle's result goes to Sil(item),
        /// so a null result removes nothing.
        /// </summary>
        public void Sil(System.Func<MX_001_CLFLINE, bool> where, params System.Linq.Expressions.Expression<System.Func<MX_001_CLFLINE, object>>[] navigationProperties)
        {
            var item = GetSingle(where, navigationProperties);
            Sil(item);
        }

        /// <summary>
        /// Rows are fetched with GetAll_AsNoTracking using the filter and navigation properties,
        /// then handed to Remove as one array. When nothing matches, the array is empty.
        /// </summary>
        public void MultiSil(System.Linq.Expressions.Expression<System.Func<MX_001_CLFLINE, bool>> filter = null, params System.Linq.Expressions.Expression<System.Func<MX_001_CLFLINE, object>>[] navigationProperties)
        {
            var list = GetAll_AsNoTracking(filter, null, navigationProperties);
            Remove(list.ToArray());
        }
    }
}
