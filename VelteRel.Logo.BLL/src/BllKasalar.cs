/*
 * Lists, adds, updates and removes MX_001_Kasa rows through the base class, trimming and
 * uppercasing Name before each write.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL
{
    public class BllKasalar : BaseDataObject<MX_001_Kasa>
    {

        /// <summary>
        /// Loads every row untracked; with addTumu a placeholder with LogicalRef 0 goes to index 0,
        /// so 3 loaded rows give 4.
        /// </summary>
        public List<MX_001_Kasa> TumListe(bool addTumu)
        {
            var ss = GetAll_AsNoTracking(null);
            var result = ss.ToList();
            if (addTumu)
            {
                result.Insert(0, new MX_001_Kasa { LogicalRef = 0, Name = "Tümü" });
            }
            return result;
        }
        public void Ekle(MX_001_Kasa item)
        {
            // Uses current-culture ToUpper, so " kasa 1 " is stored as "KASA 1"; a null Name
            // throws before Add.
            item.Name = item.Name.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_Kasa item)
        {
            item.Name = item.Name.Trim().ToUpper();
            Update(item);
        }
        private void Sil(MX_001_Kasa item)
        {
            Remove(item);
        }
        /// <summary>
        /// Looks the row up with GetSingle, loading the given navigation properties, then removes
        /// it.
        /// </summary>
        public void Sil(Func<MX_001_Kasa, bool> where,
        params System.Linq.Expressions.Expression<Func<MX_001_Kasa, object>>[] navigationProperties)
        {
            Sil(GetSingle(where, navigationProperties));
        }
    }
}
