/*
 * Manages MX_CLCARDGRUP groups. TumListe can prepend an unsaved placeholder, names are trimmed and
 * upper-cased, Guncelle clears the MX_001_CLCARD reference first, and deletion looks up the first
 * predicate match.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System.Collections.Generic;
using System.Linq;

namespace VelteRel.BLL
{
    public class BllCariGruplari : BaseDataObject<MX_CLCARDGRUP>
    {
        /// <summary>
        /// With addTumu false, the fetched rows are returned as a copy. With addTumu true, a
        /// LogicalRef 0 group named 'Tümü' is inserted at index 0, so two stored groups become a
        /// three-item list.
        /// </summary>
        public List<MX_CLCARDGRUP> TumListe(bool addTumu)
        {
            var list = GetAll_AsNoTracking().ToList();
            var Clist = new List<MX_CLCARDGRUP>(list);
            if (addTumu)
                Clist.Insert(0, new MX_CLCARDGRUP() { LogicalRef = 0, Adi = "Tümü" });
            return Clist;
        }
        public void Ekle(MX_CLCARDGRUP item)
        {
            item.Adi = item.Adi.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_CLCARDGRUP item)
        {
            item.Adi = item.Adi.Trim().ToUpper();
            // Clears the MX_001_CLCARD reference on the caller's own object before Update, so
            // Update receives the group without it. The caller's instance keeps the null
            // afterwards.
            item.MX_001_CLCARD = null;
            Update(item);
        }
        private void Sil(MX_CLCARDGRUP item)
        {
            if (item != null)
                Remove(item);
        }
        public void Sil(System.Func<MX_CLCARDGRUP, bool> where, params System.Linq.Expressions.Expression<System.Func<MX_CLCARDGRUP, object>>[] navigationProperties)
        {
            var item = GetSingle(where, navigationProperties);
            Sil(item);
        }
    }
}
