/*
 * Fixed list of user kinds, where each entry pairs a numeric Value with a display Name.
 */
using System.Collections.Generic;

namespace VelteRel.DAL.MyType
{
    public class KullaniciType
    {
        public class KullaniciTypeModel
        {
            public int Value { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Builds a new list on every call, holding Kullanici as 1 and then Admin as 2, so callers
        /// may change it freely.
        /// </summary>
        public static List<KullaniciTypeModel> TypeListesi()
        {
            List<KullaniciTypeModel> liste = new List<KullaniciTypeModel>();
            liste.Add(new KullaniciTypeModel()
            {
                Name = "Kullanici",
                Value = 1
            });
            liste.Add(new KullaniciTypeModel()
            {
                Name = "Admin",
                Value = 2
            });
            return liste;
        }
    }
}
