// Stands in for DevExpress XtraReports (DevExpress.XtraReports.Parameters; not served): report parameters by name.
using System.Collections.ObjectModel;
using System.Linq;

namespace DevExpress.XtraReports.Parameters
{
    public class Parameter
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ParameterCollection : Collection<Parameter>
    {
        /// <summary>The parameter of that name, or null when the report has none.</summary>
        public Parameter this[string name] => this.FirstOrDefault(p => p.Name == name);
    }
}
