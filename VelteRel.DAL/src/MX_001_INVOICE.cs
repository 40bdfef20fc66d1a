/*
 * Entity type for a document header with dates, a BelgeTuru number and several stored amounts,
 * linked to one MX_001_CLCARD, one MX_001_Kasa and many MX_001_STLINE rows.
 */
namespace VelteRel.DAL
{
    using System;
    using System.Collections.Generic;
    
    public class MX_001_INVOICE
    {
        public MX_001_INVOICE()
        {
            // The set is empty at construction, so lines can be added to a new instance.
            this.MX_001_STLINE = new HashSet<MX_001_STLINE>();
        }
    
        public int LogicalRef { get; set; }
        public Nullable<int> CardRef { get; set; }
        public string BelgeNo { get; set; }
        public Nullable<System.DateTime> SatisTarihi { get; set; }
        public Nullable<System.DateTime> VadeTarihi { get; set; }
        public string Text { get; set; }
        public Nullable<int> BelgeTuru { get; set; }
        /// <summary>
        /// Each amount is stored as set; nothing in this class derives one from another, so
        /// changing Toplam or IskontoOran leaves AraToplam, Kdv and NetToplam as they were.
        /// </summary>
        public Nullable<decimal> Toplam { get; set; }
        public Nullable<decimal> IskontoOran { get; set; }
        public Nullable<decimal> IskontoTutar { get; set; }
        public Nullable<decimal> FaturaIskontoTutar { get; set; }
        public Nullable<decimal> AraToplam { get; set; }
        public Nullable<decimal> Kdv { get; set; }
        public Nullable<decimal> NetToplam { get; set; }
        public string SlsMan { get; set; }
        public Nullable<int> DepoKodu { get; set; }
        public Nullable<int> KasaRef { get; set; }
        public Nullable<bool> ParcaliOdemeMi { get; set; }
    
        public virtual MX_001_CLCARD MX_001_CLCARD { get; set; }
        public virtual MX_001_Kasa MX_001_Kasa { get; set; }
        public virtual ICollection<MX_001_STLINE> MX_001_STLINE { get; set; }
    }
}
