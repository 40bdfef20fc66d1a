// Stand-in for DevExpress WPF Charts (DevExpress.Xpf.Charts): plain holders of the diagram, axes, series and
// points the VelteRel program fills. The stand-in draws no chart, so CustomDrawCrosshair is never raised.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/charts", "DevExpress.Xpf.Charts")]

namespace DevExpress.Xpf.Charts
{
    public enum ScaleType { Auto, Qualitative, Numerical }

    [ContentProperty("Diagram")]
    public class ChartControl : Control
    {
        public XYDiagram2D Diagram { get; set; }
        public Legend Legend { get; set; }
        public ObservableCollection<Title> Titles { get; } = new ObservableCollection<Title>();
        public bool CrosshairEnabled { get; set; }
        public event CustomDrawCrosshairEventHandler CustomDrawCrosshair;
    }

    public class Legend : Control { }
    public class Title : ContentControl { }
    public class DateTimeOptions : DependencyObject { }

    public class AxisX2D : DependencyObject { public DateTimeOptions DateTimeOptions { get; set; } }
    public class AxisY2D : DependencyObject { public DateTimeOptions DateTimeOptions { get; set; } }

    public class XYDiagram2D : DependencyObject
    {
        public AxisX2D AxisX { get; set; }
        public AxisY2D AxisY { get; set; }
        /// <summary>
        /// Holds only bar series in this stub, while DevExpress's diagram Series takes any series
        /// type.
        /// </summary>
        public ObservableCollection<BarSideBySideSeries2D> Series { get; } = new ObservableCollection<BarSideBySideSeries2D>();
    }

    public class SeriesLabel : DependencyObject { public string TextPattern { get; set; } }

    public class SeriesPoint
    {
        public object Argument { get; set; }
        public double Value { get; set; }
        public object Tag { get; set; }
    }

    public class BarSideBySideSeries2D : DependencyObject
    {
        public bool LabelsVisibility { get; set; }
        public SeriesLabel Label { get; set; }
        public ObservableCollection<SeriesPoint> Points { get; } = new ObservableCollection<SeriesPoint>();
        public string DisplayName { get; set; }
        public bool ShowInLegend { get; set; }
        public ScaleType ArgumentScaleType { get; set; }
        public ScaleType ValueScaleType { get; set; }
    }

    public class CrosshairLabelElement { public string Text { get; set; } }
    public class CrosshairElement
    {
        /// <summary>
        /// Nothing sets SeriesPoint or LabelElement in this stub, so both stay null, while in
        /// DevExpress they hold the point under the crosshair and its label.
        /// </summary>
        public SeriesPoint SeriesPoint { get; }
        public CrosshairLabelElement LabelElement { get; }
    }
    public class CustomDrawCrosshairEventArgs : RoutedEventArgs
    {
        public IEnumerable<CrosshairElement> CrosshairElements { get; }
    }
    public delegate void CustomDrawCrosshairEventHandler(object sender, CustomDrawCrosshairEventArgs e);
}
