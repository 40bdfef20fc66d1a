/*
 * Entity type with a BirimName and the MX_001_ITEMS rows linked to it; the collection starts as an
 * empty set on construction.
 */
namespace VelteRel.DAL
{
    using System.Collections.Generic;
    
    public class MX_001_Birim
    {
        public MX_001_Birim()
        {
            this.MX_001_ITEMS = new HashSet<MX_001_ITEMS>();
        }
    
        public int LogicalRef { get; set; }
        public string BirimName { get; set; }
    
        public virtual ICollection<MX_001_ITEMS> MX_001_ITEMS { get; set; }
    }
}
