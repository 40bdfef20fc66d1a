/*
 * Exposes MV_001_URUNLISTESI rows through the base class's data access, adding nothing.
 */
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL
{
    public class Bll_MV_URUNLISTESI:BaseDataObject<MV_001_URUNLISTESI>
    {
    }
}
