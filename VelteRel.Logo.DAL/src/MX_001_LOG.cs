/*
 * Plain property bag for one record; IslemTuru is a nullable int here, unlike the nullable short
 * IslemTuru in MV_001_STOKHAREKETLERI, and Object holds its content as a string.
 */
using System;

namespace VelteRel.Logo.DAL
{
    public class MX_001_LOG
    {
        public int LogicalRef { get; set; }
        public int? IslemTuru { get; set; }
        public DateTime? IslemTarihSaati { get; set; }
        public string SlsMan { get; set; }
        public String Aciklama { get; set; }
        public decimal? Tutar { get; set; }
        public string Object { get; set; }
    }
}
