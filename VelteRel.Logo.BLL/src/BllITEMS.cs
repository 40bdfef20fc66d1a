/*
 * Saves the ItemRef, IsTerazi and PLU values of an MV_001_URUNLISTESI row into MX_001_ITEMS,
 * adding or updating through the base class.
 */
using VelteRel.Logo.DAL;
using System.Linq.Expressions;
using VelteRel.Logo.BLL.Base;
namespace VelteRel.Logo.BLL
{
    public class BllItems : BaseDataObject<MX_001_ITEMS>
    {
        public void EkleGuncelle(MV_001_URUNLISTESI urun)
        {
            // With no ItemsLogicalRef the product has no settings row yet, so one is added;
            // otherwise the row whose ItemRef matches LOGICALREF is overwritten.
            if (!urun.ItemsLogicalRef.HasValue)
            {
                MX_001_ITEMS x = new MX_001_ITEMS();
                x.ItemRef = urun.LOGICALREF;
                x.IsTerazi = urun.IsTerazi;
                x.PLU = urun.PLU;
                Add(x);
            }
            else
            {
                var item = FirstorDefault(a => a.ItemRef == urun.LOGICALREF);
                item.IsTerazi = urun.IsTerazi;
                item.ItemRef = urun.LOGICALREF;
                item.PLU = urun.PLU;
                Update(item);
            }


        }
    }
}
