/*
 * Two user roles, Kullanici as 1 and Admin as 2, each with a StringValue text.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum KullaniciType
    {
        [StringValue("Kullanıcı")]
        Kullanici = 1,
        [StringValue("Admin")]
        Admin = 2,
    }

}
