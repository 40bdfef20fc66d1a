/*
 * Holds one record as a plain mutable property bag, with no behaviour or validation.
 */
using System;

namespace VelteRel.Logo.DAL
{
    public class MV_001_FATURALAR
    {
        /// <summary>
        /// LogicalRef is a non-nullable int, so an unassigned instance reads 0 here, while the
        /// nullable references, dates and amounts below stay null until set.
        /// </summary>
        public int LogicalRef { get; set; }
        public int? CardRef { get; set; }
        public String  CariKod { get; set; }
        public String  BelgeNo { get; set; }
        public DateTime? SatisTarihi { get; set; }
        public short? TRCODE { get; set; }
        /// <summary>
        /// The four decimal amounts are independent properties; nothing here computes one from
        /// another, so any relation among them is kept by the code that fills them.
        /// </summary>
        public decimal? Toplam { get; set; }
        public decimal? AraToplam { get; set; }
        public decimal? Kdv { get; set; }
        public decimal? NetToplam { get; set; }
        public string SlsMan { get; set; }
        public short? KasaRef { get; set; }
        public String KasaAdi { get; set; }
        public String CariAdi { get; set; }

    }
}
