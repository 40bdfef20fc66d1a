/*
 * Inherits the BaseDataObject operations for Vw_Stoklar_Fiyat_Analizi rows, adding nothing.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL.View
{
    public class Bll_Vw_Stok_Fiyat_Analizi : BaseDataObject<Vw_Stoklar_Fiyat_Analizi>
    {
    }
}
