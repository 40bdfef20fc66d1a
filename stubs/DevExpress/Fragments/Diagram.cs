// Stand-in for DevExpress Diagram and theme-key types (DevExpress, not served) that the fragments in
// DevExpress.Xpf.Diagram and DevExpress.Xpf.ReportDesigner name; only what those files use.
using System;
using System.ComponentModel;

namespace DevExpress.Utils.Serializing
{
    public class XtraSerializablePropertyAttribute : Attribute { }
}

namespace DevExpress.Xpf.Utils.Themes
{
    public abstract class ThemeKeyExtensionBase<T> { }
}

namespace DevExpress.Diagram.Core
{
    public interface IDiagramItem { }
    public class DiagramStencilCollection { }
    public class StencilCollection { }
    public enum DiagramCategory { Appearance }
    public class DiagramCategoryAttribute : Attribute
    {
        public DiagramCategoryAttribute(DiagramCategory category) { }
    }
    public class ExpandableCornerRadiusConverter : TypeConverter { }
    public class ExpandableThicknessConverter : TypeConverter { }
}

namespace DevExpress.Diagram.Core.Native
{
    public interface IMultiModel { }
    public interface ITransaction { }
    public class DiagramItemFinder { }
}
