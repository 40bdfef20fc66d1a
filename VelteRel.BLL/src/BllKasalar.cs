/*
 * Manages MX_001_Kasa rows. TumListe returns a copy of the rows with an optional placeholder
 * first, Ekle and Guncelle trim and upper-case Name, and deletion removes the first predicate
 * match if there is one.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System.Collections.Generic;
using System.Linq;

namespace VelteRel.BLL
{
    public class BllKasalar : BaseDataObject<MX_001_Kasa>
    {

        /// <summary>
        /// With addTumu true, a LogicalRef 0 entry named 'Tümü' is inserted at index 0. It exists
        /// in memory only and is not passed to Add. With no stored rows, the list holds just the
        /// placeholder.
        /// </summary>
        public List<MX_001_Kasa> TumListe(bool addTumu)
        {
            var list = GetAll_AsNoTracking().ToList();
            var Clist = new List<MX_001_Kasa>(list);
            if (addTumu)
                Clist.Insert(0, new MX_001_Kasa() { LogicalRef = 0, Name = "Tümü" });
            return Clist;
        }

        /// <summary>
        /// Name must be non-null, because Trim throws before Add is reached.
        /// </summary>
        public void Ekle(MX_001_Kasa item)
        {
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
            if (item != null)
                Remove(item);
        }
        public void Sil(System.Func<MX_001_Kasa, bool> where, params System.Linq.Expressions.Expression<System.Func<MX_001_Kasa, object>>[] navigationProperties)
        {
            var item = GetSingle(where, navigationProperties);
            Sil(item);
        }

    }
}
