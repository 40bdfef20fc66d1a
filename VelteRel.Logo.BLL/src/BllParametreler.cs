/*
 * Passes parameter records straight to the base Add and Update, with no null check or trimming, so
 * values are saved exactly as given.
 */
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL
{
    /// <summary>
    /// Parameter records, stored as given.
    /// </summary>
    public class BllParametreler : BaseDataObject<MX_Parameters>
    {
        public void Ekle(MX_Parameters item)
        {
            Add(item);
        }
        public void Guncelle(MX_Parameters item)
        {
            Update(item);
        }
    }
}
