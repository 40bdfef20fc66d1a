/*
 * Row shape for a bank movement: bank, cash box and account keys with their names, document
 * number, date, operation type as number and as text, a sign byte with its text, and the amount.
 * Every key, date and amount is nullable except HareketLogicalRef, which is 0 when unset.
 */
using VelteRel.DAL.Enums;

namespace VelteRel.DAL.View
{
    using System;

    public class BankaHareket
    {
        public string BankaAdi { get; set; }
        public Nullable<int> BankaRef { get; set; }
        public string BelgeNo { get; set; }
        public string Definition_ { get; set; }
        public Nullable<int> CariRef { get; set; }
        public int HareketLogicalRef { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
        public Nullable<int> IslemTuru { get; set; }
        public string KasaAdi { get; set; }
        public Nullable<int> KasaRef { get; set; }
        public Nullable<byte> Sign { get; set; }
        public string SignAdi { get; set; }
        public string SlsMan { get; set; }
        public string Text { get; set; }
        public Nullable<decimal> Tutar { get; set; }
        public string IslemTuruAdi { get; set; }

    }
}
