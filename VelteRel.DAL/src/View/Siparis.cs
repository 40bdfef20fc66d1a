/*
 * Row shape for an order header: account, an optional invoice link through InvoiceRef,
 * FaturaBelgeNo and FaturalanmaTarihi, dates, totals, discount, and the type held both as a
 * nullable int and as a SiparisBelgeTurleri value.
 */
using System;

namespace VelteRel.DAL.View
{
    using Enums;

    public class Siparis
    {
        public int SiparisId { get; set; }

        public Nullable<int> CariRef { get; set; }

        public Nullable<int> InvoiceRef { get; set; }

        public string BelgeNo { get; set; }

        public string BelgeTuruAdi { get; set; }

        public string CariAdi { get; set; }

        public Nullable<System.DateTime> FaturalanmaTarihi { get; set; }

        public string FaturaBelgeNo { get; set; }
        public Nullable<System.DateTime> SiparisTarihi { get; set; }

        public Nullable<System.DateTime> VadeTarihi { get; set; }

        public Nullable<int> BelgeTuru { get; set; }

        public Nullable<decimal> NetToplam { get; set; }

        public string SlsMan { get; set; }

        /// <summary>
        /// Typed as SiparisBelgeTurleri and set apart from BelgeTuru; it reads the enum's zero
        /// value when unset.
        /// </summary>
        public VelteRel.DAL.Enums.SiparisBelgeTurleri EnumFaturaBelgeTuru { get; set; }

        public Nullable<decimal> AraToplam { get; set; }

        public Nullable<decimal> Kdv { get; set; }

        public string CariKod { get; set; }
        /// <summary>
        /// Nullable, so an unset row reads null, not false.
        /// </summary>
        public Nullable<bool> Status { get; set; }
        public Nullable<decimal> FaturaIskontoTutar { get; set; }
        public string Aciklama { get; set; }

        public Siparis()
        {

        }
    }
}
