/*
 * Row shape for stock price analysis. It has the same columns as Vw_Stoklar minus ParentId, the
 * AltBirim slots, AnaBirimFiyat and the Mensei fields, plus KAR_ORANI and KAR_TUTARI.
 */
namespace VelteRel.DAL
{
    using System;
    
    public class Vw_Stoklar_Fiyat_Analizi
    {
        public int LogicalRef { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Barcode1 { get; set; }
        public string Barcode2 { get; set; }
        public Nullable<int> Vat { get; set; }
        public Nullable<int> CategoriId { get; set; }
        public Nullable<int> MarkId { get; set; }
        public Nullable<int> VatGrupId { get; set; }
        /// <summary>
        /// Price1 to Price4 cannot be null and read 0 when unset, so a zero price and a missing one
        /// look the same.
        /// </summary>
        public decimal Price1 { get; set; }
        public decimal Price2 { get; set; }
        public decimal Price3 { get; set; }
        public decimal Price4 { get; set; }
        public Nullable<bool> Status { get; set; }
        public Nullable<bool> WebStatus { get; set; }
        public Nullable<int> BirimId { get; set; }
        public string Image1 { get; set; }
        public string Image2 { get; set; }
        public Nullable<bool> IsTerazi { get; set; }
        public Nullable<bool> PLU { get; set; }
        public Nullable<System.DateTime> FiyatDegisimTarihi { get; set; }
        /// <summary>
        /// Both are plain ints that read 0 when unset, and nothing checks that the maximum is not
        /// below the minimum.
        /// </summary>
        public int MaximumSeviye { get; set; }
        public int MinumumSeviye { get; set; }
        public int Hit { get; set; }
        public int EkranSiraNo { get; set; }
        public string KategoriAdi { get; set; }
        public string BirimAdi { get; set; }
        public string MarkaAdi { get; set; }
        /// <summary>
        /// Same types as in Vw_Stoklar: Giren and Cikan are plain decimals, and Kalan is a nullable
        /// decimal set on its own.
        /// </summary>
        public decimal Giren { get; set; }
        public decimal Cikan { get; set; }
        public Nullable<decimal> Kalan { get; set; }
        public Nullable<decimal> SatinalmaEnvanteri { get; set; }
        public Nullable<decimal> SatisEnvanteri { get; set; }
        public Nullable<System.DateTime> SatinAlmaTarihi { get; set; }
        public Nullable<int> SatinAlmaGecenGun { get; set; }
        public Nullable<System.DateTime> SatisTarihi { get; set; }
        public Nullable<int> SatisGecenGun { get; set; }
        public Nullable<bool> Entegrasyon { get; set; }
        public Nullable<bool> Guncellendi { get; set; }
        /// <summary>
        /// Nullable decimals set as given; unlike GunSonuKarlilikType, nothing here computes them
        /// from prices.
        /// </summary>
        public Nullable<decimal> KAR_ORANI { get; set; }
        public Nullable<decimal> KAR_TUTARI { get; set; }
    }
}
