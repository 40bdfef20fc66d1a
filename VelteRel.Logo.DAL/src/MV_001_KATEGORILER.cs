/*
 * Plain property bag for one record with no logic.
 */
namespace VelteRel.Logo.DAL
{
    public class MV_001_KATEGORILER
    {
        public int LOGICALREF { get; set; }
        public bool DokunmatikMi { get; set; }
        public int Sort { get; set; }
        public string CategoriName { get; set; }
        public string BackGround { get; set; }
        public string ForeGround { get; set; }
        /// <summary>
        /// Among the value types only SpeCodeLogicalRef is nullable, so LOGICALREF and Sort read 0
        /// and DokunmatikMi false when left unset.
        /// </summary>
        public int? SpeCodeLogicalRef { get; set; }

    }
}
