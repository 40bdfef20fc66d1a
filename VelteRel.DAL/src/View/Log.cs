/*
 * Adds a text IslemAdi to everything inherited from MX_001_LOG.
 */
namespace VelteRel.DAL.View
{
    public class Log :MX_001_LOG
    {
        public string IslemAdi { get; set; }
    }
}
