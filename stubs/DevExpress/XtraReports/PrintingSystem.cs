// Stands in for DevExpress XtraReports' printing system (DevExpress.XtraPrinting; not served): the pages a report holds.
using System.Collections.Generic;

namespace DevExpress.XtraPrinting
{
    public class Page { }

    public class PageList : List<Page> { }

    public class PrintingSystemBase
    {
        public PageList Pages { get; } = new PageList();
        public bool ContinuousPageNumbering { get; set; }
    }
}
