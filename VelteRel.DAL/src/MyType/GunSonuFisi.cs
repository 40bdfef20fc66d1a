/*
 * Summary for a period. Every total, date and count is a string, so any formatting has to happen
 * before the values are set. The breakdown lists hold rows with nullable decimal amounts. The
 * nested row types are plain holders, and GiderlerGelirler is shared by the expense, income and
 * cash-box lists, with its AciklamaAdi naming the line. Nothing in this class computes a total
 * from the lists, so each string has to be filled in alongside them.
 */
using System.Collections.Generic;

namespace VelteRel.DAL.MyType
{

    public class GunSonuFisi
    {
        public string ToplamPesinSatisTutari { get; set; }

        public string ToplamVeresiye { get; set; }

        public string ToplamaSatis { get; set; }

        public string CariTahsilatToplam { get; set; }

        public string CariOdemeToplam { get; set; }

        public string GenelGiderToplam { get; set; }

        public string GenelGelirToplam { get; set; }

        /// <summary>
        /// Tarih1 and Tarih2 are strings too, so nothing checks their order.
        /// </summary>
        public string Tarih1 { get; set; }

        public string Tarih2 { get; set; }

        public string SatisSayisi { get; set; }

        public string NakitTahsilatToplami { get; set; }

        public string VeresiyeToplami { get; set; }

        public string POSToplami { get; set; }

        public string ToplamNakit { get; set; }

        public string ToplamPOS { get; set; }

        public string ToplamSatis { get; set; }

        public string ToplamGelir { get; set; }

        public string ToplamGider { get; set; }

        public string ToplamOdeme { get; set; }

        public string GelirlerToplami { get; set; }

        public string GiderlerToplami { get; set; }

        public string ToplamGelirGiderFark { get; set; }

        /// <summary>
        /// Cash shortage and surplus booked in the period (KasaHareketiIslemTuru.KasaAcigi / KasaFazlasi).
        /// </summary>
        public string ToplamAcik { get; set; }

        public string ToplamFazla { get; set; }

        /// <summary>
        /// Each list stays null until it is set, because none has an initializer.
        /// </summary>
        public List<CariSatislar> CariSatisListesi { get; set; }

        public List<Tahsilatlar> TahsilatListesi { get; set; }

        public List<Odemeler> OdemeListesi { get; set; }

        /// <summary>
        /// GiderListesi and GelirListesi share one row type, so only the list a row sits in marks
        /// it as expense or income.
        /// </summary>
        public List<GiderlerGelirler> GiderListesi { get; set; }

        public List<GiderlerGelirler> GelirListesi { get; set; }

        public List<StokSatislari> StokSatisListesi { get; set; }

        /// <summary>
        /// Net take of each cash box in the period (box name in AciklamaAdi).
        /// </summary>
        public List<GiderlerGelirler> KasaListesi { get; set; }

        public class CariSatislar
        {
            /// <summary>
            /// Carries the account key next to the name; Tahsilatlar and Odemeler rows hold only
            /// the name.
            /// </summary>
            public int CariRef { get; set; }

            public string CariAdi { get; set; }

            public decimal? Tutar { get; set; }
        }

        public class Tahsilatlar
        {
            public string CariAdi { get; set; }

            public decimal? Tutar { get; set; }
        }

        public class Odemeler
        {
            public string CariAdi { get; set; }

            public decimal? Tutar { get; set; }
        }

        public class GiderlerGelirler
        {
            public string AciklamaAdi { get; set; }

            public decimal? Tutar { get; set; }
        }

        public class StokSatislari
        {
            public string StokAdi { get; set; }

            /// <summary>
            /// Miktar is text while Tutar is a nullable decimal, so quantities cannot be summed
            /// without parsing them.
            /// </summary>
            public string Miktar { get; set; }

            public string BirimAdi { get; set; }

            public decimal? Tutar { get; set; }
        }
    }
}
