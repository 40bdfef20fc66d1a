/*
 * Extends the MV_001_CARIHAREKETLERI row with an IslemTuruAdi text that callers fill.
 */
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL.View
{
    public class CariHareket : MV_001_CARIHAREKETLERI
    {
        public string IslemTuruAdi { get; set; }
    }
}
