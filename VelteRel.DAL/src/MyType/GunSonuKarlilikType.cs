/*
 * Derives purchase cost, profit and profit ratio from the inherited Miktar, Price1 and Tutar, each
 * rounded to two places away from zero. The setters discard any assigned value.
 */
using System;
using VelteRel.DAL.View;

namespace VelteRel.DAL.MyType
{
    public class GunSonuKarlilikType : StokHareket
    {
        public decimal Kar
        {
            get => decimal.Round(this.Tutar - this.SatinAlmaTutari ?? 0, 2, MidpointRounding.AwayFromZero);
            set { }
        }

        public decimal KarOrani
        {
            // Cost 0 gives 0 instead of dividing; otherwise, with Miktar 3 × Price1 2.50 = 7.50
            // and Tutar 10, Kar is 2.50 and the ratio is 0.33.
            get => decimal.Round(this.SatinAlmaTutari == 0 && this.SatinAlmaTutari != null ? 0 : this.Kar / this.SatinAlmaTutari ?? 0, 2, MidpointRounding.AwayFromZero);
            set { }
        }

        public decimal? SatinAlmaTutari
        {
            get => decimal.Round(this.Miktar * this.Price1 ?? 0, 2, MidpointRounding.AwayFromZero);
            set { }
        }
    }
}
