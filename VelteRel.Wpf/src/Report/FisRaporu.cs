using DevExpress.XtraReports.Parameters;
using DevExpress.XtraReports.UI;

namespace VelteRel.Report
{
    /// <summary>
    /// Common base of the program's reports: the constructor adds the named parameters, and Satirlar
    /// stacks one label per expression in a band (?Ad for a parameter, [Alan] for a data field).
    /// </summary>
    public abstract class FisRaporu : XtraReport
    {
        protected const float Genislik = 280;
        const float SatirYuksekligi = 20;

        protected FisRaporu(params string[] parametreler)
        {
            foreach (var ad in parametreler)
                Parameters.Add(new Parameter { Name = ad });
        }

        protected static T Satirlar<T>(T band, params string[] ifadeler) where T : Band
        {
            foreach (var ifade in ifadeler)
                Etiket(band, ifade, 0, band.HeightF, Genislik);
            return band;
        }

        protected static void Etiket(Band band, string ifade, float x, float y, float genislik)
        {
            var etiket = new XRLabel { LeftF = x, TopF = y, WidthF = genislik, HeightF = SatirYuksekligi };
            etiket.ExpressionBindings.Add(new ExpressionBinding("BeforePrint", "Text", ifade));
            band.Controls.Add(etiket);
            band.HeightF = System.Math.Max(band.HeightF, y + SatirYuksekligi);
        }
    }
}
