/*
 * Data for an end-of-day slip: totals and a date range stored as preformatted strings, plus lists
 * of per-account sales, collections, payments, expenses, income and stock sales. The nested
 * classes are plain row shapes filled by the caller, and nothing here computes the totals from the
 * lists.
 */
using System.Collections.Generic;
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL.MyType
{
    public class GunSonuFisi
    {
        /// <summary>
        /// Totals and dates are strings, so they must be formatted before they are set, while the
        /// list rows keep decimal? amounts.
        /// </summary>
        public string ToplamPesinSatisTutari { get; set; }

        public string ToplamVeresiye { get; set; }

        public string ToplamaSatis { get; set; }

        public string CariTahsilatToplam { get; set; }

        public string CariOdemeToplam { get; set; }

        public string GenelGiderToplam { get; set; }

        public string GenelGelirToplam { get; set; }

        public string Tarih1 { get; set; }

        public string Tarih2 { get; set; }

        public List<CariSatislar> CariSatisListesi { get; set; }

        public List<Tahsilatlar> TahsilatListesi { get; set; }

        public List<Odemeler> OdemeListesi { get; set; }

        /// <summary>
        /// The expense and income lists share the GiderlerGelirler row type and are told apart only
        /// by which list holds a row.
        /// </summary>
        public List<GiderlerGelirler> GiderListesi { get; set; }

        public List<GiderlerGelirler> GelirListesi { get; set; }

        public List<StokSatislari> StokSatisListesi { get; set; }

        public class CariSatislar
        {
            public int CariRef { get; set; }

            public string CariAdi { get; set; }

            public decimal? Tutar { get; set; }

            public short? TRCODE { get; set; }
        }

        public class Tahsilatlar
        {
            public string CariAdi { get; set; }

            public decimal? Tutar { get; set; }
        }

        /// <summary>
        /// Odemeler has the same shape as Tahsilatlar but is a separate type, so a row of one can't
        /// be added to the other's list.
        /// </summary>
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
            /// Miktar is text, unlike the decimal? Tutar, so the quantity is carried as given, with
            /// BirimAdi beside it.
            /// </summary>
            public string Miktar { get; set; }

            public string BirimAdi { get; set; }

            public decimal? Tutar { get; set; }
        }
    }
}
