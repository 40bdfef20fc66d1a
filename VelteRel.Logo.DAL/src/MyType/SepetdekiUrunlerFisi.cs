/*
 * Basket slip line whose name, count and amount are all preformatted strings.
 */
using VelteRel.Logo.DAL;

namespace VelteRel.Logo.DAL.MyType
{
    public class SepetdekiUrunlerFisi
    {
        public string UrunAdi { get; set; }

        public string Adet { get; set; }

        public string Tutar { get; set; }
    }
}
