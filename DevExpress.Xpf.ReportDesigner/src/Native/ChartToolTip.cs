/*
 * Defines which chart tooltip applies: none, an annotation, or a 3D diagram.
 */
using DevExpress.Xpf.Core;
using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Reports.UserDesigner.Localization;

namespace DevExpress.Xpf.Reports.UserDesigner.Native {
    public enum ChartToolTip { None, Annotation, Diagram3D}
}
