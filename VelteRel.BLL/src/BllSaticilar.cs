/*
 * Manages MX_001_Saticilar records. TumListe copies an untracked list of all rows, optionally led
 * by a placeholder, the write methods trim and uppercase AdiSoyadi, and deletion looks up one row
 * by predicate before removing it.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace VelteRel.BLL
{
    public class BllSaticilar : BaseDataObject<MX_001_Saticilar>
    {
        public List<MX_001_Saticilar> TumListe(bool addTumu)
        {
            IList<MX_001_Saticilar> saticilar = GetAll_AsNoTracking();
            var list = new List<MX_001_Saticilar>(saticilar);
            if (addTumu == true)
            {
                // The placeholder has LogicalRef 0 at index 0 and is added to the copy only, never
                // stored.
                list.Insert(0, new MX_001_Saticilar() { LogicalRef = 0, AdiSoyadi = "Tümü" });
            }

            return list;
        }

        /// <summary>
        /// UPPERCASE OLACAK
        /// </summary>
        /// <param name="item"></param>
        public void Ekle(MX_001_Saticilar item)
        {

            // AdiSoyadi must be non-null; under a Turkish current culture " kiraz " is stored as
            // "KİRAZ".
            item.AdiSoyadi = item.AdiSoyadi.Trim().ToUpper();
            this.Add(item);

        }

        /// <summary>
        /// UPPERCASE OLACAK
        /// </summary>
        /// <param name="item"></param>
        public void Guncelle(MX_001_Saticilar item)
        {
            item.AdiSoyadi = item.AdiSoyadi.Trim().ToUpper();
            this.Update(item);

        }

        private void Sil(MX_001_Saticilar item)
        {

            this.Remove(item);
        }

        public void Sil(Func<MX_001_Saticilar, bool> where, params Expression<Func<MX_001_Saticilar, object>>[] navigationProperties)
        {
            // The GetSingle result is handed on to Remove with no null check in between.
            Sil(GetSingle(where, navigationProperties));
        }
    }
}
