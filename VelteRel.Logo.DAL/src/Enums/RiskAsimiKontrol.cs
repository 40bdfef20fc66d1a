/*
 * Two enums: the risk limit policy choices numbered 1 to 3, and message labels for policies 1 and
 * 2.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum RiskAsimiKontrol
    {
        [StringValue("SATIŞA İZİN VERME")]
        SatisaIzinVerme = 1,

        [StringValue("SATIŞ ÖNCESİ UYARI VER")]
        SatisOncesiUyariver = 2,

        [StringValue("RİSK LİMİT KONTROLÜ UYGULAMA")]
        RiskLimitiKontrolüuygulama = 3
    }

    /// <summary>
    /// Shares member names and the numbers 1 and 2 with RiskAsimiKontrol; policy 3 has no
    /// counterpart here.
    /// </summary>
    public enum RiskAsimiKontrolMesaj
    {
        [StringValue("Carinin Risk Limiti Aşılmıştır Satış Yapamazsınız")]
        SatisaIzinVerme = 1,

        [StringValue("Carini Risk Limiti Aşılmıştır. Lütfen Ödeme Talebinde Bulunun")]
        SatisOncesiUyariver = 2
     }
}
