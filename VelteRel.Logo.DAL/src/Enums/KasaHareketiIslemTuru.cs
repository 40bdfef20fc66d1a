/*
 * Twelve cash box movement kinds numbered 1 to 12, each with a StringValue label returned by
 * MyEnum.StringValue.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum KasaHareketiIslemTuru
    {
        [StringValue("Kasa Açılış")]
        KasaAcilis = 1,

        [StringValue("Kasa Açığı")]
        KasaAcigi = 2,

        [StringValue("Kasa Fazlası")]
        KasaFazlasi = 3,

        [StringValue("Nakit Tahsilat")]
        NakitTahsilat =4,

        [StringValue("Nakit Ödeme")]
        NakitOdeme =5,

        [StringValue("Bankaya Yatan")]
        BankayaYatan =6,

        [StringValue("Bankadan Çekilen")]
        BankadanCekilen=7,

        [StringValue("Evrak Tahsil")]
        EvrakTahsil=8,

        [StringValue("Evrak Ödeme")]
        EvrakOdeme = 9,

        [StringValue("Genel Gelir")]
        GenelGelir= 10,

        [StringValue("Genel Gider")]
        GenelGider = 11,

        /// <summary>
        /// KalasalarArasiVirman is 12 here but 5 in JalmevexIslemTurleri, and BankayaYatan is 6 in
        /// both, so casting the number from one enum to the other only works by coincidence.
        /// </summary>
        [StringValue("Kasalar Arası Virman")]
        KasalarArasiVirman=12
    }
}
