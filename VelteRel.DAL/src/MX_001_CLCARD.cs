/*
 * Entity type at the centre of the shown graph: besides its own contact, tax and limit fields, it
 * holds eight collections of rows from other entity classes and one MX_CLCARDGRUP reference. The
 * constructor gives each collection an empty HashSet, so lines can be added to a new instance
 * before it is saved. Related rows are reached through the virtual navigation properties, which
 * Entity Framework proxies can load on first access.
 */
namespace VelteRel.DAL
{
    using System;
    using System.Collections.Generic;
    
    public class MX_001_CLCARD
    {
        /// <summary>
        /// HashSet keeps an object that is added twice only once; equality is by reference, because
        /// the shown entity classes do not override Equals.
        /// </summary>
        public MX_001_CLCARD()
        {
            this.MX_001_BANKLINE = new HashSet<MX_001_BANKLINE>();
            this.MX_001_CLFLINE = new HashSet<MX_001_CLFLINE>();
            this.MX_001_INVOICE = new HashSet<MX_001_INVOICE>();
            this.MX_001_KSLINES = new HashSet<MX_001_KSLINES>();
            this.MX_001_ORFICHE = new HashSet<MX_001_ORFICHE>();
            this.MX_001_ORFLINE = new HashSet<MX_001_ORFLINE>();
            this.MX_001_Puan = new HashSet<MX_001_Puan>();
            this.MX_001_STLINE = new HashSet<MX_001_STLINE>();
        }
    
        public int LogicalRef { get; set; }
        public string Code { get; set; }
        public string Definition_ { get; set; }
        public string Addr1 { get; set; }
        public string Addr2 { get; set; }
        public string Country { get; set; }
        public string Email { get; set; }
        public string Ilgili { get; set; }
        public string TaxOf { get; set; }
        public string TaxNumber { get; set; }
        public string TelNumber { get; set; }
        public string GsmNumber { get; set; }
        /// <summary>
        /// Raw bytes; null when no image is stored.
        /// </summary>
        public byte[] Image { get; set; }
        public string Text { get; set; }
        public string PuanCardNumber { get; set; }
        public Nullable<bool> SmsHaber { get; set; }
        public Nullable<int> GrupRef { get; set; }
        /// <summary>
        /// Nullable decimal, so a null limit and a limit of 0 are distinct values.
        /// </summary>
        public Nullable<decimal> RiskLimiti { get; set; }
        public string Password { get; set; }
    
        public virtual ICollection<MX_001_BANKLINE> MX_001_BANKLINE { get; set; }
        public virtual MX_CLCARDGRUP MX_CLCARDGRUP { get; set; }
        public virtual ICollection<MX_001_CLFLINE> MX_001_CLFLINE { get; set; }
        public virtual ICollection<MX_001_INVOICE> MX_001_INVOICE { get; set; }
        public virtual ICollection<MX_001_KSLINES> MX_001_KSLINES { get; set; }
        public virtual ICollection<MX_001_ORFICHE> MX_001_ORFICHE { get; set; }
        public virtual ICollection<MX_001_ORFLINE> MX_001_ORFLINE { get; set; }
        public virtual ICollection<MX_001_Puan> MX_001_Puan { get; set; }
        public virtual ICollection<MX_001_STLINE> MX_001_STLINE { get; set; }
    }
}
