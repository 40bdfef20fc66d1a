/*
 * Inherits the BaseDataObject operations for Vw_Kasalar rows, adding nothing.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL.View
{
    public class Bll_Vw_Kasalar : BaseDataObject<Vw_Kasalar>
    {
    }
}
