/*
 * Lists the kinds of bank movement as values 1 to 6, each carrying a StringValue text. Since
 * numbering starts at 1, default(BankaHareketIslemTuru), which is 0, matches no member.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum BankaHareketIslemTuru
    {
        [StringValue("Banka Yatan")]
        BankaYatan = 1,
        [StringValue("Bankadan Çekilen")]
        BankadanCekilen = 2,
        [StringValue("Bankalar Arası Virman")]
        BankalarArasiVİrman = 3,
        [StringValue("Giden Havale/EFT")]
        Giden_Havale_EFT = 4,
        [StringValue("Gelen Havale/EFT")]
        Gelen_Havale_EFT = 5,
        [StringValue("Devir işlemi")]
        Devir = 6,

    }
}
