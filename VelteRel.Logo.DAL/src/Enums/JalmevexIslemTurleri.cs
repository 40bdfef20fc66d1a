/*
 * Thirteen transaction kinds numbered 1 to 13, each with a StringValue label. The numbers differ
 * from the members of the same name in KasaHareketiIslemTuru and CariHareketIslemTuru. For
 * example, NakitTahsilat is 1 here but 4 in both of the others, so convert between these enums by
 * member name, not by number.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum JalmevexIslemTurleri
    {
        [StringValue("Nakit Tahsilat")]
        NakitTahsilat =1,

        [StringValue("Nakit Ödeme")]
        NakitOdeme = 2,

        [StringValue("Borç Dekontu")]
        BorcDekontu = 3,

        [StringValue("Alacak Dekontu")]
        AlacakDekontu = 4,

        [StringValue("Kasalar Arası Virman")]
        KasalarArasiVirman = 5,

        [StringValue("Bankaya Yatan")]
        BankayaYatan = 6,

        [StringValue("Bankadan Çekilen")]
        BankadanCekilen = 7,

        [StringValue("Cari Virman")]
        CariVirman = 8,

        [StringValue("Banka Virman")]
        BankaVirman=9,

        [StringValue("Genel Gelir")]
        GenelGelir=10,

        [StringValue("GenelGider")]
        GenelGider=11,

        [StringValue("Gelen Havale/EFT")]
        GelenHavale_EFT = 12,

        [StringValue("Giden Havale/EFT")]
        GidenHavale_EFT= 13
    }
}
