/*
 * Reads the StringValue attribute of an enum member and lists every member of an enum type, both
 * by reflection. A member's name, taken from ToString, is looked up as a field of its enum type,
 * and the first StringValue attribute on that field supplies the text. The helpers keep no state
 * and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace VelteRel.DAL.Enums
{
    public static class MyEnum
    {
        /// <summary>
        /// Returns null when the member has no StringValue attribute; the value must be a named
        /// member, because the field lookup goes by its name.
        /// </summary>
        public static string GetStringValue(Enum value)
        {
            string output = null;
            Type type = value.GetType();
            FieldInfo fi = type.GetField(value.ToString());
            StringValue[] attrs = fi.GetCustomAttributes(typeof(StringValue), false) as StringValue[];
            if (attrs.Length > 0)
            {
                output = attrs[0].Value;
            }

            return output;
        }
        /// <summary>
        /// Same lookup as GetStringValue but callable as an extension, so
        /// AciklamaTur.Gelir.StringValue() gives "Gelir".
        /// </summary>
        public static string StringValue(this Enum value)
        {
            string output = null;
            Type type = value.GetType();
            FieldInfo fi = type.GetField(value.ToString());
            StringValue[] attrs = fi.GetCustomAttributes(typeof(StringValue), false) as StringValue[];
            if (attrs.Length > 0)
            {
                output = attrs[0].Value;
            }

            return output;
        }
        public static IEnumerable<T> EnumToList<T>()
        {
            Type enumType = typeof(T);

            // Can't use type constraints on value types, so have to do check like this
            if (enumType.BaseType != typeof(Enum))
                throw new ArgumentException("T must be of type System.Enum");

            Array enumValArray = Enum.GetValues(enumType);
            List<T> enumValList = new List<T>(enumValArray.Length);

            // Each boxed value is unboxed to int, which works only for enums whose underlying type
            // is int, and is then parsed back into T; for AciklamaTur the result is Gider, then
            // Gelir.
            foreach (int val in enumValArray)
            {
                enumValList.Add((T)Enum.Parse(enumType, val.ToString()));
            }
            return enumValList;
        }
    }
}
