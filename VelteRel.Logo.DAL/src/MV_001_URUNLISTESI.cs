/*
 * Plain property bag for one record whose numbers mix double for Giren, Cikan, Kalan and VAT with
 * decimal for Price1 to Price4; nothing here computes Kalan from Giren and Cikan.
 */
using System;

namespace VelteRel.Logo.DAL
{
    public class MV_001_URUNLISTESI
    {

        public int LOGICALREF { get; set; }
        public String CODE { get; set; }
        public String NAME { get; set; }
        public String STGRPCODE { get; set; }
        public String MarkaAdi { get; set; }
        public String Barcode1 { get; set; }
        public int? MarkID { get; set; }
        public String VatGroup { get; set; }
        public String KategoriAdi { get; set; }
        public double? Giren { get; set; }
        public double? Cikan { get; set; }
        public double? Kalan { get; set; }
        public int? ItemsLogicalRef { get; set; }

        /// <summary>
        /// IsTerazi and PLU are plain bool here and read false when unset, while MX_001_ITEMS
        /// declares the same names as bool?, so a null from there must be mapped to a value when
        /// copied.
        /// </summary>
        public bool IsTerazi { get; set; }
        public bool PLU { get; set; }

        public String BirimAdi { get; set; }
        public double? VAT { get; set; }
        public decimal? Price1 { get; set; }
        public decimal? Price2 { get; set; }
        public decimal? Price3 { get; set; }
        public decimal? Price4 { get; set; }
    }
}
