/*
 * Record for one person, with contact data, entry and exit dates, a nullable status and commission
 * figures.
 */
using System;

namespace VelteRel.DAL.View
{
    public class SatisDanismani
    {
        public int LogicalRef { get; set; }
        public string AdiSoyadi { get; set; }
        public string Adres { get; set; }
        public Nullable<System.DateTime> GirisTarihi { get; set; }
        public Nullable<System.DateTime> CikisTarihi { get; set; }
        /// <summary>
        /// PrimOrani is a double while PrimKazanci is a decimal, so mixing them needs an explicit
        /// conversion.
        /// </summary>
        public Nullable<double> PrimOrani { get; set; }
        public string Telefon { get; set; }
        public string Referans { get; set; }
        public Nullable<bool> Durumu { get; set; }
        public Nullable<decimal> PrimKazanci { get; set; }
    }
}
