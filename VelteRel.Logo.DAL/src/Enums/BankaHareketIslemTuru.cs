/*
 * Five bank movement kinds numbered 1 to 5, each with a StringValue label that MyEnum.StringValue
 * returns; for example, Giden_Havale_EFT (4) gives "Giden Havale/EFT".
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum BankaHareketIslemTuru
    {
        [StringValue("Banka Yatan")]
        BankaYatan = 1,

        [StringValue("Bankadan Çekilen")]
        BankadanCekilen= 2,

        [StringValue("Bankalar Arası Virman")]
        BankalarArasiVİrman = 3,

        [StringValue("Giden Havale/EFT")]
        Giden_Havale_EFT = 4,

        [StringValue("Gelen Havale/EFT")]
        Gelen_Havale_EFT = 5,
    }
}
