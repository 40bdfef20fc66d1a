/*
 * Two kinds, numbered 1 and 2, each with a StringValue label for display.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum AciklamaTur
    {
        [StringValue("Gider")]
        Gider = 1,

        [StringValue("Gelir")]
        Gelir = 2
    }
}
