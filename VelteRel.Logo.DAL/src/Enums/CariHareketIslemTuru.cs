/*
 * Thirteen account movement kinds numbered 1 to 13, each with a StringValue label. Values are
 * explicit, so reordering members does not change their numbers.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum CariHareketIslemTuru
    {
        [StringValue("Borç Dekontu")]
        BorcDekontu = 1,

        [StringValue("Alacak Dekontu")]
        AlacakDekontu = 2,

        [StringValue("Nakit Ödeme")]
        NakitOdeme = 3,

        [StringValue("Nakit Tahsilat")]
        NakitTahsilat = 4,

        /// <summary>
        /// Gelen is 5 and Giden is 6 here, but BankaHareketIslemTuru numbers them the other way
        /// round (Giden 4, Gelen 5). The same label therefore means different numbers in the two
        /// enums, and a value can't be cast from one enum to the other.
        /// </summary>
        [StringValue("Gelen Havale/EFT")]
        Gelen_Havale_EFT = 5,

        [StringValue("Giden Havale/EFT")]
        Giden_Havale_EFT = 6,

        [StringValue("Kredi Kartı")]
        KrediKarti = 7,

        [StringValue("Cari Virman")]
        CariVirman = 8,

        [StringValue("Evrak Giriş")]
        EvrakGiris = 9,

        [StringValue("Evrak Çıkış")]
        EvrakCikis = 10,

        [StringValue("Mal Alım")]
        MalAlis = 11,

        [StringValue("Perakende Satış")]
        PerakendeSatis = 12,

        [StringValue("Toptan Satış")]
        ToptanSatis = 13


    }
}
