/*
 * Three chart screens numbered 1 to 3, each with an upper-case StringValue label read through
 * MyEnum.StringValue.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum GrafikEkranlari
    {
        [StringValue("SAATLERE GÖRE SATIŞ ANALİZİ")]
        SaatlereGoreSatisAnalizi = 1,

        [StringValue("GÜNLERE GÖRE SATIŞ ANALİZİ")]
        GunlereGoreSatisAnalizi = 2,

        [StringValue("AYLARA GÖRE SATIŞ ANALİZİ")]
        AylaraGoreSatisAnalizi = 3,
    }
}
