/*
 * Lists invoice and slip document types as values 1 to 7, each with a StringValue text. Any other
 * int still casts to this enum without error, and Enum.IsDefined tells such values apart.
 */
using VelteRel;
using VelteRel.DAL;

namespace VelteRel.DAL.Enums
{
    public enum FaturaBelgeTurleri
    {
        [StringValue("Perakende Satiş Fişi")]
        PerakendeSatisFisi = 1,
        [StringValue("Satış Faturası")]
        SatisFaturasi = 2,
        [StringValue("Iade Faturasi")]
        IadeFaturasi = 3,
        [StringValue("Mal Alim Faturasi")]
        MalAlimFaturasi = 4,
        [StringValue("Alim Iade Faturasi")]
        AlimIadeFaturasi = 5,
        [StringValue("Satış Iade Faturasi")]
        SatisIadeFaturasi = 6,
        [StringValue("Satış İrsaliyesi")]
        SatisIrsaliyesi = 7,
    }

}
