/*
 * Stores MX_SmsSablon templates with SablonAdi trimmed and uppercased on insert and update, and
 * deletes one template chosen by predicate.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System;
using System.Linq.Expressions;

namespace VelteRel.BLL
{
    public class BllSmsSablon : BaseDataObject<MX_SmsSablon>
    {

        public void Ekle(MX_SmsSablon item)
        {

            // SablonAdi must be non-null, since Trim is called on it before Add.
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
        public void Sil(Func<MX_SmsSablon, bool> where, params Expression<Func<MX_SmsSablon, object>>[] navigationProperties)
        {
            Sil(GetSingle(where, navigationProperties));
        }
    }
}
