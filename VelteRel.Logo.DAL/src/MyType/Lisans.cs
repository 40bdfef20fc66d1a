/*
 * Holds two strings, HDD_SERI and WINDOWS_KULLANICISI, and contains no logic.
 */
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL.MyType
{
    public class Lisans
    {
        public string HDD_SERI { get; set; }

        public string WINDOWS_KULLANICISI { get; set; }
    }
}
