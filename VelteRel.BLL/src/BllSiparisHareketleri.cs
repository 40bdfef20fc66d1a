/*
 * Adds, updates and deletes MX_001_ORFLINE lines through the inherited calls, deleting either a
 * given entity or one found by predicate.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System;
using System.Linq.Expressions;

namespace VelteRel.BLL
{
    public class BllSiparisHareketleri : BaseDataObject<MX_001_ORFLINE>
    {
        public void Ekle(MX_001_ORFLINE item)
        {
            Add(item);
        }
        public void Guncelle(MX_001_ORFLINE item)
        {
            Update(item);
        }

        public void Sil(MX_001_ORFLINE item)
        {

            Remove(item);
        }
        public void Sil(Func<MX_001_ORFLINE, bool> where, params Expression<Func<MX_001_ORFLINE, object>>[] navigationProperties)
        {
            // This resolves to the public entity overload, which hands the GetSingle result to
            // Remove.
            Sil(GetSingle(where, navigationProperties));
        }
    }
}
