/*
 * Inherits the BaseDataObject operations for Vw_Cariler rows, adding nothing.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL.View
{
    public class Bll_Vw_Cariler : BaseDataObject<Vw_Cariler>
    {
    }
}
