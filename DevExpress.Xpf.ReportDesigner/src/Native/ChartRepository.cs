
/*
 * Lists two chart repository kinds: palettes and indicator palettes.
 */
namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public enum ChartRepository {
        PaletteRepository,
        IndicatorsPaletteRepository,
    }
}
