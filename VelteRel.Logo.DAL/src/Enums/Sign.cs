/*
 * Direction flag where 0 is Çıkış and 1 is Giriş, labelled through StringValue.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum Sign
    {
        [StringValue("Çıkış")]
        Cikis = 0,

        [StringValue("Giriş")]
        Giris = 1
    }
}
