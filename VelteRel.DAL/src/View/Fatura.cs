/*
 * Row shape for an invoice header with account, cash box, amounts, discount, dates and document
 * type.
 */
using System;

namespace VelteRel.DAL.View
{
    using Enums;

    public class Fatura
    {
        public Nullable<int> CariRef { get; set; }

        public string BelgeNo { get; set; }

        public string BelgeTuruAdi { get; set; }

        public string CariAdi { get; set; }

        public int FaturaId { get; set; }

        public Nullable<System.DateTime> SatisTarihi { get; set; }

        public Nullable<System.DateTime> VadeTarihi { get; set; }

        /// <summary>
        /// BelgeTuru and EnumFaturaBelgeTuru are separate properties with nothing here linking
        /// them, so setting one leaves the other unchanged; the enum reads its zero value when
        /// unset.
        /// </summary>
        public Nullable<int> BelgeTuru { get; set; }

        public Nullable<decimal> NetToplam { get; set; }

        public string SlsMan { get; set; }

        public FaturaBelgeTurleri EnumFaturaBelgeTuru { get; set; }

        public Nullable<decimal> AraToplam { get; set; }

        public Nullable<decimal> Kdv { get; set; }
        public Nullable<int> KasaRef { get; set; }
        public string KasaAdi { get; set; }

        public string CariKod { get; set; }
        /// <summary>
        /// Nullable, so null and false are distinct states.
        /// </summary>
        public Nullable<bool> ParcaliOdemeMi { get; set; }
        public Nullable<decimal> FaturaIskontoTutar { get; set; }
        public string Aciklama { get; set; }

        public Fatura()
        {

        }
    }

}
