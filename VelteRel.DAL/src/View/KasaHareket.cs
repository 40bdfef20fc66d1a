/*
 * Row shape for a cash box movement: box key and name, an optional account key, operation type,
 * sign, amount, document number and an optional description reference with its name.
 */
using System;

namespace VelteRel.DAL.View
{
    public class KasaHareket
    {
        public KasaHareket()
        {

        }

        public Nullable<int> Cari_LogicalRef { get; set; }

        public string Code { get; set; }

        public string Definition_ { get; set; }

        /// <summary>
        /// Hareket_LogicalRef and Kasa_LogicalRef are plain ints that read 0 when unset, while
        /// Cari_LogicalRef may be null.
        /// </summary>
        public int Hareket_LogicalRef { get; set; }

        public Nullable<System.DateTime> IslemTarihi { get; set; }

        public Nullable<int> IslemTuru { get; set; }

        public string IslemTuruAdi { get; set; }

        public int Kasa_LogicalRef { get; set; }

        public string Name { get; set; }

        public Nullable<byte> Sign { get; set; }

        public string SignAdi { get; set; }

        public string SlsMan { get; set; }

        public string Text { get; set; }

        public Nullable<decimal> Tutar { get; set; }

        public string BelgeNo { get; set; }

        public string AciklamaAdi { get; set; }
        public Nullable<int> AciklamaRef { get; set; }
    }
}
