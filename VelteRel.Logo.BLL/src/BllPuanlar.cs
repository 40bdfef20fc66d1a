/*
 * Adds MX_001_Puan rows unchanged and removes the row a predicate picks, all through the base
 * class.
 */
using System;
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL
{
    public class BllPuanlar : BaseDataObject<MX_001_Puan>
    {
        public void Ekle(MX_001_Puan item)
        {
            Add(item);
        }
        private void Sil(MX_001_Puan item)
        {
            // When GetSingle yields null, no row is removed.
            if (item != null)
                Remove(item);
        }
        public void Sil(Func<MX_001_Puan, bool> where,
        params System.Linq.Expressions.Expression<Func<MX_001_Puan, object>>[] navigationProperties)
        {
            Sil(GetSingle(where, navigationProperties));
        }
    }
}
