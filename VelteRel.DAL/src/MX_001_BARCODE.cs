/*
 * Entity type pairing a Barcode string with an optional ItemsRef and its MX_001_ITEMS row.
 */
namespace VelteRel.DAL
{
    using System;
    
    public class MX_001_BARCODE
    {
        public int LogicalRef { get; set; }
        public Nullable<int> ItemsRef { get; set; }
        public string Barcode { get; set; }
    
        public virtual MX_001_ITEMS MX_001_ITEMS { get; set; }
    }
}
