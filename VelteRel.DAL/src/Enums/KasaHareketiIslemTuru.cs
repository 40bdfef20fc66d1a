/*
 * Lists the kasa movement types as values 1 to 12, each carrying a StringValue text.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum KasaHareketiIslemTuru
    {
        /// <summary>
        /// KasaAcilis takes 1, so default(KasaHareketiIslemTuru), which is 0, matches no member.
        /// </summary>
        [StringValue("Kasa Açılış")]
        KasaAcilis = 1,
        [StringValue("Kasa Açığı")]
        KasaAcigi = 2,
        [StringValue("Kasa Fazlası")]
        KasaFazlasi = 3,
        [StringValue("Nakit Tahsilat")]
        NakitTahsilat = 4,
        [StringValue("Nakit Ödeme")]
        NakitOdeme = 5,
        [StringValue("Bankaya Yatan")]
        BankayaYatan = 6,
        [StringValue("Bankadan Çekilen")]
        BankadanCekilen = 7,
        [StringValue("Çek Senet Tahsili")]
        EvrakTahsil = 8,
        [StringValue("Çek Senet Ödemesi")]
        EvrakOdeme = 9,
        [StringValue("Genel Gelir")]
        GenelGelir = 10,
        [StringValue("Genel Gider")]
        GenelGider = 11,
        /// <summary>
        /// KasalarArasiVirman is 12 here but 5 in JalmevexIslemTurleri; the two enums share names
        /// but not numbers.
        /// </summary>
        [StringValue("Kasalar Arası Virman")]
        KasalarArasiVirman = 12,

    }
}
