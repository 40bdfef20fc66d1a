/*
 * Entity Framework context for a database-first model: the constructor binds to a named connection
 * string, building the model from code is blocked, and each DbSet property gives LINQ query and
 * change-tracking access to one entity set of that model.
 */
namespace VelteRel.Logo.DAL
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class MIMAXLOGODBEntities : DbContext
    {
        /// <summary>
        /// The "name=" form makes Entity Framework look the string up in the application config and
        /// throw if it is absent, instead of falling back to a database chosen by convention.
        /// </summary>
        public MIMAXLOGODBEntities()
            : base("name=MIMAXLOGODBEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Entity Framework calls this only when it would build the model from code; throwing
            // here makes sure the model always comes from the metadata named in the connection
            // string.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<MX_001_LOG> MX_001_LOG { get; set; }
        public virtual DbSet<MX_001_Saticilar> MX_001_Saticilar { get; set; }
        public virtual DbSet<MX_Parameters> MX_Parameters { get; set; }
        public virtual DbSet<MX_SmsSablon> MX_SmsSablon { get; set; }
        public virtual DbSet<MX_001_Puan> MX_001_Puan { get; set; }
        public virtual DbSet<MX_001_SLSMAN> MX_001_SLSMAN { get; set; }
        public virtual DbSet<MV_001_PuanHareketleri> MV_001_PuanHareketleri { get; set; }
        public virtual DbSet<LG_001_01_PAYTRANS> LG_001_01_PAYTRANS { get; set; }
        public virtual DbSet<LG_001_01_STFICHE> LG_001_01_STFICHE { get; set; }
        public virtual DbSet<LG_001_01_INVOICE> LG_001_01_INVOICE { get; set; }
        public virtual DbSet<LG_001_01_CLFLINE> LG_001_01_CLFLINE { get; set; }
        public virtual DbSet<LG_001_01_STLINE> LG_001_01_STLINE { get; set; }
        public virtual DbSet<MV_001_CLCARD> MV_001_CLCARD { get; set; }
        public virtual DbSet<MX_001_ITEMS> MX_001_ITEMS { get; set; }
        public virtual DbSet<MV_001_URUNLISTESI> MV_001_URUNLISTESI { get; set; }
        public virtual DbSet<MX_001_SPECODE> MX_001_SPECODE { get; set; }
        public virtual DbSet<MV_001_KATEGORILER> MV_001_KATEGORILER { get; set; }
        public virtual DbSet<MV_001_STOKHAREKETLERI> MV_001_STOKHAREKETLERI { get; set; }
        public virtual DbSet<MV_001_FATURALAR> MV_001_FATURALAR { get; set; }
        public virtual DbSet<MV_001_CARIHAREKETLERI> MV_001_CARIHAREKETLERI { get; set; }
        public virtual DbSet<MX_001_Kasa> MX_001_Kasa { get; set; }
    }
}
