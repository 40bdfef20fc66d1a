// Stand-in for DevExpress Report Designer types (DevExpress, not served) that the fragments in
// DevExpress.Xpf.ReportDesigner name; only what those files use.
namespace DevExpress.Xpf.Reports.UserDesigner.Native
{
    public class HierarchyCollectionViewSource { }
    public interface IMappedList { }
}

namespace DevExpress.Xpf.Reports.UserDesigner.FieldList
{
    public class FieldListNodeBase { }
}

namespace DevExpress.XtraPrinting
{
    public enum TextAlignment { }
}
