/*
 * Inherits the BaseDataObject operations for Vw_Stoklar rows, adding nothing.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL.View
{
    public class Bll_Vw_Stoklar : BaseDataObject<Vw_Stoklar>
    {
    }
}
