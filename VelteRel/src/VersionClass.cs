/*
 * Holds one version entry's version, date and description as unvalidated strings.
 */
namespace VelteRel
{
    public class VersionClass
    {
        public string Version
        {
            get;
            set;
        }

        public string Tarih
        {
            get;
            set;
        }

        public string Aciklama
        {
            get;
            set;
        }
    }
}
