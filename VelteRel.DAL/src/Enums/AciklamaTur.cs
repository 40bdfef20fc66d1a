/*
 * Two kinds, numbered 1 and 2, each tagged with a display text that MyEnum reads.
 */
namespace VelteRel.DAL.Enums
{
    public enum AciklamaTur
    {
        [StringValue("Gider")]
        Gider = 1,
        [StringValue("Gelir")]
        Gelir = 2,
    }
}
