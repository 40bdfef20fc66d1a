/*
 * Adds, updates and deletes MX_001_STLINE movements through the inherited calls, and both delete
 * paths end in a null-guarded Remove.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System;
using System.Linq.Expressions;

namespace VelteRel.BLL
{
    public class BllStokHareketleri : BaseDataObject<MX_001_STLINE>
    {
        public void Ekle(MX_001_STLINE item)
        {
            Add(item);
        }
        public void Guncelle(MX_001_STLINE item)
        {
            Update(item);
        }

        public void Sil(MX_001_STLINE item)
        {
            if (item != null)
            {
                Remove(item);
            }
        }
        public void Sil(Func<MX_001_STLINE, bool> where, params Expression<Func<MX_001_STLINE, object>>[] navigationProperties)
        {
            // This resolves to the public entity overload, so a null GetSingle result is skipped
            // rather than removed.
            Sil(GetSingle(where, navigationProperties));
        }
    }
}
