// ReSharper disable once CheckNamespace
namespace VelteRel.Wpf.ReportDesingerClass
{
    /// <summary>
    /// Invoice header fields reached through ReportData.FaturaBilgi; every field is a plain string,
    /// so date and amount values must already be formatted text when set, and an unset field stays
    /// null.
    /// </summary>
    public class FaturaBilgi
    {
        public string CariAdi { get; set; }
        public string Telefon { get; set; }
        public string Adres { get; set; }
        public string VergiDairesi { get; set; }
        public string VergiNo { get; set; }
        public string Il { get; set; }
        public string CariCode { get; set; }
        public string FaturaTarihSaati { get; set; }
        public string DuzenlemeTarihi { get; set; }
        public string VadeTarihi { get; set; }
        public string YaziylaTutar { get; set; }
        public string CariSonBakiye { get; set; }
        public string Aciklama { get; set; }

    }
}
