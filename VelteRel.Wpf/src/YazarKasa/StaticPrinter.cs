using Hugin.POS.CompactPrinter.FP300;

namespace VelteRel.Wpf.YazarKasa
{
    /// <summary>
    /// The register the sales screen paired with; the sale, card and report popups print through it.
    /// Set by the sales screen when it pairs with the register; null before that.
    /// </summary>
    public static class StaticPrinter
    {
        public static ICompactPrinter Printer { get; set; }
    }
}
