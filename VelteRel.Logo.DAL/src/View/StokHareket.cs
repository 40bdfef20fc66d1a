/*
 * Extends the MV_001_STOKHAREKETLERI row with an IslemTuruAdi text that callers fill.
 */
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL.View
{
    public class StokHareket : MV_001_STOKHAREKETLERI
    {
        public string IslemTuruAdi { get; set; }
    }
}
