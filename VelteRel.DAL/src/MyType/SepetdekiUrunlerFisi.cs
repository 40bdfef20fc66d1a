/*
 * One basket line on a receipt, with quantity and amount held as text.
 */
namespace VelteRel.DAL.MyType
{
    public class SepetdekiUrunlerFisi
    {
        public string UrunAdi { get; set; }
        public string Adet { get; set; }
        public string Tutar { get; set; }
        public int No { get; set; }
    }
}
