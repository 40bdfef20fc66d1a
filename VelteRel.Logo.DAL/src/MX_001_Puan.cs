/*
 * Plain property bag for one record whose properties, from LogicalRef to Text, appear with the
 * same names and types in MV_001_PuanHareketleri.
 */
using System;

namespace VelteRel.Logo.DAL
{
    public class MX_001_Puan
    {
        public int LogicalRef { get; set; }
        public int? CardRef { get; set; }
        public string BelgeNo { get; set; }
        public DateTime? IslemTarihi { get; set; }
        public decimal? PuanTutar { get; set; }
        public decimal? PuanOran { get; set; }
        /// <summary>
        /// As a nullable byte, Sign holds 0 to 255 or null.
        /// </summary>
        public byte? Sign { get; set; }
        public string SlsMan { get; set; }
        public string Text { get; set; }
    }
}
