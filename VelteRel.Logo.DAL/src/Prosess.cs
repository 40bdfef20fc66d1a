/*
 * Copies public property values between objects by reflection, matching properties by name.
 * EntityCopyToEntity fills an existing target, while EntityCopyToEntity2 creates a new T and fills
 * it, for example turning a base row into a View subclass that adds display fields.
 */
using System;

namespace VelteRel.Logo.DAL
{
    public static class Prosess
    {
        public static void EntityCopyToEntity(object kaynak, object hedef)
        {
            var hedefPropertyInfoList = hedef.GetType().GetProperties();

            foreach (var propertyInfo in kaynak.GetType().GetProperties())
            {
                foreach (var item in hedefPropertyInfoList)
                {
                    // A property is copied only when the target's type accepts the source's type:
                    // int into int? copies, but int? into int is skipped. Target properties
                    // without a match are left untouched, and the break stops at the first name
                    // match.
                    if (item.Name == propertyInfo.Name && item.PropertyType.IsAssignableFrom(propertyInfo.PropertyType))
                    {
                        item.SetValue(hedef, propertyInfo.GetValue(kaynak, null), null);
                        break;
                    }
                }
            }
        }

        public static T EntityCopyToEntity2<T>(this object kaynak)
        {
            // T needs a public parameterless constructor. Properties with no match keep their
            // defaults; for example, Fatura.BelgeTuruAdi stays null when copying from
            // MV_001_FATURALAR.
            var nesne = (T)Activator.CreateInstance(typeof(T));

            var hedefPropertyInfoList = typeof(T).GetProperties();

            foreach (var propertyInfo in kaynak.GetType().GetProperties())
            {
                foreach (var item in hedefPropertyInfoList)
                {
                    if (item.Name == propertyInfo.Name && item.PropertyType.IsAssignableFrom(propertyInfo.PropertyType))
                    {
                        item.SetValue(nesne, propertyInfo.GetValue(kaynak, null), null);
                        break;
                    }
                }
            }

            return nesne;
        } 
    }
}
