/*
 * Row shape for the stock list: code, barcodes, VAT, category, brand and unit keys with their
 * names, four price levels, three numbered AltBirim slots, scale and PLU flags, stock levels,
 * inventory values, and purchase and sale dates with day counts.
 */
namespace VelteRel.DAL
{
    using System;
    
    public class Vw_Stoklar
    {
        public int LogicalRef { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Barcode1 { get; set; }
        public string Barcode2 { get; set; }
        /// <summary>
        /// Vat and VatGrupId are separate nullable ints, so a row can hold a rate with no group or
        /// a group with no rate.
        /// </summary>
        public Nullable<int> Vat { get; set; }
        public Nullable<int> CategoriId { get; set; }
        public Nullable<int> MarkId { get; set; }
        public Nullable<int> VatGrupId { get; set; }
        /// <summary>
        /// Price1 to Price4 cannot be null and read 0 when unset, unlike AnaBirimFiyat, which stays
        /// null.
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
        /// Slot n pairs the double AltBirimCarpanN with AltBirimIdN and the name altBirimN; nothing
        /// here checks that a filled slot has all three.
        /// </summary>
        public Nullable<double> AltBirimCarpan1 { get; set; }
        public Nullable<double> AltBirimCarpan2 { get; set; }
        public Nullable<double> AltBirimCarpan3 { get; set; }
        public Nullable<int> AltBirimId1 { get; set; }
        public Nullable<int> AltBirimId2 { get; set; }
        public Nullable<int> AltBirimId3 { get; set; }
        public Nullable<decimal> AnaBirimFiyat { get; set; }
        public Nullable<int> MenseiId { get; set; }
        public string Mensei { get; set; }
        public string altBirim1 { get; set; }
        public string altBirim2 { get; set; }
        public string altBirim3 { get; set; }
        public int MaximumSeviye { get; set; }
        public int MinumumSeviye { get; set; }
        public int Hit { get; set; }
        public int EkranSiraNo { get; set; }
        public string KategoriAdi { get; set; }
        public string BirimAdi { get; set; }
        public string MarkaAdi { get; set; }
        /// <summary>
        /// Giren and Cikan are plain decimals while Kalan is nullable and set on its own; nothing
        /// here computes Kalan from the other two.
        /// </summary>
        public decimal Giren { get; set; }
        public decimal Cikan { get; set; }
        public Nullable<decimal> Kalan { get; set; }
        public Nullable<decimal> SatinalmaEnvanteri { get; set; }
        public Nullable<decimal> SatisEnvanteri { get; set; }
        public Nullable<System.DateTime> SatinAlmaTarihi { get; set; }
        /// <summary>
        /// The day counts are nullable ints kept beside their dates and are not derived from them
        /// here.
        /// </summary>
        public Nullable<int> SatinAlmaGecenGun { get; set; }
        public Nullable<System.DateTime> SatisTarihi { get; set; }
        public Nullable<int> SatisGecenGun { get; set; }
        public Nullable<bool> Entegrasyon { get; set; }
        public Nullable<bool> Guncellendi { get; set; }
    }
}
