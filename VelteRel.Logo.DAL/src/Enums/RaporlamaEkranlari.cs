/*
 * Seventeen report screens numbered 1 to 17, each with an upper-case StringValue label read
 * through MyEnum.StringValue. Declaration order matches numeric order, so EnumToList returns them
 * in the order written here.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum RaporlamaEkranlari
    {
        [StringValue("BORÇLU CARİ RAPORU")]
        BorcluCariler = 1,

        [StringValue("ALACAKLI CARİ RAPORU")]
        AlacakliCariler = 2,

        [StringValue("BORÇLU/ALACAKLI CARİ RAPORU")]
        Borclu_AlacakliCariler = 3,

        [StringValue("KASA DURUM RAPORU")]
        KasaDurumRaporu = 4,

        [StringValue("BANKA DURUM RAPORU")]
        BankaDurumRaporu =5,

        [StringValue("STOK DURUM RAPORU")]
        StokDurumRaporu = 6,

        [StringValue("STOK DEĞER RAPORU")]
        StokDegerRaporu = 7,

        [StringValue("GÜN SONU ÖDEME RAPORU")]
        GunSonuOdemeRaporu = 8,

        /// <summary>
        /// This member name contains the dotless ı in Bazında, so any code that refers to it must
        /// use that exact character.
        /// </summary>
        [StringValue("GÜN SONU GRUP BAZINDA SATIŞ RAPORU")]
        GunSonuGrupBazındaSatisRaporu = 9,

        [StringValue("GÜN SONU KARLILIK RAPORU")]
        GunSonuKarlilikRaporu = 10,

        [StringValue("GÜN SONU KASİYER BAZLI SATIŞ RAPORU")]
        GunSonuKasiyerBazliSatisRaporu = 11,

        [StringValue("GÜN SONU MARKA BAZINDA SATIŞ RAPORU")]
        GunSonuMarkaBazindaSatisRaporu = 12,

        [StringValue("SATIŞ DANIŞMANI PERFORMANS RAPORU")]
        SatisDanismaniPerformansRaporu = 13,
      
        /// <summary>
        /// Reports 14 and 15 share names with StokHareketIslemTuru's SayimSonucuGiren and
        /// SayimSonucuCikan, but those are numbered 4 and 5, so the numbers can't be used
        /// interchangeably.
        /// </summary>
        [StringValue("SAYIM SONUCU GİREN RAPORU")]
        SayimSonucuGirenRaporu = 14,

        [StringValue("SAYIM SONUCU ÇIKAN RAPORU")]
        SayimSonucuCikanRaporu = 15,

        [StringValue("GENEL GİDER RAPORU")]
        GenelGiderRaporu = 16,

        [StringValue("GENEL GELİR RAPORU")]
        GenelGelirRaporu = 17
    }
}
