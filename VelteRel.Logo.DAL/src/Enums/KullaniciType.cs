/*
 * Two user roles, 1 and 2. MyType.KullaniciType.TypeListesi lists both with hard-coded names.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum KullaniciType
    {
        [StringValue("Kullanıcı")]
        Kullanici = 1,

        [StringValue("Admin")]
        Admin = 2
    }
}
