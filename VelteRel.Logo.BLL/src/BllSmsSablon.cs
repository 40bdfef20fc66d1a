/*
 * Adds, updates and removes MX_SmsSablon rows through the base class, storing SablonAdi trimmed
 * and uppercased.
 */
using System;
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL
{
    public class BllSmsSablon : BaseDataObject<MX_SmsSablon>
    {
        public void Ekle(MX_SmsSablon item)
        {
            // Add and update normalize the same way, so " abc " and "ABC" end up equal; a null
            // SablonAdi throws.
            item.SablonAdi = item.SablonAdi.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_SmsSablon item)
        {
            item.SablonAdi = item.SablonAdi.Trim().ToUpper();
            Update(item);
        }
        private void Sil(MX_SmsSablon item)
        {
            Remove(item);
        }
        /// <summary>
        /// Removes the row GetSingle finds for the predicate.
        /// </summary>
        public void Sil(Func<MX_SmsSablon, bool> where,
        params System.Linq.Expressions.Expression<Func<MX_SmsSablon, object>>[] navigationProperties)
        {
            Sil(GetSingle(where, navigationProperties));
        }
    }
}
