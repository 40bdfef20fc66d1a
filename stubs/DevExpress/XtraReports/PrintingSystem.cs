// Stands in for DevExpress XtraReports' printing system (DevExpress.XtraPrinting; not served): the pages a report holds.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
    public class Page { }

    public class PrintingSystemBase
    {
        public List<Page> Pages { get; } = new List<Page>();
        public bool ContinuousPageNumbering { get; set; }
    }
}
