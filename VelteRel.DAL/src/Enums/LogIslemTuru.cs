/*
 * Lists the logged event types as values 1 to 12, each with a StringValue text. Two login outcomes
 * come first, followed by sale line removal, sale cancellation, stock movement records and several
 * deletions.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum LogIslemTuru
    {
        [StringValue("Login İşlemi Başarılı")]
        LoginBasarili = 1,
        /// <summary>
        /// The numbers are what the enum converts to and from int, so renumbering a member changes
        /// which member an existing int maps to. New members go after SiparisSilme, from 13 upward.
        /// </summary>
        [StringValue("Login İşlemi Başarısız")]
        LoginBasarisiz =2,
        [StringValue("Satış Satır Silme")]
        SatisSatirSilme = 3,     
        [StringValue("Satış İptal")]
        SatisIptal =4,
        [StringValue("Stok Hareketi Eksik  Kayıt")]
        StokHareketEksikKayit = 5,
        [StringValue("Toplu Stok Hareketi")]
        TopluStokHareketi = 6,
        [StringValue("Fatura Silme")]
        FaturaSilme =7,
        [StringValue("Kasa Hareketi Silme")]
        KasaHareketiSilme =8,
        [StringValue("Sayım Sonucu Girilen Silme")]
        SayimSonucuGirilenSilme =9,
        [StringValue("Sayım Sonucu Çıkan Silme")]
        SayimSonucuCikanSilme =10,
        [StringValue("Doğrudan Girilen Silme")]
        DogrudanGirilenSilme =11,
        [StringValue("Sipariş Silme")]
        SiparisSilme =12,
    }

}
