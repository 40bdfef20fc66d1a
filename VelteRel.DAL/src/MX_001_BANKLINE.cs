/*
 * Entity type exposed as a DbSet on VelteRelEntities; one row carries a Tutar amount, a Sign byte,
 * an IslemTarihi date and optional links to an MX_001_Bank, an MX_001_CLCARD and an MX_001_Kasa
 * row.
 */
namespace VelteRel.DAL
{
    using System;
    
    public class MX_001_BANKLINE
    {
        public int LogicalRef { get; set; }
        public Nullable<int> BankRef { get; set; }
        public Nullable<int> IslemTuru { get; set; }
        public Nullable<int> CardRef { get; set; }
        public string BelgeNo { get; set; }
        public Nullable<int> KasaRef { get; set; }
        public string SlsMan { get; set; }
        public string Text { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
        public Nullable<byte> Sign { get; set; }
        public Nullable<decimal> Tutar { get; set; }
    
        /// <summary>
        /// Virtual so Entity Framework proxies can load these related rows on first access.
        /// </summary>
        public virtual MX_001_Bank MX_001_Bank { get; set; }
        public virtual MX_001_CLCARD MX_001_CLCARD { get; set; }
        public virtual MX_001_Kasa MX_001_Kasa { get; set; }
    }
}
