/*
 * Entity type for a category with a CategoriName, an optional Sort number, BackGround and
 * ForeGround strings and a DokunmatikMi flag, plus its MX_001_ITEMS rows.
 */
namespace VelteRel.DAL
{
    using System;
    using System.Collections.Generic;
    
    public class MX_001_Categories
    {
        public MX_001_Categories()
        {
            // The set starts empty, so items can be added before saving.
            this.MX_001_ITEMS = new HashSet<MX_001_ITEMS>();
        }
    
        public int LogicalRef { get; set; }
        public string CategoriName { get; set; }
        public Nullable<int> Sort { get; set; }
        public string BackGround { get; set; }
        public string ForeGround { get; set; }
        public Nullable<bool> DokunmatikMi { get; set; }
    
        public virtual ICollection<MX_001_ITEMS> MX_001_ITEMS { get; set; }
    }
}
