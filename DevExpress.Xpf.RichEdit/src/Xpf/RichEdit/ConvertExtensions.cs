/*
 * Converts colors between the WPF Media color type and the System.Drawing color type, in both
 * directions, as extension methods. Media-to-Drawing conversion first looks the color up in a
 * static table. That table is built once when the class initializes and is keyed by the Media form
 * of each predefined Drawing color, so a match comes back as that predefined Drawing color rather
 * than a bare ARGB value. Anything not in the table falls back to a plain channel-by-channel copy.
 * Drawing-to-Media conversion never uses the table and always copies the four channels.
 */
using System.Windows.Media;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
namespace DevExpress.Xpf.RichEdit {
    using ConvertColor = System.Drawing.Color;
    using MediaColor = System.Windows.Media.Color;
    /// <summary>
    /// Both directions copy alpha, red, green and blue unchanged, so ARGB values always survive a
    /// round trip; only the identity of a Drawing color (its name and known-color status) depends
    /// on the lookup table.
    /// </summary>
    public static class ConvertExtensions {
        /// <summary>
        /// Builds the lookup table from the predefined Drawing colors in the order listed; because
        /// Add keeps the first color seen for each ARGB value, this order decides which name wins
        /// when two predefined colors share a value.
        /// </summary>
        private static Dictionary<MediaColor, ConvertColor> CreateMediaColorToDrawingColorMap() {
            Dictionary<MediaColor, ConvertColor> result = new Dictionary<MediaColor, ConvertColor>();
            // Empty and Transparent go in first, so their ARGB keys are claimed before any later
            // entry with the same value.
            Add(result, ConvertColor.Empty);
            Add(result, ConvertColor.Transparent);
            Add(result, ConvertColor.AliceBlue);
            Add(result, ConvertColor.AntiqueWhite);
            // Aqua and Cyan share the same ARGB value and Aqua is added first, so a Media color
            // with that value converts to Aqua, never to Cyan.
            Add(result, ConvertColor.Aqua);
            Add(result, ConvertColor.Aquamarine);
            Add(result, ConvertColor.Azure);
            Add(result, ConvertColor.Beige);
            Add(result, ConvertColor.Bisque);
            Add(result, ConvertColor.Black);
            Add(result, ConvertColor.BlanchedAlmond);
            Add(result, ConvertColor.Blue);
            Add(result, ConvertColor.BlueViolet);
            Add(result, ConvertColor.Brown);
            Add(result, ConvertColor.BurlyWood);
            Add(result, ConvertColor.CadetBlue);
            Add(result, ConvertColor.Chartreuse);
            Add(result, ConvertColor.Chocolate);
            Add(result, ConvertColor.Coral);
            Add(result, ConvertColor.CornflowerBlue);
            Add(result, ConvertColor.Cornsilk);
            Add(result, ConvertColor.Crimson);
            Add(result, ConvertColor.Cyan);
            Add(result, ConvertColor.DarkBlue);
            Add(result, ConvertColor.DarkCyan);
            Add(result, ConvertColor.DarkGoldenrod);
            Add(result, ConvertColor.DarkGray);
            Add(result, ConvertColor.DarkGreen);
            Add(result, ConvertColor.DarkKhaki);
            Add(result, ConvertColor.DarkMagenta);
            Add(result, ConvertColor.DarkOliveGreen);
            Add(result, ConvertColor.DarkOrange);
            Add(result, ConvertColor.DarkOrchid);
            Add(result, ConvertColor.DarkRed);
            Add(result, ConvertColor.DarkSalmon);
            Add(result, ConvertColor.DarkSeaGreen);
            Add(result, ConvertColor.DarkSlateBlue);
            Add(result, ConvertColor.DarkSlateGray);
            Add(result, ConvertColor.DarkTurquoise);
            Add(result, ConvertColor.DarkViolet);
            Add(result, ConvertColor.DeepPink);
            Add(result, ConvertColor.DeepSkyBlue);
            Add(result, ConvertColor.DimGray);
            Add(result, ConvertColor.DodgerBlue);
            Add(result, ConvertColor.Firebrick);
            Add(result, ConvertColor.FloralWhite);
            Add(result, ConvertColor.ForestGreen);
            // Likewise Fuchsia precedes Magenta, so that shared value converts to Fuchsia.
            Add(result, ConvertColor.Fuchsia);
            Add(result, ConvertColor.Gainsboro);
            Add(result, ConvertColor.GhostWhite);
            Add(result, ConvertColor.Gold);
            Add(result, ConvertColor.Goldenrod);
            Add(result, ConvertColor.Gray);
            Add(result, ConvertColor.Green);
            Add(result, ConvertColor.GreenYellow);
            Add(result, ConvertColor.Honeydew);
            Add(result, ConvertColor.HotPink);
            Add(result, ConvertColor.IndianRed);
            Add(result, ConvertColor.Indigo);
            Add(result, ConvertColor.Ivory);
            Add(result, ConvertColor.Khaki);
            Add(result, ConvertColor.Lavender);
            Add(result, ConvertColor.LavenderBlush);
            Add(result, ConvertColor.LawnGreen);
            Add(result, ConvertColor.LemonChiffon);
            Add(result, ConvertColor.LightBlue);
            Add(result, ConvertColor.LightCoral);
            Add(result, ConvertColor.LightCyan);
            Add(result, ConvertColor.LightGoldenrodYellow);
            Add(result, ConvertColor.LightGreen);
            Add(result, ConvertColor.LightGray);
            Add(result, ConvertColor.LightPink);
            Add(result, ConvertColor.LightSalmon);
            Add(result, ConvertColor.LightSeaGreen);
            Add(result, ConvertColor.LightSkyBlue);
            Add(result, ConvertColor.LightSlateGray);
            Add(result, ConvertColor.LightSteelBlue);
            Add(result, ConvertColor.LightYellow);
            Add(result, ConvertColor.Lime);
            Add(result, ConvertColor.LimeGreen);
            Add(result, ConvertColor.Linen);
            Add(result, ConvertColor.Magenta);
            Add(result, ConvertColor.Maroon);
            Add(result, ConvertColor.MediumAquamarine);
            Add(result, ConvertColor.MediumBlue);
            Add(result, ConvertColor.MediumOrchid);
            Add(result, ConvertColor.MediumPurple);
            Add(result, ConvertColor.MediumSeaGreen);
            Add(result, ConvertColor.MediumSlateBlue);
            Add(result, ConvertColor.MediumSpringGreen);
            Add(result, ConvertColor.MediumTurquoise);
            Add(result, ConvertColor.MediumVioletRed);
            Add(result, ConvertColor.MidnightBlue);
            Add(result, ConvertColor.MintCream);
            Add(result, ConvertColor.MistyRose);
            Add(result, ConvertColor.Moccasin);
            Add(result, ConvertColor.NavajoWhite);
            Add(result, ConvertColor.Navy);
            Add(result, ConvertColor.OldLace);
            Add(result, ConvertColor.Olive);
            Add(result, ConvertColor.OliveDrab);
            Add(result, ConvertColor.Orange);
            Add(result, ConvertColor.OrangeRed);
            Add(result, ConvertColor.Orchid);
            Add(result, ConvertColor.PaleGoldenrod);
            Add(result, ConvertColor.PaleGreen);
            Add(result, ConvertColor.PaleTurquoise);
            Add(result, ConvertColor.PaleVioletRed);
            Add(result, ConvertColor.PapayaWhip);
            Add(result, ConvertColor.PeachPuff);
            Add(result, ConvertColor.Peru);
            Add(result, ConvertColor.Pink);
            Add(result, ConvertColor.Plum);
            Add(result, ConvertColor.PowderBlue);
            Add(result, ConvertColor.Purple);
            Add(result, ConvertColor.Red);
            Add(result, ConvertColor.RosyBrown);
            Add(result, ConvertColor.RoyalBlue);
            Add(result, ConvertColor.SaddleBrown);
            Add(result, ConvertColor.Salmon);
            Add(result, ConvertColor.SandyBrown);
            Add(result, ConvertColor.SeaGreen);
            Add(result, ConvertColor.SeaShell);
            Add(result, ConvertColor.Sienna);
            Add(result, ConvertColor.Silver);
            Add(result, ConvertColor.SkyBlue);
            Add(result, ConvertColor.SlateBlue);
            Add(result, ConvertColor.SlateGray);
            Add(result, ConvertColor.Snow);
            Add(result, ConvertColor.SpringGreen);
            Add(result, ConvertColor.SteelBlue);
            Add(result, ConvertColor.Tan);
            Add(result, ConvertColor.Teal);
            Add(result, ConvertColor.Thistle);
            Add(result, ConvertColor.Tomato);
            Add(result, ConvertColor.Turquoise);
            Add(result, ConvertColor.Violet);
            Add(result, ConvertColor.Wheat);
            Add(result, ConvertColor.White);
            Add(result, ConvertColor.WhiteSmoke);
            Add(result, ConvertColor.Yellow);
            Add(result, ConvertColor.YellowGreen);
            // The returned table holds one entry per distinct ARGB value among the colors listed
            // above.
            return result;
        }
        /// <summary>
        /// Converts the Drawing color to its Media form to use as the key, and adds the pair only
        /// if that key is still free; without the check, the second of two colors with the same
        /// ARGB value would make Dictionary.Add throw during static initialization, leaving the
        /// whole class unusable.
        /// </summary>
        static void Add(Dictionary<MediaColor, ConvertColor> table, ConvertColor color) {
            MediaColor mediaColor = ConvertToMediaColor(color);
            if (!table.ContainsKey(mediaColor))
                table.Add(mediaColor, color);
        }
        /// <summary>
        /// Filled by the static initializer before the class is first used; ToDrawingColor only
        /// reads it and nothing writes to it afterward.
        /// </summary>
        static Dictionary<MediaColor, ConvertColor> mediaColorToDrawingColorMap = CreateMediaColorToDrawingColorMap();
        /// <summary>
        /// Returns the predefined Drawing color when the Media color's ARGB matches a table key;
        /// for example, a Media color with ARGB (255, 255, 0, 0) yields the named Red. Otherwise it
        /// builds a new unnamed Drawing color from the same four channels.
        /// </summary>
        public static ConvertColor ToDrawingColor(this MediaColor color) {
            ConvertColor result;
            // A miss leaves result at its default value, so the fallback assignment is what
            // supplies the channel copy in that case.
            if (!mediaColorToDrawingColorMap.TryGetValue(color, out result))
                result = ConvertToDrawingColor(color);
            return result;
        }
        /// <summary>
        /// Ignores the table, so a named Drawing color such as Red becomes a Media color carrying
        /// only its four channels. Converting it back returns the table's entry for that value,
        /// which for a shared value may be a different name, such as Aqua for Cyan.
        /// </summary>
        public static MediaColor ToMediaColor(this ConvertColor color) {
            return ConvertToMediaColor(color);
        }
        /// <summary>
        /// Shared by ToMediaColor and by Add, so table keys and converted colors are built the same
        /// way and lookups for round-tripped colors match.
        /// </summary>
        static MediaColor ConvertToMediaColor(ConvertColor color) {
            return MediaColor.FromArgb(color.A, color.R, color.G, color.B);
        }
        /// <summary>
        /// Fallback for Media colors with no table entry; the result carries the channels but no
        /// name.
        /// </summary>
        static ConvertColor ConvertToDrawingColor(MediaColor color) {
            return ConvertColor.FromArgb(color.A, color.R, color.G, color.B);
        }
    }
}
