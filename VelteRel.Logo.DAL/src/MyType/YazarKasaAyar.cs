/*
 * Connection settings kept as strings, with TCPMi and SERIMi as separate flags; nothing here
 * prevents both from being true.
 */
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL.MyType
{
    public class YazarKasaAyar
    {
        public string TCPIP { get; set; }

        public string TCPPORT { get; set; }

        public string SERIPORT { get; set; }

        public string BOUDRATE { get; set; }

        public string FISCALID { get; set; }

        public bool TCPMi { get; set; }

        public bool SERIMi { get; set; }
    }
}
