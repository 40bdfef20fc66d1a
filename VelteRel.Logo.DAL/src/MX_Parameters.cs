/*
 * Settings record holding printer, scale and port names, company contact fields, SMS account
 * fields and sales options. Every field except Id is nullable, so callers must treat null as unset
 * rather than as false or zero.
 */
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL
{
    public class MX_Parameters
    {
        
        public int Id { get; set; }

        public int? PesinSatisHesabi { get; set; }

        public int? OnTanimKasa { get; set; }

        public string OnTanimFisYazici { get; set; }

        public bool? FisYaziciAktifMi { get; set; }

        public bool? DevamliFisBasilsinMi { get; set; }

        public string OnTanimBarkodYazici { get; set; }

        public string OnTanimTeraziPort { get; set; }

        public string OnTanimYazarKasaPort { get; set; }

        public bool? YazarKasaAktifMi { get; set; }

        public bool? DevamliYazarKasaBasilsinMi { get; set; }

        public string FirmaAdi { get; set; }

        public string FirmaTelefonu { get; set; }

        public string FirmaAdres { get; set; }

        public string FirmaEmail { get; set; }

        public string FirmaWeb { get; set; }

        public string FirmaVD { get; set; }

        public string FirmaVN { get; set; }

        public int? DefaultSatisAlani { get; set; }

        public string FisAciklama { get; set; }

        public bool? SaticiDanismaniTakip { get; set; }

        public decimal? PuanOrani { get; set; }

        public long? BarkodlamaNo { get; set; }

        public string SmsKullaniciAdi { get; set; }

        public string SmsSifre { get; set; }

        public string SmsGorunenAd { get; set; }

        public bool? SatisSonrasiCariEkleme { get; set; }

        /// <summary>
        /// This is a plain int? rather than the RiskAsimiKontrol enum of the same name, so
        /// comparing the two needs a cast; for example, 2 corresponds to SatisOncesiUyariver.
        /// </summary>
        public int? RiskAsimiKontrol { get; set; }
    }
}
