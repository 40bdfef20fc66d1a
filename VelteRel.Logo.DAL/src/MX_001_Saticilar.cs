/*
 * Plain property bag for one record; GirisTarihi, CikisTarihi and Durumu are separate nullable
 * values, and nothing here ties Durumu to whether CikisTarihi is set.
 */
using System;

namespace VelteRel.Logo.DAL
{
    public class MX_001_Saticilar
    {
        public int LogicalRef { get; set; }
        public string AdiSoyadi { get; set; }
        public string Adres { get; set; }
        public string Referans { get; set; }
        public string Telefon { get; set; }
        public DateTime? GirisTarihi { get; set; }
        public DateTime? CikisTarihi { get; set; }
         public bool? Durumu { get; set; }
        /// <summary>
        /// PrimOrani is a double, the same type as PrimOrani in MV_001_STOKHAREKETLERI.
        /// </summary>
        public double? PrimOrani { get; set; }

    }
}
