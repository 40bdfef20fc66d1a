/*
 * Six stock movement kinds numbered 1 to 6. Each StringValue label is what MyEnum.StringValue
 * returns; for example, Iade gives "İade".
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum StokHareketIslemTuru
    {
        [StringValue("Satış")]
        Satis = 1,

        [StringValue("Alış")]
        Alis = 2,

        [StringValue("İade")]
        Iade = 3,

        [StringValue("Sayım Sonucu Girilen")]
        SayimSonucuGiren = 4,

        [StringValue("Sayım Sonucu Çıkan")]
        SayimSonucuCikan = 5,

        [StringValue("Devir")]
        Devir = 6
    }
}
