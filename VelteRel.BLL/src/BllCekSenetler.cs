/*
 * Forwards MX_001_CEKSENETLER items unchanged to the base Add, Update and Remove. No field is
 * normalized, and deletion needs the instance itself.
 */
using VelteRel.BLL.Base;
using VelteRel.DAL;

namespace VelteRel.BLL
{

    public class BllCekSenetler : BaseDataObject<MX_001_CEKSENETLER>
    {
        public void Ekle(MX_001_CEKSENETLER item)
        {
            Add(item);
        }
        public void Guncelle(MX_001_CEKSENETLER item)
        {
            Update(item);
        }
        public void Sil(MX_001_CEKSENETLER item)
        {
            Remove(item);
        }

    }
}
