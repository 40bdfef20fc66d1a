// Stand-in for SQL Server: SQLite's provider services under SQL Server's store type names. The model's
// ssdl keeps SQL Server types (bigint, nvarchar(max), varbinary(max)); SQLite's manifest knows
// them as integer, nvarchar and blob, so this manifest adds those names and hands all work to SQLite.
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.SQLite.EF6;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SqlServer.Replacement
{
    class SqlServerTurAdlari : DbProviderServices
    {
        readonly DbProviderServices ic;

        public SqlServerTurAdlari(DbProviderServices ic) { this.ic = ic; }

        protected override string GetDbProviderManifestToken(DbConnection connection) => ic.GetProviderManifestToken(connection);

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => new Manifest(ic.GetProviderManifest(manifestToken));

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
            => ic.CreateCommandDefinition(((Manifest)providerManifest).Ic, commandTree);

        public override object GetService(System.Type type, object key) => ic.GetService(type, key) ?? base.GetService(type, key);

        class Manifest : DbXmlEnabledProviderManifest
        {
            // SQL Server name -> SQLite name
            static readonly Dictionary<string, string> Adlar = new Dictionary<string, string>
            {
                { "bigint", "integer" }, { "nvarchar(max)", "nvarchar" }, { "varbinary(max)", "blob" }
            };

            public readonly DbProviderManifest Ic;

            public Manifest(DbProviderManifest ic) : base(Xml()) { Ic = ic; }

            static XmlReader Xml()
            {
                var xml = XDocument.Load(typeof(SQLiteProviderFactory).Assembly.GetManifestResourceStream("System.Data.SQLite.SQLiteProviderServices.ProviderManifest.xml"));
                var tipler = xml.Root.Elements().First(e => e.Name.LocalName == "Types");
                foreach (var ad in Adlar)
                {
                    var kopya = new XElement(tipler.Elements().First(e => (string)e.Attribute("Name") == ad.Value));
                    kopya.SetAttributeValue("Name", ad.Key);
                    tipler.Add(kopya);
                }
                return xml.CreateReader();
            }

            TypeUsage Icteki(TypeUsage tur)
            {
                string icAd;
                if (!Adlar.TryGetValue(tur.EdmType.Name, out icAd)) return tur;
                return TypeUsage.CreateDefaultTypeUsage(Ic.GetStoreTypes().First(t => t.Name == icAd));
            }

            public override TypeUsage GetEdmType(TypeUsage storeType) => Ic.GetEdmType(Icteki(storeType));

            /// <summary>
            /// Store types come from SQLite's manifest, so asking for the store type of an EDM type
            /// gives SQLite's type name instead of SQL Server's.
            /// </summary>
            public override TypeUsage GetStoreType(TypeUsage edmType) => Ic.GetStoreType(edmType);

            protected override XmlReader GetDbInformation(string informationType) => Ic.GetInformation(informationType);
        }
    }
}
