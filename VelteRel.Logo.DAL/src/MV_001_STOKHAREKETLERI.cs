/*
 * Plain mutable property bag for one record that combines reference ids, quantities, amounts and
 * the names that go with them; it holds no logic, so every value is whatever the filling code
 * assigned.
 */
using System;

namespace VelteRel.Logo.DAL
{
    public class MV_001_STOKHAREKETLERI
    {

        public int LogicalRef { get; set; }
        /// <summary>
        /// The *_LogicalRef properties and SaticiRef are nullable, so a missing reference reads
        /// null rather than 0, unlike LogicalRef above.
        /// </summary>
        public int? Stok_LogicalRef { get; set; }
        public String StokKodu { get; set; }
        public decimal? Price1 { get; set; }
        public String StokAdi { get; set; }
        public int? Cari_LogicalRef { get; set; }
        public short? TRCODE { get; set; }
        public String Definition { get; set; }
        public int? Fatura_LogicalRef { get; set; }
        public String BelgeNo { get; set; }
        public short? IslemTuru { get; set; }
        public DateTime? IslemTarihi { get; set; }

        /// <summary>
        /// Rates and amounts are stored separately; nothing here derives AraTutar or Tutar from
        /// Miktar, BirimFiyat or the discount and tax values.
        /// </summary>
        public decimal? IskontoOran { get; set; }
        public decimal? IskontoTutar { get; set; }
        public decimal? Miktar { get; set; }
        public decimal? BirimFiyat { get; set; }
        public decimal? AraTutar { get; set; }
        public decimal? Kdv { get; set; }
        public decimal? KdvOran { get; set; }
        public decimal? Tutar { get; set; }
        public short? Sign { get; set; }

        public String SlsMan { get; set; }
        public String BirimAdi { get; set; }

        public String MarkaAdi { get; set; }
        public String KategoriAdi { get; set; }
        public int? SaticiRef { get; set; }
        public String SaticiAdiSoyadi { get; set; }
        /// <summary>
        /// PrimOrani is a double while PrimTutari and the other amounts are decimal; C# has no
        /// implicit conversion between double and decimal, so arithmetic mixing them needs an
        /// explicit cast.
        /// </summary>
        public double? PrimOrani { get; set; }
        public decimal? PrimTutari { get; set; }


    }
}
