/*
 * Lists, adds, updates and removes MX_001_Saticilar rows through the base class, normalizing
 * AdiSoyadi before each write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL
{
    public class BllSaticilar : BaseDataObject<MX_001_Saticilar>
    {
        /// <summary>
        /// Loads all rows untracked; with addTumu a placeholder with LogicalRef 0 is inserted at
        /// index 0, ahead of every loaded row.
        /// </summary>
        public List<MX_001_Saticilar> TumListe(bool addTumu)
        {
            var ss = GetAll_AsNoTracking(null);
            var result = ss.ToList();
            if (addTumu)
            {
                result.Insert(0, new MX_001_Saticilar { LogicalRef = 0, AdiSoyadi = "Tümü" });
            }
            return result;
        }
        public void Ekle(MX_001_Saticilar item)
        {
            // Trims, then uppercases under the current culture, so " ab cd " is stored as "AB CD";
            // a null AdiSoyadi throws before Add.
            item.AdiSoyadi = item.AdiSoyadi.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_Saticilar item)
        {
            item.AdiSoyadi = item.AdiSoyadi.Trim().ToUpper();
            Update(item);
        }
        private void Sil(MX_001_Saticilar item)
        {
            Remove(item);
        }
        /// <summary>
        /// Finds the single row matching the predicate, with the given navigation properties
        /// loaded, and removes it.
        /// </summary>
        public void Sil(Func<MX_001_Saticilar, bool> where,
        params System.Linq.Expressions.Expression<Func<MX_001_Saticilar, object>>[] navigationProperties)
        {
            Sil(GetSingle(where, navigationProperties));
        }
    }
}
