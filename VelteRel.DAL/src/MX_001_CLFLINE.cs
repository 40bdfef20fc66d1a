/*
 * Entity type for one dated amount row with a Sign byte, linked to at most one MX_001_CLCARD and
 * one MX_001_KSLINES row.
 */
namespace VelteRel.DAL
{
    using System;
    
    public class MX_001_CLFLINE
    {
        public int LogicalRef { get; set; }
        public Nullable<int> CLCardRef { get; set; }
        public string IslemCode { get; set; }
        public Nullable<byte> IslemTuru { get; set; }
        /// <summary>
        /// Nullable byte: 0 to 255, or null.
        /// </summary>
        public Nullable<byte> Sign { get; set; }
        public Nullable<decimal> Tutar { get; set; }
        public string SlsMan { get; set; }
        public string Text { get; set; }
        public Nullable<int> KsCardRef { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
    
        public virtual MX_001_CLCARD MX_001_CLCARD { get; set; }
        public virtual MX_001_KSLINES MX_001_KSLINES { get; set; }
    }
}
