/*
 * Manages MX_001_CLCARD cards, trimming and upper-casing Definition_ before add and update.
 * Deletion by predicate goes through a private overload that ignores null.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL
{
    public class BllCariKartlar : BaseDataObject<MX_001_CLCARD>
    {
        public void Ekle(MX_001_CLCARD item)
        {
            // Definition_ must be non-null, otherwise Trim throws and nothing is added.
            item.Definition_ = item.Definition_.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_CLCARD item)
        {
            item.Definition_ = item.Definition_.Trim().ToUpper();
            Update(item);
        }
        private void Sil(MX_001_CLCARD item)
        {
            if (item != null)
                Remove(item);
        }
        public void Sil(System.Func<MX_001_CLCARD, bool> where, params System.Linq.Expressions.Expression<System.Func<MX_001_CLCARD, object>>[] navigationProperties)
        {
            var item = GetSingle(where, navigationProperties);
            Sil(item);
        }
    }
}
