/*
 * Plain holder for three nullable decimal values read back together as one row; any of them can be
 * null, so callers check before doing arithmetic.
 */
namespace VelteRel.DAL
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    
    public class FN_KAR_HESAPLA_Result
    {
    
        public Nullable<decimal> SON_ALIS { get; set; }
    
        public Nullable<decimal> KAR_ORANI { get; set; }
    
        public Nullable<decimal> KAR_TUTARI { get; set; }
    }
}
