/*
 * Typed ArrayList of invoice lines that reports FaturaUrun's properties whatever accessors are
 * passed, so a designer sees the line fields even when the list is empty.
 */
using System.Collections;
using System.ComponentModel;

// ReSharper disable once CheckNamespace
namespace VelteRel.Wpf.ReportDesingerClass
{
    public class FaturaUrunCollection : ArrayList, ITypedList
    {
        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {         
                    return TypeDescriptor.GetProperties(typeof(FaturaUrun));                
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
        {
            return "FaturaUruns";
        }        
    }
}
