/*
 * Gives a report designer the field schema of ReportData and its nested parts through ITypedList,
 * so fields can be listed without any live items. GetItemProperties picks a type from the last
 * accessor in the chain, and GetListName always returns "ReportData".
 */
using System;
using System.Collections;
using System.ComponentModel;

// ReSharper disable once CheckNamespace
namespace VelteRel.Wpf.ReportDesingerClass
{
    public class FaturaDesingerModelCollection : ArrayList, ITypedList
    {
        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            // With no accessors the root list is meant, so control falls to the ReportData schema;
            // an accessor of any unlisted type falls through the same way.
            if (listAccessors != null && listAccessors.Length > 0)
            {
                PropertyDescriptor lastAccessor = listAccessors[listAccessors.Length - 1];
                // A FaturaUrunCollection accessor maps to its element type FaturaUrun, not to the
                // collection's own properties.
                if (lastAccessor.PropertyType.Equals(typeof(FaturaUrunCollection)))
                {
                    return TypeDescriptor.GetProperties(typeof(FaturaUrun));
                }
                if (lastAccessor.PropertyType.Equals(typeof(FaturaBilgi)))
                {
                    return TypeDescriptor.GetProperties(typeof(FaturaBilgi));
                }

                if (lastAccessor.PropertyType.Equals(typeof(FaturaAltToplamlar)))
                {
                    return TypeDescriptor.GetProperties(typeof(FaturaAltToplamlar));
                }
            }
            return TypeDescriptor.GetProperties(typeof(ReportData));
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
        {
            return "ReportData";
        }
    }
}
