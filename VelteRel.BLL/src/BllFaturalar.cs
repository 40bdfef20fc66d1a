/*
 * Manages MX_001_INVOICE rows and defaults ParcaliOdemeMi on add. It deletes either a given
 * instance or the first predicate match, and both paths skip null.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL
{
    public class BllFaturalar : BaseDataObject<MX_001_INVOICE>
    {
        public void Ekle(MX_001_INVOICE item)
        {
            // A null ParcaliOdemeMi becomes false before Add. Guncelle does not do this, so an
            // update keeps whatever value it is given, including null.
            item.ParcaliOdemeMi = item.ParcaliOdemeMi == null ? false : item.ParcaliOdemeMi;
            Add(item);
        }
        public void Guncelle(MX_001_INVOICE item)
        {
            Update(item);
        }
        public void Sil(MX_001_INVOICE item)
        {
            if (item!=null)
                Remove(item);
        }
        public void Sil(System.Func<MX_001_INVOICE, bool> where, params System.Linq.Expressions.Expression<System.Func<MX_001_INVOICE, object>>[] navigationProperties)
        {
            var item = GetSingle(where, navigationProperties);
            Sil(item);
        }
    }
}
