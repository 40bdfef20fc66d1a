/*
 * Handles MX_001_KSLINES rows. It adds them unchanged, deletes the first row matching a predicate,
 * or deletes every row returned for a filter expression. The single delete goes through a private
 * overload that skips null.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System.Linq;

namespace VelteRel.BLL
{
    public class BllKasaHareketleri : BaseDataObject<MX_001_KSLINES>
   {
        public void Ekle(MX_001_KSLINES item)
        {
            Add(item);
        }
        private void Sil(MX_001_KSLINES item)
        {
            if (item != null)
                Remove(item);
        }
        /// <summary>
        /// Here where is a Func, while MultiSil's filter is an Expression. A null from GetSingle
        /// deletes nothing.
        /// </summary>
        public void Sil(System.Func<MX_001_KSLINES, bool> where, params System.Linq.Expressions.Expression<System.Func<MX_001_KSLINES, object>>[] navigationProperties)
        {
            var item = GetSingle(where, navigationProperties);
            Sil(item);
        }
        /// <summary>
        /// Everything GetAll_AsNoTracking returns for the filter goes to Remove in one array call.
        /// </summary>
        public void MultiSil(System.Linq.Expressions.Expression<System.Func<MX_001_KSLINES, bool>> filter = null, params System.Linq.Expressions.Expression<System.Func<MX_001_KSLINES, object>>[] navigationProperties)
        {
            var list = GetAll_AsNoTracking(filter, null, navigationProperties);
            Remove(list.ToArray());
        }
    }
}
