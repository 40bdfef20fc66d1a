/*
 * Plain property bag that repeats every property of MX_001_Puan with the same names and types, and
 * adds DEFINITION_, PuanCardNumber and SignAdi as three extra strings.
 */
using System;

namespace VelteRel.Logo.DAL
{
    public class MV_001_PuanHareketleri
    {


        public String DEFINITION_ { get; set; }
        public String PuanCardNumber { get; set; }

        public int LogicalRef { get; set; }
        public int? CardRef { get; set; }
        public String BelgeNo { get; set; }
        public DateTime? IslemTarihi { get; set; }
        public decimal? PuanTutar { get; set; }
        public decimal? PuanOran { get; set; }
        /// <summary>
        /// Sign is a nullable byte here, while MV_001_STOKHAREKETLERI uses a nullable short for its
        /// Sign, so copying from that type into this one needs an explicit conversion.
        /// </summary>
        public byte? Sign { get; set; }
        public string SlsMan { get; set; }
        public string Text { get; set; }

        public string SignAdi { get; set; }
    }
}
