/*
 * Handles MX_001_BANKLINE rows. Rows are added unchanged and deleted in two ways: the first row a
 * predicate matches, or every row a filter returns. No update method is exposed.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System.Linq;

namespace VelteRel.BLL
{
    public class BllBankaHareketleri : BaseDataObject<MX_001_BANKLINE>
    {
        public void Ekle(MX_001_BANKLINE item)
        {
            Add(item);
        }
        private void Sil(MX_001_BANKLINE item)
        {
            if (item != null)
                Remove(item);
        }
        /// <summary>
        /// The private overload skips a null from GetSingle, so a predicate that matches nothing
        /// deletes nothing rather than passing null to Remove.
        /// </summary>
        public void Sil(System.Func<MX_001_BANKLINE, bool> where, params System.Linq.Expressions.Expression<System.Func<MX_001_BANKLINE, object>>[] navigationProperties)
        {
            var item = GetSingle(where, navigationProperties);
            Sil(item);
        }
        /// <summary>
        /// Fetches the matching rows with GetAll_AsNoTracking, with no ordering argument, and
        /// removes them all in a single Remove call over the array.
        /// </summary>
        public void MultiSil(System.Linq.Expressions.Expression<System.Func<MX_001_BANKLINE, bool>> filter = null, params System.Linq.Expressions.Expression<System.Func<MX_001_BANKLINE, object>>[] navigationProperties)
        {
            var list = GetAll_AsNoTracking(filter, null, navigationProperties);
            Remove(list.ToArray());
        }
    }
}
