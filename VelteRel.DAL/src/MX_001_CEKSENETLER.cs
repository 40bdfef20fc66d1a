/*
 * Flat entity type with no navigation properties: ClientRef and TahsilBanka are plain numbers, so
 * reading any row they point to takes a separate query on the context.
 */
namespace VelteRel.DAL
{
    using System;
    
    public class MX_001_CEKSENETLER
    {
        public int id { get; set; }
        public string CekSenetNo { get; set; }
        public Nullable<int> CekmiSenetmi { get; set; }
        public Nullable<System.DateTime> AlinmaTarihi { get; set; }
        public Nullable<System.DateTime> VadeTarihi { get; set; }
        public Nullable<int> ClientRef { get; set; }
        public string Banka { get; set; }
        public string HesapNo { get; set; }
        public string Iban { get; set; }
        /// <summary>
        /// Decimal keeps the amount exact in base ten; null and 0 are distinct values.
        /// </summary>
        public Nullable<decimal> Tutar { get; set; }
        public Nullable<int> TahsilBanka { get; set; }
        public Nullable<int> SonDurum { get; set; }
        public string CekSenetAsilSahibi { get; set; }
        public string CekinBankasi { get; set; }
        public Nullable<bool> BakiyeEtkilesinmi { get; set; }
    }
}
