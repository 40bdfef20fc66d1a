/*
 * Manages MX_001_Categories rows. TumListe can put a placeholder first, and CategoriName is
 * trimmed and upper-cased on add and update. Guncelle clears the MX_001_ITEMS reference before
 * updating, and deletion goes through a predicate lookup.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System.Collections.Generic;
using System.Linq;

namespace VelteRel.BLL
{
    public class BllKategoriler : BaseDataObject<MX_001_Categories>
    {
        /// <summary>
        /// Returns a new list copied from the fetched rows. With addTumu true and five categories
        /// the result has six items, with a LogicalRef 0 'Tümü' entry at index 0.
        /// </summary>
        public List<MX_001_Categories> TumListe(bool addTumu)
        {
            var list = GetAll_AsNoTracking().ToList();
            var Clist = new List<MX_001_Categories>(list);
            if (addTumu)
                Clist.Insert(0, new MX_001_Categories() { LogicalRef = 0, CategoriName = "Tümü" });
            return Clist;
        }
        public void Ekle(MX_001_Categories item)
        {
            item.CategoriName = item.CategoriName.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_Categories item)
        {
            item.CategoriName = item.CategoriName.Trim().ToUpper();
            // MX_001_ITEMS is set to null on the passed object, so Update gets the category
            // without that reference. The caller also sees it as null afterwards.
            item.MX_001_ITEMS = null;
            Update(item);
        }
        private void Sil(MX_001_Categories item)
        {

            if (item != null)
                Remove(item);

        }
        public void Sil(System.Func<MX_001_Categories, bool> where, params System.Linq.Expressions.Expression<System.Func<MX_001_Categories, object>>[] navigationProperties)
        {
            // A predicate with no match leaves item null, which the private Sil ignores.
            var item = GetSingle(where, navigationProperties);

            Sil(item);
        }
    }
}
