/*
 * Manages MX_001_VatGroup rows, trimming and upper-casing both VatName and VatBarcode before add
 * and update. Deletion passes the instance to Remove.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL
{
    public class BllKdvGruplari : BaseDataObject<MX_001_VatGroup>
    {
        public void Ekle(MX_001_VatGroup item)
        {
            // Both VatName and VatBarcode must be non-null; a null in either one throws before
            // Add.
            item.VatName = item.VatName.Trim().ToUpper();
            item.VatBarcode = item.VatBarcode.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_VatGroup item)
        {
            item.VatName = item.VatName.Trim().ToUpper();
            item.VatBarcode = item.VatBarcode.Trim().ToUpper();
            Update(item);
        }
        public void Sil(MX_001_VatGroup item)
        {
            Remove(item);
        }
    }
}
