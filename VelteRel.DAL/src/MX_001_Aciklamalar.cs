/*
 * Entity type listed as a DbSet on VelteRelEntities, holding an identifier, an optional Type
 * number, a name and the MX_001_KSLINES rows linked to it.
 */
namespace VelteRel.DAL
{
    using System;
    using System.Collections.Generic;
    
    public class MX_001_Aciklamalar
    {
        public MX_001_Aciklamalar()
        {
            this.MX_001_KSLINES = new HashSet<MX_001_KSLINES>();
        }
    
        public int LogicalRef { get; set; }
        public Nullable<int> Type { get; set; }
        public string Name { get; set; }
    
        public virtual ICollection<MX_001_KSLINES> MX_001_KSLINES { get; set; }
    }
}
