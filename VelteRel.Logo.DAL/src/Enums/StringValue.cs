/*
 * Marks a field, such as an enum member, with one text in Value.
 */
using System;

namespace VelteRel.Logo.DAL
{
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValue : Attribute
    {
        public StringValue(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
