/*
 * Inherits the BaseDataObject operations for Vw_Bankalar rows, adding nothing.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL.View
{
    public class Bll_Vw_Bankalar : BaseDataObject<Vw_Bankalar>
    {
    }
}
