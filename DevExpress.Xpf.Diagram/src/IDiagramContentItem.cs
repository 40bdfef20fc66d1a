/*
 * Contract for diagram items that show arbitrary Content inside a border. Corner radius, border
 * thickness and border brush are serializable appearance properties with declared defaults.
 */
using System.Windows;
using System.Windows.Media;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Utils;
using System.ComponentModel;
using DevExpress.Diagram.Core;
using DevExpress.Utils.Serializing;
namespace DevExpress.Xpf.Diagram {
	public interface IDiagramContentItem : IDiagramItem {
		[XtraSerializableProperty, DefaultValue(typeof(CornerRadius), "0")]
		[TypeConverter(typeof(ExpandableCornerRadiusConverter))]
		[DiagramCategory(DiagramCategory.Appearance)]
		CornerRadius CornerRadius { get; set; }
		/// <summary>
		/// The "1" default is turned into a Thickness through its type converter, giving 1 on every
		/// side; CornerRadius "0" likewise gives 0 on every corner.
		/// </summary>
		[TypeConverter(typeof(ExpandableThicknessConverter)), DiagramCategory(DiagramCategory.Appearance)]
		[XtraSerializableProperty, DefaultValue(typeof(Thickness), "1")]
		Thickness BorderThickness { get; set; }
		[XtraSerializableProperty, DefaultValue(null)]
		[DiagramCategory(DiagramCategory.Appearance)]
		Brush BorderBrush { get; set; }
		[XtraSerializableProperty]
		object Content { get; set; }
	}
}
