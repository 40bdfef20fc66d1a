/*
 * Terminal settings covering receipt and barcode printers, a scale, and a device reached either by
 * TCP address and port or by serial port and baud rate, with flags that choose the link and enable
 * each device.
 */
namespace VelteRel.DAL.MyType
{

    public class TerminalAyar
    {
        public string TCPIP { get; set; }
        public string TCPPORT { get; set; }
        public string SERIPORT { get; set; }
        public string BOUDRATE { get; set; }
        public string FISCALID { get; set; }
        public bool TCPMi { get; set; }
        public bool SERIMi { get; set; }
        public bool YazarKasaAktifMi { get; set; }
        public bool FisYaziciAktifMi { get; set; }
        public bool DevamliFisBasilsinMi { get; set; }
        /// <summary>
        /// The only setting with a default value; every other flag starts false and every string
        /// starts null.
        /// </summary>
        public bool YazarKasaSurekliGondersin { get; set; } = true;
        public string FisYazici { get; set; }
        public string TeraziPort { get; set; }
        public string TeraziTuru { get; set; }
        public string BarkodYazici { get; set; }
    }
}
