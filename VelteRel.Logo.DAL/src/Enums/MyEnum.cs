/*
 * Reads the StringValue attribute attached to an enum member and lists the members of an enum
 * type. GetStringValue and the StringValue extension do the same reflection lookup: one is called
 * as a static method, the other as value.StringValue(). EnumToList uses Enum.GetValues alone and
 * needs no attribute.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace VelteRel.Logo.DAL.Enums
{
    public static class MyEnum
    {
        public static string GetStringValue(Enum value)
        {
            string output = null;
            Type type = value.GetType();
            // Finds the field whose name is the value's ToString text. For example, Sign.Giris
            // finds field Giris, whose attribute Value is "Giriş".
            FieldInfo fieldInfo = type.GetField(value.ToString());
            StringValue[] attrs = fieldInfo.GetCustomAttributes(typeof(StringValue), false) as StringValue[];
            // A member without the attribute, such as any Operasyon member, leaves output null,
            // and null is returned.
            if (attrs.Length > 0)
            {
                output = attrs[0].Value;
            }

            return output;
        }

        public static string StringValue(this Enum value)
        {
            string output = null;
            Type type = value.GetType();
            FieldInfo fieldInfo = type.GetField(value.ToString());
            StringValue[] attrs = fieldInfo.GetCustomAttributes(typeof(StringValue), false) as StringValue[];
            if (attrs.Length > 0)
            {
                output = attrs[0].Value;
            }

            return output;
        }

        public static IEnumerable<T> EnumToList<T>()
        {
            Type enumType = typeof(T);

            // Can't use generic type constraints on value types,
            // so have to do check like this
            if (enumType.BaseType != typeof(Enum))
                throw new ArgumentException("T must be of type System.Enum"
                );

            // GetValues orders members by numeric value, not by declaration, so FaturaBelgeTurleri
            // comes back as 6, 7, 8.
            Array enumValArray = Enum.GetValues(enumType);

            List<T> enumValList = new List<T>(enumValArray.Length);

            // Each value is unboxed as int, which needs an int-based enum, then round-tripped
            // through its decimal text. For example, 6 becomes "6" and parses back to
            // MalAlimFaturasi.
            foreach (int val in enumValArray)
            {
                enumValList.Add((T)Enum.Parse(enumType, val.ToString()));
            }

            return enumValList;
        }
    }
}
