/*
 * Manages MX_BarkodSablon templates. SablonAdi is trimmed and upper-cased before add and update,
 * and deletion by predicate goes through a private overload that skips null.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL
{
    public class BllBarkodSablon : BaseDataObject<MX_BarkodSablon>
    {
        /// <summary>
        /// SablonAdi must be non-null. Under English culture ' etiket a ' becomes 'ETIKET A', but
        /// under Turkish culture it becomes 'ETİKET A'.
        /// </summary>
        public void Ekle(MX_BarkodSablon item)
        {
            item.SablonAdi = item.SablonAdi.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_BarkodSablon item)
        {
            item.SablonAdi = item.SablonAdi.Trim().ToUpper();
            Update(item);
        }
        private void Sil(MX_BarkodSablon item)
        {
            if (item != null)
                Remove(item);
        }
        public void Sil(System.Func<MX_BarkodSablon, bool> where, params System.Linq.Expressions.Expression<System.Func<MX_BarkodSablon, object>>[] navigationProperties)
        {
            var item = GetSingle(where, navigationProperties);
            Sil(item);
        }


    }
}
