/*
 * Manages MX_001_Mensei rows. TumListe returns a copy of the rows, optionally with a LogicalRef 0
 * 'Tümü' entry at index 0. Mensei is trimmed and upper-cased on add and update, and deletion
 * passes the instance to Remove.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System.Collections.Generic;
using System.Linq;

namespace VelteRel.BLL
{
    public class BllMenseiler : BaseDataObject<MX_001_Mensei>
    {
        public List<MX_001_Mensei> TumListe(bool addTumu)
        {
            var list = GetAll_AsNoTracking().ToList();
            var Clist = new List<MX_001_Mensei>(list);
            if (addTumu)
                Clist.Insert(0, new MX_001_Mensei() { LogicalRef = 0, Mensei = "Tümü" });
            return Clist;
        }
        /// <summary>
        /// Mensei must be non-null, because Trim on null throws before Add.
        /// </summary>
        public void Ekle(MX_001_Mensei item)
        {
            item.Mensei = item.Mensei.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_Mensei item)
        {
            item.Mensei = item.Mensei.Trim().ToUpper();
            Update(item);
        }
        public void Sil(MX_001_Mensei item)
        {
            Remove(item);
        }

    }
}
