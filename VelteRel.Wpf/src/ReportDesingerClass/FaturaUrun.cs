// ReSharper disable once CheckNamespace
namespace VelteRel.Wpf.ReportDesingerClass
{
    /// <summary>
    /// One invoice line. Miktar, KdvOrani and Iskonto are strings while the price and amount fields
    /// are decimals, so only the decimals can be summed or formatted as numbers.
    /// </summary>
    public class FaturaUrun
    {
        public string UrunCode { get; set; }
        public string UrunAdi { get; set; }
        public string Miktar { get; set; }
        public string Birim { get; set; }
        public string KdvOrani { get; set; }
        public decimal BirimFiyati { get; set; }
        public decimal Tutar { get; set; }
        public decimal AraTutar { get; set; }
        public string Iskonto { get; set; }
        public string Barkod1 { get; set; }      
    }
}
