/*
 * Passes MX_001_BARCODE items straight to the base Add, Update and Remove, with no normalization
 * and no lookup step.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL
{

    public class BllBarcode : BaseDataObject<MX_001_BARCODE>
    {
        public void Ekle(MX_001_BARCODE item)
        {
            Add(item);
        }
        public void Guncelle(MX_001_BARCODE item)
        {
            Update(item);
        }
        public void Sil(MX_001_BARCODE item)
        {
            Remove(item);
        }

    }
}
