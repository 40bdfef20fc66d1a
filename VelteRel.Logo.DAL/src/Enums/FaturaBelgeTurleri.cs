/*
 * Three invoice document kinds with explicit values 6 to 8, declared out of numeric order.
 * EnumToList returns them sorted as 6, 7, 8.
 */
namespace VelteRel.Logo.DAL.Enums
{
    public enum FaturaBelgeTurleri
    {
        [StringValue("Perakende Satiş Fişi")]
        PerakendeSatisFisi=7,

        [StringValue(" Toptan Satış Faturası")]
        ToptanSatisFaturasi=8,

        [StringValue("Mal Alim Faturasi")]
        MalAlimFaturasi=6
    }
}
