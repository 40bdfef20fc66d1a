/*
 * Supplies the shared database: xUnit makes one Veritabani for every class in the Veritabani
 * collection. The constructor builds a temporary SQLite file with a unique name from the schema
 * script and points BaseClass.MConfigClass at it. Dispose clears pooled connections first, so that
 * no pooled connection still holds the file when it is deleted.
 */
using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

namespace VelteRel.Tests
{
    /// <summary>A fresh SQLite database made from the DAL's schema script; MConfigClass points the data layer at it.</summary>
    public class Veritabani : IDisposable
    {
        /// <summary>
        /// A cutoff far in the future, so the write gate lets the other tests write;
        /// YazmaKapisiTests puts it back after changing it.
        /// </summary>
        public const string AcikTarih = "2099-12-31";
        public readonly string Dosya = Path.Combine(Path.GetTempPath(), "velterel-" + Guid.NewGuid().ToString("N") + ".db");

        public Veritabani()
        {
            using (var baglanti = new SQLiteConnection("Data Source=" + Dosya))
            using (var komut = baglanti.CreateCommand())
            {
                baglanti.Open();
                komut.CommandText = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VelteRel.sqlite.sql"));
                komut.ExecuteNonQuery();
            }
            BaseClass.MConfigClass = new MConfigClass { SqlServer = Dosya, Database = "VelteRel", Username = "sa", Password = "sifre", SonIslemTarihi = AcikTarih };
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(Dosya);
        }
    }

    [CollectionDefinition("Veritabani")]
    public class VeritabaniKoleksiyonu : ICollectionFixture<Veritabani> { }
}
