/*
 * Adds MX_001_RafEtiketiListesi entries and deletes one chosen by a predicate through the
 * inherited BaseDataObject calls.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System;
using System.Linq.Expressions;

namespace VelteRel.BLL
{
    public class BllRafEtiketListesi : BaseDataObject<MX_RafEtiketiListesi>
    {
        public void Ekle(MX_RafEtiketiListesi item)
        {
            Add(item);
        }

        private void Sil(MX_RafEtiketiListesi item)
        {
            if (item != null)
            {
                Remove(item);
            }
        }
        public void Sil(Func<MX_RafEtiketiListesi, bool> where, params Expression<Func<MX_RafEtiketiListesi, object>>[] navigationProperties)
        {
            // The predicate and includes go to GetSingle, and a null result reaching the private
            // Sil is ignored rather than removed.
            Sil(GetSingle(where, navigationProperties));
        }
    }
}
