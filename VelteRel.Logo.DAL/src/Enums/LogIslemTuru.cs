/*
 * Four log event kinds numbered 1 to 4, each with a StringValue label for display.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum LogIslemTuru
    {
        [StringValue("Login İşlemi Başarılı")]
        LoginBasarili = 1,

        [StringValue("Login İşlemi Başarısız")]
        LoginBasarisiz = 2,

        [StringValue("Satış Satır Silme")]
        SatisSatirSilme = 3,

        [StringValue("Satış İptal")]
        SatisIptal = 4 
    }
}
