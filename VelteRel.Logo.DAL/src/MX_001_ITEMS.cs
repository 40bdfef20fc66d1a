/*
 * Plain property bag; IsTerazi and PLU are nullable, so null stays distinct from false.
 */
namespace VelteRel.Logo.DAL
{
    public class MX_001_ITEMS
    {
        public int LogicalRef { get; set; }
        public int? ItemRef { get; set; }
        public bool? IsTerazi { get; set; }
        public bool? PLU { get; set; }
    }
}
