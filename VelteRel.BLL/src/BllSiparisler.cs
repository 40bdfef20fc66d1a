/*
 * Adds and updates MX_001_ORFICHE headers through the inherited calls and deletes the one a
 * predicate selects.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System;
using System.Linq.Expressions;

namespace VelteRel.BLL
{
    public class BllSiparisler : BaseDataObject<MX_001_ORFICHE>
    {
        public void Ekle(MX_001_ORFICHE item)
        {
            Add(item);
        }

        public void Guncelle(MX_001_ORFICHE item)
        {
            Update(item);
        }

        private void Sil(MX_001_ORFICHE item)
        {
            Remove(item);
        }
        public void Sil(Func<MX_001_ORFICHE, bool> where, params Expression<Func<MX_001_ORFICHE, object>>[] navigationProperties)
        {
            // The GetSingle result goes to the private Sil, which removes it without a null check.
            Sil(GetSingle(where, navigationProperties));
        }

    }
}
