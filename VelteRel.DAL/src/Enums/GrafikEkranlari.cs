/*
 * Names four chart screens, numbered 1 to 4 by time span from hours up to years, each with a
 * StringValue heading.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum GrafikEkranlari
    {
        [StringValue("SAATLERE GÖRE ANALİZ")]
        SaatlereGoreSatisAnalizi = 1,
        [StringValue("GÜNLERE GÖRE ANALİZ")]
        GunlereGoreSatisAnalizi = 2,
        [StringValue("AYLARA GÖRE ANALİZ")]
        AylaraGoreSatisAnalizi = 3,
        [StringValue("YILLARA GÖRE ANALİZ")]
        YillaraGoreSatisAnalizi = 4,
    }

}
