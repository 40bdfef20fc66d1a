/*
 * Gives MX_001_Kasa, the entity BllKasalar also uses, base data access only.
 */
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;

namespace VelteRel.Logo.BLL.View
{
    public class Bll_MV_KASALAR:BaseDataObject<MX_001_Kasa>
    {
    }
}
