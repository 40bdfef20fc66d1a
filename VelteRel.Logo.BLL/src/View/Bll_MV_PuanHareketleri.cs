/*
 * Exposes MV_001_PuanHareketleri rows through the base class's data access, adding nothing.
 */
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL.View
{
    public class Bll_MV_PuanHareketleri : BaseDataObject<MV_001_PuanHareketleri>
    {
    }
}
