/*
 * Model for one account statement: the account, an optional date range, debit, credit and balance
 * totals, parameter settings and a list of movements.
 */
using System;
using System.Collections.Generic;

namespace VelteRel.DAL.MyType
{

    public class CariExtreType
    {
        public CariExtreType()
        {

        }
        /// <summary>
        /// Extends View.CariHareket, so each movement keeps its inherited Borc, Alacak and Bakiye
        /// next to its own list of stock lines.
        /// </summary>
        public class ExtreCariHareket : View.CariHareket
        {
            public List<ExtreCariStok> ExtreCaritokListesi { get; set; }
        }
        public class ExtreCariStok
        {

            public string UrunAdi { get; set; }
            public decimal? Miktar { get; set; }
            public string BirimAdi { get; set; }
            public string BelgeNo { get; set; }
            public decimal? BirimFiyati { get; set; }
            public decimal? Tutar { get; set; }
        }

        public DateTime Tarih { get; set; }
        public DateTime? BaslangicTarihi { get; set; }
        public DateTime? BitisTarihi { get; set; }
        public Vw_Cariler Cari { get; set; }
        public decimal ToplamBorc { get; set; }
        public decimal ToplamAlacak { get; set; }
        public decimal ToplamBakiye { get; set; }
        public List<ExtreCariHareket> ExtreListesi { get; set; }
        public MX_Parameters Ayarlar { get; set; }
    }
}
