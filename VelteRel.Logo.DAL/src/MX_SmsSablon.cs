/*
 * Template row holding a LogicalRef, a template name and its text.
 */
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL
{
    public class MX_SmsSablon
    {
        
        public int LogicalRef { get; set; }

        public string SablonAdi { get; set; }

        public string Sablon { get; set; }
    }
}
