/*
 * Manages MX_001_Bank rows, trimming and upper-casing Name on both add and update, and deletes the
 * first row a predicate matches.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL
{
    public class BllBankalar : BaseDataObject<MX_001_Bank>
    {
        /// <summary>
        /// A null Name throws before Add. A name of ' central ' is stored as 'CENTRAL'.
        /// </summary>
        public void Ekle(MX_001_Bank item)
        {
            item.Name = item.Name.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_Bank item)
        {
            item.Name = item.Name.Trim().ToUpper();
            Update(item);
        }
        private void Sil(MX_001_Bank item)
        {
            if (item != null)
                Remove(item);
        }
        /// <summary>
        /// Removes nothing when GetSingle yields null.
        /// </summary>
        public void Sil(System.Func<MX_001_Bank, bool> where, params System.Linq.Expressions.Expression<System.Func<MX_001_Bank, object>>[] navigationProperties)
        {
            var item = GetSingle(where, navigationProperties);
            Sil(item);
        }
    }
}
