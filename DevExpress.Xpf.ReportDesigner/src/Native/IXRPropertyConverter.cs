/*
 * Converts property values both ways between a virtual property type and the real one, with the
 * owning object passed to each conversion.
 */
using System;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public interface IXRPropertyConverter {
        object Convert(object value, object owner);
        object ConvertBack(object value, object owner);
        Type VirtualPropertyType { get; }
        Type PropertyType { get; }
    }
}
