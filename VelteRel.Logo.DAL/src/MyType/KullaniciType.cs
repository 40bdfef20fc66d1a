/*
 * Builds a new list of the two user roles as value and name pairs, taking the values from the
 * KullaniciType enum.
 */
using System.Collections.Generic;
using VelteRel.Logo.DAL;
using VelteRel.Logo.DAL.Enums;

namespace VelteRel.Logo.DAL.MyType
{
    public class KullaniciType
    {
        public static List<KullaniciTypeModel> TypeListesi()
        {
            var list = new List<KullaniciTypeModel>();

            // Inside this namespace the bare name KullaniciType means this class, so the enum is
            // written Enums.KullaniciType. The names are fixed strings, not the enum's StringValue
            // labels.
            list.Add(new KullaniciTypeModel
            {
                Name = "Kullanici",
                Value = (int)Enums.KullaniciType.Kullanici,
            });

            list.Add(new KullaniciTypeModel
            {
                Name = "Admin",
                Value = (int)Enums.KullaniciType.Admin,
            });
            
            return list;
        }

        public class KullaniciTypeModel
        {
            public int Value { get; set; }

            public string Name { get; set; }
        }
    }
}
