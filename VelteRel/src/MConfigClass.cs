/*
 * Mutable holder for database connection fields and a last-operation date; nothing here validates
 * or parses the values.
 */
namespace VelteRel
{
    public class MConfigClass
    {
        // Sunucu
        public string SqlServer
        {
            get;
            set;
        }

        // Kullanıcı Adı
        public string Username
        {
            get;
            set;
        }

        // Parola
        public string Password
        {
            get;
            set;
        }

        // Database
        public string Database
        {
            get;
            set;
        }

        /// <summary>
        /// Kept as text, so date format and parsing are left to callers.
        /// </summary>
        public string SonIslemTarihi
        {
            get;
            set;
        }
    }
}
