/*
 * Extends the MX_001_LOG row with an IslemAdi text that callers fill.
 */
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL.View
{
    public class Log : MX_001_LOG
    {
        public string IslemAdi{ get; set; }
    }
}
