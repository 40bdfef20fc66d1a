/*
 * Plain entity with one property per column of the MV_001_CARIHAREKETLERI set; Entity Framework
 * fills it when the matching DbSet on the context is queried.
 */
namespace VelteRel.Logo.DAL
{
    using System;
    
    public class MV_001_CARIHAREKETLERI
    {
        public int LogicalRef { get; set; }
        /// <summary>
        /// Nullable value types let rows holding database NULLs load without errors.
        /// </summary>
        public Nullable<short> Sign { get; set; }
        public string SignAdi { get; set; }
        public string BelgeNo { get; set; }
        public Nullable<int> Cari_LogicalRef { get; set; }
        public string Definition { get; set; }
        public string CariCode { get; set; }
        public Nullable<int> Fatura_LogicalRef { get; set; }
        public Nullable<short> IslemTuru { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
        public Nullable<decimal> Tutar { get; set; }
        public string SlsMan { get; set; }
    }
}
