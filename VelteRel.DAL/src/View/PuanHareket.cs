/*
 * Row shape for a points movement: card number, rate and amount, account key, sign and document
 * data.
 */
using System;

namespace VelteRel.DAL.View
{
    public class PuanHareket
    {
        public string BelgeNo { get; set; }
        public Nullable<int> CariRef { get; set; }
        public string Definition_ { get; set; }
        public int HareketId { get; set; }
        public Nullable<System.DateTime> IslemTarihi { get; set; }
        public string PuanKartNo { get; set; }
        public Nullable<decimal> PuanOrani { get; set; }
        public Nullable<decimal> PuanTutar { get; set; }
        public Nullable<byte> Sign { get; set; }
        /// <summary>
        /// Typed object, unlike the string SignAdi of the other rows, so callers must cast it or
        /// call ToString on it.
        /// </summary>
        public object SignAdi { get; set; }
        public string SlsMan { get; set; }
        public string Text { get; set; }
    }
}
