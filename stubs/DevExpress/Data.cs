// Stand-in for DevExpress Data (DevExpress.Data, DevExpress.Data.Filtering): summary types and filter criteria
// the VelteRel program names. Nothing here evaluates a criterion.
using System;

namespace DevExpress.Data
{
    public enum SummaryItemType { Sum, Custom }
    public enum CustomSummaryProcess { Start, Finalize }

    public class CustomSummaryEventArgs : EventArgs
    {
        public bool IsTotalSummary { get; }
        public object Item { get; }
        public CustomSummaryProcess SummaryProcess { get; }
        public object TotalValue { get; set; }
    }
    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
}

namespace DevExpress.Data.Filtering
{
    public enum GroupOperatorType { And }

    /// <summary>A filter condition; the stand-in's grid filters nothing, so the condition's text is not kept.</summary>
    public class CriteriaOperator
    {
        public static CriteriaOperator Parse(string criteria, params object[] parameters) { return new CriteriaOperator(); }
        public static CriteriaOperator operator &(CriteriaOperator left, CriteriaOperator right) { return new GroupOperator(); }
    }

    public class GroupOperator : CriteriaOperator
    {
        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands) { return new GroupOperator(); }
    }
}
