using System;
using System.Configuration;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using System.Data.SQLite;
using System.IO;

namespace VelteRel.Logo.Tests
{
    /// <summary>A new SQLite file at the data source App.config's MIMAXLOGODBEntities names, built from 010's schema script.</summary>
    public class LogoVeritabani
    {
        readonly string baglanti;

        public LogoVeritabani()
        {
            var giris = new EntityConnectionStringBuilder(ConfigurationManager.ConnectionStrings["MIMAXLOGODBEntities"].ConnectionString);
            var kaynak = new SqlConnectionStringBuilder(giris.ProviderConnectionString).DataSource;
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, kaynak.Replace("|DataDirectory|", "")));
            baglanti = "Data Source=" + kaynak;
            Calistir(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MIMAXLOGODB.sqlite.sql")));
        }

        /// <summary>Runs SQL with @p0, @p1 ... bound to the values; returns the last inserted row id.</summary>
        public int Calistir(string sql, params object[] degerler)
        {
            using (var c = new SQLiteConnection(baglanti))
            {
                c.Open();
                var komut = new SQLiteCommand(sql, c);
                for (int i = 0; i < degerler.Length; i++)
                    komut.Parameters.AddWithValue("@p" + i, degerler[i]);
                komut.ExecuteNonQuery();
                return (int)c.LastInsertRowId;
            }
        }
    }
}
