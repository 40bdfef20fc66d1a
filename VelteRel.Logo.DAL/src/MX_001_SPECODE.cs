/*
 * Entity row with a non-null int LogicalRef; null in SpeCodeRef, DokunmatikMi or Sira means no
 * value is stored.
 */
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL
{
    public class MX_001_SPECODE
    {
        
        public int LogicalRef { get; set; }

        public int? SpeCodeRef { get; set; }

        public bool? DokunmatikMi { get; set; }

        public int? Sira { get; set; }

        public string ForeGround { get; set; }

        public string BackGround { get; set; }
    }
}
