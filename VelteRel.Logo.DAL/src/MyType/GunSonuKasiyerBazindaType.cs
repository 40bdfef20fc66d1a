/*
 * Per-cashier end-of-day total with a breakdown by payment type. ToplamTutar is set by the caller
 * and is not summed from the detail list here.
 */
using System.Collections.Generic;
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL.MyType
{
    public class GunSonuKasiyerBazindaType
    {
        public string KasiyerAdi { get; set; }

        public decimal ToplamTutar { get; set; }

        public List<GunSonuKasiyerBazindaDetay> GunSonuKasiyerBazindaDetayListesi { get; set; }

        public class GunSonuKasiyerBazindaDetay
        {
            public string OdemeTipi { get; set; }

            public decimal Tutar { get; set; }
        }
    }
}
