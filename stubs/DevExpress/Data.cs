// Stand-in for DevExpress Data (DevExpress.Data, DevExpress.Data.Filtering): summary types the VelteRel program
// names, and filter criteria that the stand-in grid evaluates on its rows.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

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

    /// <summary>
    /// A filter condition on a row's fields, in the forms the VelteRel program writes: Contains([F], ?), [F] LIKE ?
    /// (% and _ wildcards), and [F] op value with op one of = == != &gt; &gt;= &lt; &lt;=; ? takes the parameter. Contains
    /// and LIKE ignore case. The value is converted to the field's type; one that does not convert equals nothing.
    /// </summary>
    public class CriteriaOperator
    {
        static readonly Regex contains = new Regex(@"^\s*Contains\(\s*\[([^\]]+)\]\s*,\s*(.*?)\s*\)\s*$", RegexOptions.IgnoreCase);
        static readonly Regex binary = new Regex(@"^\s*\[([^\]]+)\]\s*(LIKE|==|=|!=|>=|<=|>|<)\s*(.*?)\s*$", RegexOptions.IgnoreCase);
        string field, operation;
        object operand;

        public static CriteriaOperator Parse(string criteria, params object[] parameters)
        {
            Match match = contains.Match(criteria);
            string operation = "CONTAINS", text = match.Groups[2].Value;
            if (!match.Success)
            {
                match = binary.Match(criteria);
                if (!match.Success) throw new NotSupportedException("stand-in: criteria form not supported: " + criteria);
                operation = match.Groups[2].Value.ToUpperInvariant(); text = match.Groups[3].Value;
            }
            return new CriteriaOperator { field = match.Groups[1].Value, operation = operation, operand = text == "?" ? parameters[0] : text.Trim('\'') };
        }

        /// <summary>The AND of both sides; a null side leaves the other.</summary>
        public static CriteriaOperator operator &(CriteriaOperator left, CriteriaOperator right) { return GroupOperator.Combine(GroupOperatorType.And, left, right); }

        /// <summary>Whether the row whose field values valueOf gives fits the condition.</summary>
        internal virtual bool Fits(Func<string, object> valueOf)
        {
            object value = valueOf(field);
            if (operation == "CONTAINS" || operation == "LIKE")
            {
                if (value == null) return false;
                string text = Convert.ToString(value, CultureInfo.CurrentCulture), pattern = Convert.ToString(operand, CultureInfo.CurrentCulture);
                return operation == "CONTAINS" ? text.IndexOf(pattern, StringComparison.CurrentCultureIgnoreCase) >= 0
                    : Regex.IsMatch(text, "^" + Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            int? order = Compare(value, operand);
            switch (operation)
            {
                case "=": case "==": return order == 0;
                case "!=": return order != 0;
                case ">": return order > 0;
                case ">=": return order >= 0;
                case "<": return order < 0;
                default: return order <= 0;
            }
        }

        static int? Compare(object value, object operand)
        {
            if (value == null || operand == null) return value == operand ? 0 : (int?)null;
            try { return Comparer.Default.Compare(value, Convert.ChangeType(operand, value.GetType(), CultureInfo.CurrentCulture)); }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { return null; }
        }
    }

    public class GroupOperator : CriteriaOperator
    {
        CriteriaOperator[] operands;

        /// <summary>The AND of the operands that are not null; null when none is.</summary>
        public static CriteriaOperator Combine(GroupOperatorType type, params CriteriaOperator[] operands)
        {
            var given = operands.Where(o => o != null).ToArray();
            return given.Length == 0 ? null : given.Length == 1 ? given[0] : new GroupOperator { operands = given };
        }

        internal override bool Fits(Func<string, object> valueOf) { return operands.All(o => o.Fits(valueOf)); }
    }
}
