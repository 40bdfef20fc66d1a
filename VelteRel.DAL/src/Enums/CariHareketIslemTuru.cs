/*
 * Lists the operation types for cari movements as values 1 to 17, each carrying a StringValue
 * text. The enum's default, 0, names no member.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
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
        [StringValue("Gelen Havale/EFT")]
        Gelen_Havale_EFT = 5,
        [StringValue("Giden Havale/EFT")]
        Giden_Havale_EFT = 6,
        [StringValue("Kredi Kartı")]
        KrediKarti = 7,
        [StringValue("Cari Virman")]
        CariVirman = 8,
        [StringValue("Çek Senet Ödemesi")]
        EvrakGiris = 9,
        [StringValue("Çek Senet Tahsilatı")]
        EvrakCikis = 10,
        [StringValue("Mal Alım")]
        MalAlis = 11,
        [StringValue("Perakende Satış")]
        PerakendeSatis = 12,
        [StringValue("Toptan Satış")]
        ToptanSatis = 13,

        /// <summary>
        /// Members 14 to 17 have the same names and numbers as in JalmevexIslemTurleri. Other
        /// shared names do not line up: Gelen_Havale_EFT is 5 here but 12 there, so casting between
        /// the two enums through int keeps its meaning only for these four.
        /// </summary>
        [StringValue("AlinanCek")]
        AlinanCek = 14,
        [StringValue("AlinanSenet")]
        AlinanSenet = 15,
        [StringValue("VerilenCek")]
        VerilenCek = 16,
        [StringValue("VerilenSenet")]
        VerilenSenet = 17,
    }

}
