/*
 * Inherits the BaseDataObject operations for Vw_CekSenet rows, adding nothing.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL.View
{
    public class BllViewCekSenetler : BaseDataObject<Vw_CekSenet>
    {
    }
}
