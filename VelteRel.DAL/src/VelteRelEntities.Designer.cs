namespace VelteRel.DAL
{
    using System;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Core.Objects;
    using System.Linq;
    
    public class VelteRelEntities : DbContext
    {
        public VelteRelEntities()
            : base("name=VelteRelEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<MX_001_Aciklamalar> MX_001_Aciklamalar { get; set; }
        public virtual DbSet<MX_001_Bank> MX_001_Bank { get; set; }
        public virtual DbSet<MX_001_BANKLINE> MX_001_BANKLINE { get; set; }
        public virtual DbSet<MX_001_BARCODE> MX_001_BARCODE { get; set; }
        public virtual DbSet<MX_001_Birim> MX_001_Birim { get; set; }
        public virtual DbSet<MX_001_Categories> MX_001_Categories { get; set; }
        public virtual DbSet<MX_001_CEKSENETLER> MX_001_CEKSENETLER { get; set; }
        public virtual DbSet<MX_001_CLCARD> MX_001_CLCARD { get; set; }
        public virtual DbSet<MX_001_CLFLINE> MX_001_CLFLINE { get; set; }
        public virtual DbSet<MX_001_INVOICE> MX_001_INVOICE { get; set; }
        public virtual DbSet<MX_001_ITEMS> MX_001_ITEMS { get; set; }
        public virtual DbSet<MX_001_Kasa> MX_001_Kasa { get; set; }
        public virtual DbSet<MX_001_KSLINES> MX_001_KSLINES { get; set; }
        public virtual DbSet<MX_001_LOG> MX_001_LOG { get; set; }
        public virtual DbSet<MX_001_Mark> MX_001_Mark { get; set; }
        public virtual DbSet<MX_001_Mensei> MX_001_Mensei { get; set; }
        public virtual DbSet<MX_001_ORFICHE> MX_001_ORFICHE { get; set; }
        public virtual DbSet<MX_001_ORFLINE> MX_001_ORFLINE { get; set; }
        public virtual DbSet<MX_001_Puan> MX_001_Puan { get; set; }
        public virtual DbSet<MX_001_Saticilar> MX_001_Saticilar { get; set; }
        public virtual DbSet<MX_001_SLSMAN> MX_001_SLSMAN { get; set; }
        public virtual DbSet<MX_001_STLINE> MX_001_STLINE { get; set; }
        public virtual DbSet<MX_001_VatGroup> MX_001_VatGroup { get; set; }
        public virtual DbSet<MX_BarkodSablon> MX_BarkodSablon { get; set; }
        public virtual DbSet<MX_CLCARDGRUP> MX_CLCARDGRUP { get; set; }
        public virtual DbSet<MX_Parameters> MX_Parameters { get; set; }
        public virtual DbSet<MX_RafEtiketiListesi> MX_RafEtiketiListesi { get; set; }
        public virtual DbSet<MX_SmsSablon> MX_SmsSablon { get; set; }
        public virtual DbSet<sysdiagrams> sysdiagrams { get; set; }
        public virtual DbSet<MX_001_BarTerazi> MX_001_BarTerazi { get; set; }
        public virtual DbSet<Vw_analiz_BankaHareket> Vw_analiz_BankaHareket { get; set; }
        public virtual DbSet<Vw_analiz_CariHareket> Vw_analiz_CariHareket { get; set; }
        public virtual DbSet<Vw_analiz_KasaHareket> Vw_analiz_KasaHareket { get; set; }
        public virtual DbSet<Vw_analiz_StokHareket> Vw_analiz_StokHareket { get; set; }
        public virtual DbSet<Vw_Aylik_Satis_Raporu> Vw_Aylik_Satis_Raporu { get; set; }
        public virtual DbSet<Vw_Bankalar> Vw_Bankalar { get; set; }
        public virtual DbSet<Vw_Cariler> Vw_Cariler { get; set; }
        public virtual DbSet<Vw_CekSenet> Vw_CekSenet { get; set; }
        public virtual DbSet<Vw_Durum_Rapor> Vw_Durum_Rapor { get; set; }
        public virtual DbSet<Vw_Gunluk_Satis_Raporu> Vw_Gunluk_Satis_Raporu { get; set; }
        public virtual DbSet<Vw_Kasalar> Vw_Kasalar { get; set; }
        public virtual DbSet<Vw_Stoklar> Vw_Stoklar { get; set; }
        public virtual DbSet<Vw_Stoklar_Fiyat_Analizi> Vw_Stoklar_Fiyat_Analizi { get; set; }
    
        public virtual int sp_alterdiagram(string diagramname, Nullable<int> owner_id, Nullable<int> version, byte[] definition)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            var versionParameter = version.HasValue ?
                new ObjectParameter("version", version) :
                new ObjectParameter("version", typeof(int));
    
            var definitionParameter = definition != null ?
                new ObjectParameter("definition", definition) :
                new ObjectParameter("definition", typeof(byte[]));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_alterdiagram", diagramnameParameter, owner_idParameter, versionParameter, definitionParameter);
        }
    
        public virtual int sp_creatediagram(string diagramname, Nullable<int> owner_id, Nullable<int> version, byte[] definition)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            var versionParameter = version.HasValue ?
                new ObjectParameter("version", version) :
                new ObjectParameter("version", typeof(int));
    
            var definitionParameter = definition != null ?
                new ObjectParameter("definition", definition) :
                new ObjectParameter("definition", typeof(byte[]));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_creatediagram", diagramnameParameter, owner_idParameter, versionParameter, definitionParameter);
        }
    
        public virtual int sp_dropdiagram(string diagramname, Nullable<int> owner_id)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_dropdiagram", diagramnameParameter, owner_idParameter);
        }
    
        public virtual ObjectResult<sp_helpdiagramdefinition_Result> sp_helpdiagramdefinition(string diagramname, Nullable<int> owner_id)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<sp_helpdiagramdefinition_Result>("sp_helpdiagramdefinition", diagramnameParameter, owner_idParameter);
        }
    
        public virtual ObjectResult<sp_helpdiagrams_Result> sp_helpdiagrams(string diagramname, Nullable<int> owner_id)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction<sp_helpdiagrams_Result>("sp_helpdiagrams", diagramnameParameter, owner_idParameter);
        }
    
        public virtual int sp_renamediagram(string diagramname, Nullable<int> owner_id, string new_diagramname)
        {
            var diagramnameParameter = diagramname != null ?
                new ObjectParameter("diagramname", diagramname) :
                new ObjectParameter("diagramname", typeof(string));
    
            var owner_idParameter = owner_id.HasValue ?
                new ObjectParameter("owner_id", owner_id) :
                new ObjectParameter("owner_id", typeof(int));
    
            var new_diagramnameParameter = new_diagramname != null ?
                new ObjectParameter("new_diagramname", new_diagramname) :
                new ObjectParameter("new_diagramname", typeof(string));
    
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_renamediagram", diagramnameParameter, owner_idParameter, new_diagramnameParameter);
        }
    
        public virtual int sp_upgraddiagrams()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("sp_upgraddiagrams");
        }

        public virtual int SP_Jalmevex_Yedekle(string konum, string yedekadi)
        {
            var konumParameter = konum != null ?
                new ObjectParameter("konum", konum) :
                new ObjectParameter("konum", typeof(string));

            var yedekadiParameter = yedekadi != null ?
                new ObjectParameter("yedekadi", yedekadi) :
                new ObjectParameter("yedekadi", typeof(string));

            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("SP_Jalmevex_Yedekle", konumParameter, yedekadiParameter);
        }
    
        [DbFunction("VelteRelEntities", "FN_KAR_HESAPLA")]
        public virtual IQueryable<FN_KAR_HESAPLA_Result> FN_KAR_HESAPLA(Nullable<decimal> pRM_SON_ALIS, Nullable<decimal> pRM_SATIS, Nullable<double> pRM_AMOUNT)
        {
            var pRM_SON_ALISParameter = pRM_SON_ALIS.HasValue ?
                new ObjectParameter("PRM_SON_ALIS", pRM_SON_ALIS) :
                new ObjectParameter("PRM_SON_ALIS", typeof(decimal));
    
            var pRM_SATISParameter = pRM_SATIS.HasValue ?
                new ObjectParameter("PRM_SATIS", pRM_SATIS) :
                new ObjectParameter("PRM_SATIS", typeof(decimal));
    
            var pRM_AMOUNTParameter = pRM_AMOUNT.HasValue ?
                new ObjectParameter("PRM_AMOUNT", pRM_AMOUNT) :
                new ObjectParameter("PRM_AMOUNT", typeof(double));
    
            return ((IObjectContextAdapter)this).ObjectContext.CreateQuery<FN_KAR_HESAPLA_Result>("[VelteRelEntities].[FN_KAR_HESAPLA](@PRM_SON_ALIS, @PRM_SATIS, @PRM_AMOUNT)", pRM_SON_ALISParameter, pRM_SATISParameter, pRM_AMOUNTParameter);
        }

        public virtual int VelteRel()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("VelteRel");
        }

        public virtual int UserDataBaseBackUp()
        {
            return ((IObjectContextAdapter)this).ObjectContext.ExecuteFunction("UserDataBaseBackUp");
        }
    }
}
