/*
 * Row shape for one account movement, with Borc, Alacak and Bakiye next to the signed Tutar;
 * CariExtreType.ExtreCariHareket extends it to attach stock lines.
 */
using System;

namespace VelteRel.DAL.View
{
    public class CariHareket
    {
        public string CariCode { get; set; }

        /// <summary>
        /// Cari_LogicalRef and HareketId are plain ints and read 0 when unset, while every amount
        /// and date is nullable.
        /// </summary>
        public int Cari_LogicalRef { get; set; }

        public string Definition_ { get; set; }

        public int HareketId { get; set; }

        public string IslemCode { get; set; }

        public Nullable<byte> IslemTuru { get; set; }

        public string IslemTuruAdi { get; set; }

        public Nullable<byte> Sign { get; set; }

        public string SlsMan { get; set; }

        public string Text { get; set; }

        public Nullable<decimal> Tutar { get; set; }

        public Nullable<System.DateTime> IslemTarihi { get; set; }

        public string SignAdi { get; set; }
        public Nullable<decimal> Borc { get; set; }
        public Nullable<decimal> Alacak { get; set; }
        public Nullable<decimal> Bakiye { get; set; }

        public CariHareket()
        {

        }
    }
}
