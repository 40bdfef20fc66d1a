/*
 * Manages MX_001_Aciklamalar rows. Names are trimmed and upper-cased before Add or Update, and
 * deletion goes through a predicate lookup into a private remover that skips null. TumuGetir
 * returns the stored rows behind an extra first entry.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System.Collections.Generic;
using System.Linq;

namespace VelteRel.BLL
{
    public class BllAciklamalar : BaseDataObject<MX_001_Aciklamalar>
    {
        /// <summary>
        /// Copies the fetched rows into a new list and inserts a LogicalRef 0 entry named 'Tümü' at
        /// index 0. With three matching rows the result has four items, the placeholder first. The
        /// placeholder is built in memory only and is never passed to Add.
        /// </summary>
        public List<MX_001_Aciklamalar> TumuGetir(System.Linq.Expressions.Expression<System.Func<MX_001_Aciklamalar, bool>> filter = null)
        {
            var list = GetAll_AsNoTracking(filter, null, null).ToList();
            var Clist = new List<MX_001_Aciklamalar>(list);
            Clist.Insert(0, new MX_001_Aciklamalar() { LogicalRef = 0, Name = "Tümü" });
            return Clist;
        }
        /// <summary>
        /// Name must be non-null, because Trim throws on null before Add runs. ToUpper follows the
        /// current culture, so the stored casing can depend on the machine's culture settings.
        /// </summary>
        public void Ekle(MX_001_Aciklamalar item)
        {
            item.Name = item.Name.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_Aciklamalar item)
        {
            item.Name = item.Name.Trim().ToUpper();
            Update(item);
        }
        private void Sil(MX_001_Aciklamalar item)
        {
            if (item != null)
                Remove(item);
        }
        public void Sil(System.Func<MX_001_Aciklamalar, bool> where, params System.Linq.Expressions.Expression<System.Func<MX_001_Aciklamalar, object>>[] navigationProperties)
        {
            var item = GetSingle(where, navigationProperties);
            Sil(item);
        }
    }
}
