/*
 * Manages MX_001_ITEMS cards, trimming and uppercasing Name before insert or update, and deletes
 * the card a predicate selects.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System;
using System.Linq.Expressions;

namespace VelteRel.BLL
{
    public class BllStokKartlari : BaseDataObject<MX_001_ITEMS>
    {
        public void Ekle(MX_001_ITEMS item)
        {
            // Name must be non-null; " vida " is stored as "VIDA", or as "VİDA" under a Turkish
            // culture.
            item.Name = item.Name.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_ITEMS item)
        {
            item.Name = item.Name.Trim().ToUpper();
            this.Update(item);

        }

        private void Sil(MX_001_ITEMS item)
        {
            Remove(item);
        }
        public void Sil(Func<MX_001_ITEMS, bool> where, params Expression<Func<MX_001_ITEMS, object>>[] navigationProperties)
        {
            Sil(GetSingle(where, navigationProperties));
        }
    }
}
