/*
 * Extends the MV_001_FATURALAR row with a document type name and its FaturaBelgeTurleri value.
 */
using VelteRel.Logo.DAL;
using VelteRel.Logo.DAL.Enums;

namespace VelteRel.Logo.DAL.View
{
    public class Fatura : MV_001_FATURALAR
    {
        public string BelgeTuruAdi { get; set; }

        public FaturaBelgeTurleri EnumFaturaBelgeTuru { get; set; }
    }
}
