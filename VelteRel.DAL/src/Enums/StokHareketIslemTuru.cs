/*
 * Lists the stock movement types as values 1 to 7, each carrying a StringValue text, so 0 names no
 * member.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum StokHareketIslemTuru
    {
        [StringValue("Satış")]
        Satis = 1,
        [StringValue("Alış")]
        Alis = 2,
        [StringValue("İade")]
        Iade = 3,
        /// <summary>
        /// Count results are split into two members: 4 for stock entered and 5 for stock removed.
        /// </summary>
        [StringValue("Sayım Sonucu Girilen")]
        SayimSonucuGiren = 4,
        [StringValue("Sayım Sonucu Çıkan")]
        SayimSonucuCikan = 5,
        [StringValue("Devir")]
        Devir = 6,
        [StringValue("Doğrudan Giriş")]
        DogrudanGiris = 7,
    }
}
