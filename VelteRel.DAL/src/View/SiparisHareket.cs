/*
 * Row shape for one order line: stock, unit, category and brand keys with their names, quantity,
 * unit price, Price1, subtotal, VAT amount, rate and group, three discount rates, a discount
 * amount and a discounted unit price. It holds the same fields as StokHareket except Sign and the
 * seller, commission, cost and net-price fields that StokHareket adds.
 */
using System;

namespace VelteRel.DAL.View
{
    public class SiparisHareket
    {
        public string BelgeNo { get; set; }

        public string BirimAdi { get; set; }

        public Nullable<decimal> BirimFiyat { get; set; }

        public Nullable<int> BirimId { get; set; }

        public Nullable<int> Cari_LogicalRef { get; set; }

        public Nullable<int> CategoriId { get; set; }

        public string Definition_ { get; set; }

        public Nullable<int> Fatura_LogicalRef { get; set; }

        public int Hareket_LogicalRef { get; set; }

        public Nullable<System.DateTime> IslemTarihi { get; set; }

        public Nullable<int> IslemTuru { get; set; }

        public string IslemTuruAdi { get; set; }

        public string KategoriAdi { get; set; }
        public Nullable<decimal> AraTutar { get; set; }
        public Nullable<decimal> Price1 { get; set; }
        public Nullable<decimal> Kdv { get; set; }

        public string MarkaAdi { get; set; }

        public Nullable<int> MarkId { get; set; }

        public Nullable<decimal> Miktar { get; set; }
        public string StokAdi { get; set; }

        public string StokKodu { get; set; }

        public int Stok_LogicalRef { get; set; }

        /// <summary>
        /// Tutar is the only amount that cannot be null and reads 0 when unset; every other amount
        /// stays null until set.
        /// </summary>
        public decimal Tutar { get; set; }
        /// <summary>
        /// Three discount rates sit next to IskontoTutar, and nothing here derives any of them from
        /// the others.
        /// </summary>
        public Nullable<decimal> IskontoOran1 { get; set; }
        public Nullable<decimal> IskontoOran2 { get; set; }
        public Nullable<decimal> IskontoOran3 { get; set; }
        public Nullable<decimal> IskontoTutar { get; set; }
        public Nullable<decimal> IskontoluBirimFiyati { get; set; }

        public Nullable<decimal> KdvOrani { get; set; }
        public string SlsMan { get; set; }
        public Nullable<int> KdvGrupId { get; set; }
        public string KdvGrupAdi { get; set; }
    }
}
