/*
 * Movement direction, with Cikis as 0 and Giris as 1, so default(Sign) is Cikis.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum Sign
    {
        [StringValue("Çıkış")]
        Cikis = 0,
        [StringValue("Giriş")]
        Giris = 1,
    }
}
