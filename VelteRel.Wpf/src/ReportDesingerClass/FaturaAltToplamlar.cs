// ReSharper disable once CheckNamespace
namespace VelteRel.Wpf.ReportDesingerClass
{
    /// <summary>
    /// Invoice totals; each is nullable, so an unset total stays null rather than zero.
    /// </summary>
    public class FaturaAltToplamlar
    {
        public decimal? ToplamIndirim { get; set; }
        public decimal? AraToplam { get; set; }
        public decimal? KdvToplam { get; set; }
        public decimal? GenelToplam { get; set; }

    }
}
