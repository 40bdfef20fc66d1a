/*
 * Entity type for a record with Code, Name, Type and HesapNo, plus the MX_001_BANKLINE rows that
 * point to it.
 */
namespace VelteRel.DAL
{
    using System;
    using System.Collections.Generic;
    
    public class MX_001_Bank
    {
        public MX_001_Bank()
        {
            // The set is empty at construction, so Add works on an unsaved instance.
            this.MX_001_BANKLINE = new HashSet<MX_001_BANKLINE>();
        }
    
        public int LogicalRef { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public Nullable<int> Type { get; set; }
        public string HesapNo { get; set; }
    
        public virtual ICollection<MX_001_BANKLINE> MX_001_BANKLINE { get; set; }
    }
}
