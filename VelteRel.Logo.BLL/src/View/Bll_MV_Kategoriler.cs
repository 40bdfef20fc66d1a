/*
 * Lists every MV_001_KATEGORILER row untracked and, when asked, puts a placeholder row first.
 */
using System.Collections.Generic;
using System.Linq;
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL.View
{
    public class Bll_MV_Kategoriler : BaseDataObject<MV_001_KATEGORILER>
    {
        public List<MV_001_KATEGORILER> TumListe(bool addTumu)
        {
            var ss = GetAll_AsNoTracking(null);
            var result = ss.ToList();
            if (addTumu)
            {
                // The placeholder has LOGICALREF 0 and goes to index 0, so 5 rows become 6.
                result.Insert(0, new MV_001_KATEGORILER { LOGICALREF = 0, CategoriName= "Tümü" });
            }
            return result;
        }
    }
}
