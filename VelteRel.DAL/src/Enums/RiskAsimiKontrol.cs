/*
 * Defines the choices for handling an exceeded risk limit, together with message texts for them,
 * each stored as a StringValue.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum RiskAsimiKontrol
    {
        [StringValue("SATIŞA İZİN VERME")]
        SatisaIzinVerme = 1,
        [StringValue("SATIŞ ÖNCESİ UYARI VER")]
        SatisOncesiUyariver = 2,
        [StringValue("RİSK LİMİT KONTROLÜ UYGULAMA")]
        RiskLimitiKontrolüuygulama = 3,

    }
    /// <summary>
    /// These members reuse the names and numbers 1 and 2 from RiskAsimiKontrol. Casting a
    /// RiskAsimiKontrol of 3 to this type gives an undefined value.
    /// </summary>
    public enum RiskAsimiKontrolMesaj
    {
        [StringValue("Carinin Risk Limiti Aşılmıştır Satış Yapamazsınız")]
        SatisaIzinVerme = 1,
        [StringValue("Carini Risk Limiti Aşılmıştır. Lütfen Ödeme Talebinde Bulunun")]
        SatisOncesiUyariver = 2,

    }

}
