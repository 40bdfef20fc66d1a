/*
 * Manages MX_001_Birim units, trimming and upper-casing BirimName on add and update. Deletion
 * takes the instance and passes it directly to Remove.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL
{
    public class BllBirimler : BaseDataObject<MX_001_Birim>
    {
        public void Ekle(MX_001_Birim item)
        {
            item.BirimName = item.BirimName.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_Birim item)
        {
            item.BirimName = item.BirimName.Trim().ToUpper();
            Update(item);
        }
        public void Sil(MX_001_Birim item)
        {
            Remove(item);
        }

    }
}
