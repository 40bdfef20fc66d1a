/*
 * Manages MX_001_SLSMAN users, trimming and upper-casing Name before add and update, and deletes
 * by instance. Because Name is passed on upper-cased, it fits exact, case-sensitive comparisons
 * such as the one in BllLog.LogEkle.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL
{
    public class BllKullanicilar : BaseDataObject<MX_001_SLSMAN>
    {
        public void Ekle(MX_001_SLSMAN item)
        {
            item.Name = item.Name.Trim().ToUpper();
            Add(item);
        }
        public void Guncelle(MX_001_SLSMAN item)
        {
            item.Name = item.Name.Trim().ToUpper();
            Update(item);
        }

        public void Sil(MX_001_SLSMAN item)
        {
            Remove(item);
        }
    }
}
