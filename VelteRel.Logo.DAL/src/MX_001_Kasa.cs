/*
 * Plain property bag for one record; OdemeTipi is a nullable bool with three states (true, false,
 * null) and YazarKasaIndex is a string.
 */
namespace VelteRel.Logo.DAL
{
    public class MX_001_Kasa
    {
        public int LogicalRef { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public bool? OdemeTipi { get; set; }
        public string YazarKasaIndex { get; set; }
    }
}
