/*
 * Per-cashier total with a breakdown of amounts by payment type.
 */
using System.Collections.Generic;

namespace VelteRel.DAL.MyType
{
    public class GunSonuKasiyerBazindaType
    {
        public class GunSonuKasiyerBazindaDetay
        {
            public string OdemeTipi { get; set; }
            public decimal Tutar { get; set; }
        }
        public string KasiyerAdi { get; set; }
        public decimal ToplamTutar { get; set; }
        /// <summary>
        /// ToplamTutar is set on its own; nothing here sums the detail amounts into it.
        /// </summary>
        public List<GunSonuKasiyerBazindaDetay> GunSonuKasiyerBazindaDetayListesi { get; set; }
    }
}
