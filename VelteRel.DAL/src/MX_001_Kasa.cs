/*
 * Entity type with Code, Name, an OdemeTipi flag and a YazarKasaIndex string, plus the
 * MX_001_BANKLINE, MX_001_INVOICE and MX_001_KSLINES rows tied to it.
 */
namespace VelteRel.DAL
{
    using System;
    using System.Collections.Generic;
    
    public class MX_001_Kasa
    {
        public MX_001_Kasa()
        {
            // Each collection starts empty, so rows can be added to an unsaved instance.
            this.MX_001_BANKLINE = new HashSet<MX_001_BANKLINE>();
            this.MX_001_INVOICE = new HashSet<MX_001_INVOICE>();
            this.MX_001_KSLINES = new HashSet<MX_001_KSLINES>();
        }
    
        public int LogicalRef { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public Nullable<bool> OdemeTipi { get; set; }
        /// <summary>
        /// Held as a string, so a value like "01" keeps its leading zero.
        /// </summary>
        public string YazarKasaIndex { get; set; }
    
        public virtual ICollection<MX_001_BANKLINE> MX_001_BANKLINE { get; set; }
        public virtual ICollection<MX_001_INVOICE> MX_001_INVOICE { get; set; }
        public virtual ICollection<MX_001_KSLINES> MX_001_KSLINES { get; set; }
    }
}
