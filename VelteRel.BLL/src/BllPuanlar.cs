/*
 * Adds MX_001_Puan entities and deletes one chosen by a predicate through the inherited calls.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System;
using System.Linq.Expressions;

namespace VelteRel.BLL
{
    public class BllPuanlar : BaseDataObject<MX_001_Puan>
    {
        public void Ekle(MX_001_Puan item)
        {
            Add(item);
        }

        private void Sil(MX_001_Puan item)
        {
            if (item != null)
            {
                Remove(item);
            }
        }
        public void Sil(Func<MX_001_Puan, bool> where, params Expression<Func<MX_001_Puan, object>>[] navigationProperties)
        {
            // Whatever GetSingle returns for the predicate goes to the private overload, which
            // skips Remove on null.
            Sil(GetSingle(where, navigationProperties));
        }
    }
}
