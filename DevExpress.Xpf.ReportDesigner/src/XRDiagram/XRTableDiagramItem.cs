/*
 * Diagram item for a report table whose underlying object is an XRTable. It exposes location, size
 * and anchor settings for editing and re-arranges the table's rows after any change to its
 * components. When a new table is created empty, it is seeded with one row of three cells, and
 * every row and cell weight is reset to 1. A nested controller adds the standard adorner and a
 * topmost selection adorner, wraps layout adjustment and updates, and decides whether the table
 * can be copied by walking its nested items.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Diagram.Core.LayoutBase;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Diagram.ShapeGenerator;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native;
using DevExpress.XtraReports.UI;
using DevExpress.Internal;
using DevExpress.XtraReports.Native;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRTableDiagramItem : XRDiagramList, IReportElementDiagramItem {
		static XRTableDiagramItem() {
			DependencyPropertyRegistrator<XRTableDiagramItem>.New()
				.OverrideDefaultStyleKey();
		}
		public XRTableDiagramItem() {
			// The layout properties are created and attached in the constructor so InitializeCore
			// can bind them later.
			LayoutProperties = new ReportElementLayoutProperties(this);
			XRDiagramItemBase.SetLayoutProperties(this, LayoutProperties);
		}
		public readonly ReportElementLayoutProperties LayoutProperties;
		ReportElementLayoutProperties IReportElementDiagramItem.LayoutProperties {
			get { return LayoutProperties; }
		}
		protected override XRDiagramItem.XRDiagramItemControllerBase CreateXRItemController() {
			return new XRTableDiagramItemController(this);
		}
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRTable"); }
		}
		/// <summary>
		/// Adds four XRControl properties to the base editable set: location, size, vertical anchor
		/// and horizontal anchor. Each property name comes from a lambda expression, so it follows
		/// the XRControl member name instead of a literal string.
		/// </summary>
		protected override IEnumerable<PropertyDescriptor> GetEditableProperties() {
			return 
				base.GetEditableProperties()
				.InjectProperty(XRDiagramItemProperties.ControlLocationFProperty, ExpressionHelper.GetPropertyName<XRControl, DevExpress.Utils.PointFloat>(x => x.LocationFloat))
				.InjectProperty(XRDiagramItemProperties.ControlSizeFProperty, ExpressionHelper.GetPropertyName<XRControl, System.Drawing.SizeF>(x => x.SizeF))
				.InjectProperty(XRDiagramItemProperties.AnchorVerticalProperty, ExpressionHelper.GetPropertyName<XRControl, VerticalAnchorStyles>(x => x.AnchorVertical))
				.InjectProperty(XRDiagramItemProperties.AnchorHorizontalProperty, ExpressionHelper.GetPropertyName<XRControl, HorizontalAnchorStyles>(x => x.AnchorHorizontal));
		}
		/// <summary>
		/// Hides the base property with an XRTable cast. The cast throws if the underlying object
		/// is not a table.
		/// </summary>
		public new XRTable XRObject { get { return (XRTable)base.XRObject; } }
		protected override void InitializeCore() {
			base.InitializeCore();
			ReportElementLayoutPropertiesBinder.Bind(LayoutProperties, XRObject);
		}
		protected override void OnComponentsCollectionChanged(NotifyCollectionChangedEventArgs e) {
			base.OnComponentsCollectionChanged(e);
			// Rows are re-arranged only after the base handler has processed the change.
			XRObject.ArrangeRows();
		}
		protected override bool ReverseItemsOrder {
			// The table keeps its items in their given order, unlike the panel item, which
			// reverses them.
			get { return false; }
		}
		protected override void InitializeNewXRControl() {
			base.InitializeNewXRControl();
			// The seed row is only added when the table has no rows. The row and each of its three
			// cells are marked as new through the report factory before being added.
			if (XRObject.Rows.Count == 0) {
				var newRow = new XRTableRow();
				Report.Factory.MarkAsNew(newRow);
				XRObject.Rows.Add(newRow);
				AddNewCell(newRow);
				AddNewCell(newRow);
				AddNewCell(newRow);
			}
			// Enumerating the table yields its rows. Setting every row and cell weight to 1 gives
			// equal weights, so a seeded row's three cells end up with 1 each.
			foreach (XRTableRow row in XRObject) {
				row.Weight = 1d;
				foreach (XRTableCell cell in row.Cells)
					cell.Weight = 1d;
			}
		}
		/// <summary>
		/// Creates a cell, marks it as new and appends it to the row's controls.
		/// </summary>
		void AddNewCell(XRTableRow row) {
			var cell = new XRTableCell();
			Report.Factory.MarkAsNew(cell);
			row.Controls.Add(cell);
		}
		protected class XRTableDiagramItemController : XRDiagramListController {
			public XRTableDiagramItemController(XRTableDiagramItem item) : base(item) { }
			protected XRTableDiagramItem Item { get { return (XRTableDiagramItem)base.Item; } }
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				var adorners = base
					.CreateAdorners()
					.Concat(new IAdorner[] { Diagram.CreateAdorner(new XRAdorner(Item)) });
				// The selection adorner is marked topmost and added after the XRAdorner.
				adorners = adorners.Concat(Diagram.CreateAdorner(new TableSelectionAdorner(Item)).MakeTopmostEx().Yield());
				return adorners;
			}
			internal override InteractiveLayout.IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, InteractiveLayout.IActualPaddingInfo actualPadding, InteractiveLayout.IMeasuredDiagram measuredDiagram) {
				return ReportElementDiagramItemHelper.CreateControlAdjustment(Item, diagramBounds, base.CreateLayoutAdjustment(diagramBounds, actualPadding, measuredDiagram));
			}
			protected override void UpdateLayout() {
				ReportElementDiagramItemHelper.UpdateControlLayout(Item);
				base.UpdateLayout();
			}
			internal override bool CanCopyCore() {
				 // Copying is allowed only if the whole tree of nested items passes the check.
				 return CanCopyTableItem(Item);
			}
			/// <summary>
			/// Cells skip their own CanCopy check, though all of their nested items must still
			/// pass. Any other item needs CanCopy to be true and every nested item to pass. For
			/// example, a table whose own CanCopy is true and whose cells hold one control with
			/// CanCopy false cannot be copied.
			/// </summary>
			bool CanCopyTableItem(IDiagramItem diagramItem) {
				if (diagramItem is XRTableCellDiagramItem)
					return diagramItem.NestedItems.All(x => CanCopyTableItem(x));
				else
					return diagramItem.CanCopy && diagramItem.NestedItems.All(x => CanCopyTableItem(x));
			}
		}
		protected internal class TableDiagramItemInputElement : DiagramItemInputElement {
			readonly XRTableDiagramItem item;
		}
	}
}
