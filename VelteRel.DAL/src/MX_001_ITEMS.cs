/*
 * Entity type for a stocked item with codes, two inline barcodes, four prices, unit references
 * with multipliers and several flags. It links to one MX_001_Birim, MX_001_Categories, MX_001_Mark
 * and MX_001_VatGroup row and to collections of MX_001_BARCODE, MX_001_ORFLINE and MX_001_STLINE
 * rows. The constructor sets each of those three collections to an empty set.
 */
namespace VelteRel.DAL
{
    using System;
    using System.Collections.Generic;
    
    public class MX_001_ITEMS
    {
        public MX_001_ITEMS()
        {
            this.MX_001_BARCODE = new HashSet<MX_001_BARCODE>();
            this.MX_001_ORFLINE = new HashSet<MX_001_ORFLINE>();
            this.MX_001_STLINE = new HashSet<MX_001_STLINE>();
        }
    
        public int LogicalRef { get; set; }
        public Nullable<int> ParentId { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Barcode1 and Barcode2 are strings kept on the item itself, apart from the MX_001_BARCODE
        /// collection below, and nothing in this class keeps the two in step.
        /// </summary>
        public string Barcode1 { get; set; }
        public string Barcode2 { get; set; }
        public Nullable<int> Vat { get; set; }
        public Nullable<int> CategoriId { get; set; }
        public Nullable<int> MarkId { get; set; }
        public Nullable<int> VatGrupId { get; set; }
        public Nullable<decimal> Price1 { get; set; }
        public Nullable<decimal> Price2 { get; set; }
        public Nullable<decimal> Price3 { get; set; }
        public Nullable<decimal> Price4 { get; set; }
        public Nullable<bool> Status { get; set; }
        public Nullable<bool> WebStatus { get; set; }
        public Nullable<int> BirimId { get; set; }
        public Nullable<int> AltBirimId1 { get; set; }
        public Nullable<int> AltBirimId2 { get; set; }
        public Nullable<int> AltBirimId3 { get; set; }
        /// <summary>
        /// Double, unlike the decimal prices: it is binary floating point, so a multiplier such as
        /// 0.1 is not stored exactly, and a price multiplied by it can pick up tiny rounding
        /// errors.
        /// </summary>
        public Nullable<double> AltBirimCarpan1 { get; set; }
        public Nullable<double> AltBirimCarpan2 { get; set; }
        public Nullable<double> AltBirimCarpan3 { get; set; }
        public Nullable<int> MenseiId { get; set; }
        public string Image1 { get; set; }
        public string Image2 { get; set; }
        /// <summary>
        /// Nullable bool, so it has three states: true, false or null.
        /// </summary>
        public Nullable<bool> IsTerazi { get; set; }
        public Nullable<bool> PLU { get; set; }
        /// <summary>
        /// Nullable date; nothing in this class updates it when a price property is set.
        /// </summary>
        public Nullable<System.DateTime> FiyatDegisimTarihi { get; set; }
        public Nullable<int> MaximumSeviye { get; set; }
        public Nullable<int> MinumumSeviye { get; set; }
        public Nullable<int> Hit { get; set; }
        public Nullable<int> EkranSiraNo { get; set; }
        public Nullable<bool> Entegrasyon { get; set; }
        public Nullable<bool> Guncellendi { get; set; }
        public Nullable<decimal> AnaBirimFiyat { get; set; }
    
        public virtual ICollection<MX_001_BARCODE> MX_001_BARCODE { get; set; }
        public virtual MX_001_Birim MX_001_Birim { get; set; }
        public virtual MX_001_Categories MX_001_Categories { get; set; }
        public virtual MX_001_Mark MX_001_Mark { get; set; }
        public virtual MX_001_VatGroup MX_001_VatGroup { get; set; }
        public virtual ICollection<MX_001_ORFLINE> MX_001_ORFLINE { get; set; }
        public virtual ICollection<MX_001_STLINE> MX_001_STLINE { get; set; }
    }
}
