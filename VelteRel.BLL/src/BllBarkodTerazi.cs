/*
 * Exposes MX_001_BarTerazi only through BaseDataObject's inherited members and adds nothing of its
 * own.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL
{

    public class BllBarkodTerazi : BaseDataObject<MX_001_BarTerazi>
    {
    }
}
