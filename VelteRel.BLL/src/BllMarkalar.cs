/*
 * Manages MX_001_Mark records over the inherited BaseDataObject calls. TumListe returns an
 * untracked list, optionally led by a placeholder row, and the write methods normalise MarkName
 * first.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace VelteRel.BLL
{
    public class BllMarkalar : BaseDataObject<MX_001_Mark>
    {
        public List<MX_001_Mark> TumListe(bool addTumu)
        {
            IList<MX_001_Mark> markalar = GetAll_AsNoTracking();
            var list = new List<MX_001_Mark>(markalar);
            if (addTumu == true)
            {
                // The placeholder has LogicalRef 0 and sits at index 0 of the copy only, so three
                // stored marks yield four entries and nothing extra is saved.
                list.Insert(0, new MX_001_Mark() { LogicalRef = 0, MarkName = "Tümü" });
            }

            return list;
        }

        /// <summary>
        /// UPPERCASE OLACAK
        /// </summary>
        /// <param name="item"></param>
        public void Ekle(MX_001_Mark item)
        {

            // MarkName must be non-null, and ToUpper uses the current culture.
            item.MarkName = item.MarkName.Trim().ToUpper();
            this.Add(item);

        }

        /// <summary>
        /// UPPERCASE OLACAK
        /// </summary>
        /// <param name="item"></param>
        public void Guncelle(MX_001_Mark item)
        {
            item.MarkName = item.MarkName.Trim().ToUpper();
            this.Update(item);

        }

        public void Sil(MX_001_Mark item)
        {

            this.Remove(item);
        }
    }
}
