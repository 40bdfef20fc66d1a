/*
 * Row shape for one stock movement with quantity, prices, totals, discount, VAT, seller and
 * commission fields; GunSonuKarlilikType extends it and reads Miktar, Price1 and Tutar to derive
 * profit.
 */
using System;

namespace VelteRel.DAL.View
{
    public class StokHareket
    {
        public string BelgeNo { get; set; }

        public string BirimAdi { get; set; }

        public Nullable<decimal> BirimFiyat { get; set; }

        public Nullable<int> BirimId { get; set; }

        public Nullable<int> Cari_LogicalRef { get; set; }

        public Nullable<int> CategoriId { get; set; }

        public string Definition_ { get; set; }

        public Nullable<int> Fatura_LogicalRef { get; set; }

        /// <summary>
        /// Hareket_LogicalRef and Stok_LogicalRef are plain ints that read 0 when unset; the other
        /// keys are nullable.
        /// </summary>
        public int Hareket_LogicalRef { get; set; }

        public Nullable<System.DateTime> IslemTarihi { get; set; }

        public Nullable<int> IslemTuru { get; set; }

        public string IslemTuruAdi { get; set; }

        public string KategoriAdi { get; set; }
        public Nullable<decimal> AraTutar { get; set; }
        /// <summary>
        /// Multiplied by Miktar, this gives the cost in GunSonuKarlilikType, and a null in either
        /// one makes that cost 0.
        /// </summary>
        public Nullable<decimal> Price1 { get; set; }
        public Nullable<decimal> Kdv { get; set; }

        public string MarkaAdi { get; set; }

        public Nullable<int> MarkId { get; set; }

        public Nullable<decimal> Miktar { get; set; }

        public Nullable<byte> Sign { get; set; }

        public string StokAdi { get; set; }

        public string StokKodu { get; set; }

        public int Stok_LogicalRef { get; set; }

        /// <summary>
        /// Cannot be null, so profit in GunSonuKarlilikType is always Tutar minus cost, for example
        /// 10 − 7.50 = 2.50.
        /// </summary>
        public decimal Tutar { get; set; }
        public Nullable<int> SaticiRef { get; set; }
        public string SaticiAdiSoyadi { get; set; }
        /// <summary>
        /// PrimOrani is a double while PrimTutari is a non-nullable decimal, and nothing here
        /// derives one from the other.
        /// </summary>
        public Nullable<double> PrimOrani { get; set; }
        public decimal PrimTutari { get; set; }
        public Nullable<decimal> IskontoOran1 { get; set; }
        public Nullable<decimal> IskontoOran2 { get; set; }
        public Nullable<decimal> IskontoOran3 { get; set; }
        public Nullable<decimal> IskontoTutar { get; set; }
        public Nullable<decimal> IskontoluBirimFiyati { get; set; }
        /// <summary>
        /// GunSonuKarlilikType does not read Maliyet or NetFiyat; it takes its cost from Miktar ×
        /// Price1.
        /// </summary>
        public Nullable<decimal> Maliyet { get; set; }
        public Nullable<decimal> NetFiyat { get; set; }
        public Nullable<decimal> KdvOrani { get; set; }
        public string SlsMan { get; set; }
        public Nullable<int> KdvGrupId { get; set; }
        public string KdvGrupAdi { get; set; }
    }
}
