/*
 * Diagram item for a report panel that holds other report controls. Its read-only PanelText shows
 * a localized placeholder while the panel has no child items and is null once it has any. The
 * constructor attaches layout properties, which InitializeCore then binds to the underlying report
 * object. A nested controller adds an extra adorner and wraps layout adjustment and layout updates
 * with shared report-element helpers.
 */
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using DevExpress.Xpf.Diagram;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.LayoutBase;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Mvvm.UI;
using DevExpress.Mvvm.UI.Native;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Diagram.ShapeGenerator;
using System.Windows.Threading;
using System.Collections.Generic;
using DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Layout;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.Localization;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPanelDiagramItem : XRControlDiagramContainer, IReportElementDiagramItem {
		/// <summary>
		/// Registers PanelText as read-only with the placeholder as its default, so a new, empty
		/// panel shows the text before any collection change. It also overrides the default style
		/// key.
		/// </summary>
		static XRPanelDiagramItem() {
			DependencyPropertyRegistrator<XRPanelDiagramItem>.New()
				.RegisterReadOnly(d => d.PanelText, out PanelTextPropertyKey, out PanelTextProperty, EmptyPanelText)
			.OverrideDefaultStyleKey();
		}
		public XRPanelDiagramItem() : base(false) {
			// Creates the layout properties object and attaches it to this item. Both happen here
			// so the object exists before InitializeCore binds it.
			LayoutProperties = new ReportElementLayoutProperties(this);
			XRDiagramItemBase.SetLayoutProperties(this, LayoutProperties);
			// Recomputes the placeholder on every change to the child collection, whether items
			// are added, removed or cleared.
			Items.CollectionChanged += (s, e) => UpdateText();
		}
		ReportElementLayoutProperties IReportElementDiagramItem.LayoutProperties {
			get { return LayoutProperties; }
		}
		/// <summary>
		/// The key stays private, so only this class can set PanelText, through the private setter.
		/// </summary>
		static readonly DependencyPropertyKey PanelTextPropertyKey;
		public static readonly DependencyProperty PanelTextProperty;
		static string EmptyPanelText {
			get {
				// The localized string is looked up on every access rather than cached.
				return ReportStringId.XtraReport_EmptyPanelText.GetString();
			}
		}
		public string PanelText {
			get {
				return (string)GetValue(PanelTextProperty);
			}
			private set {
				SetValue(PanelTextPropertyKey, value);
			}
		}
		void UpdateText() {
			// Zero children give the placeholder, and one or more give null. For example, removing
			// the last child restores the text.
			PanelText = (Items.Count == 0) ? EmptyPanelText : null;
		}
		public readonly ReportElementLayoutProperties LayoutProperties;
		public override ImageSource Icon {
			get { return ReportDesignerImageLoader.GetImageSource("ReportExplorer16x16/XRPanel"); }
		}
		/// <summary>
		/// Table-of-contents items can't be placed in a panel. Every other diagram item is accepted
		/// here.
		/// </summary>
		protected internal override bool CanAddItem(DiagramItem item) {
			return !(item is XRTableOfContentsDiagramItem);
		}
		protected override DevExpress.Xpf.Reports.UserDesigner.XRDiagram.XRDiagramItem.XRDiagramItemControllerBase CreateXRItemController() {
			return new XRPanelDiagramItemController(this);
		}
		/// <summary>
		/// Panels report reversed item order, while the table item in this document reports false.
		/// </summary>
		protected override bool ReverseItemsOrder {
			get { return true; }
		}
		protected override void InitializeCore() {
			base.InitializeCore();
			// Binding runs after base initialization and uses XRObject as the source of the layout
			// values.
			ReportElementLayoutPropertiesBinder.Bind(LayoutProperties, XRObject);
		}
		protected class XRPanelDiagramItemController : XRControlDiagramContainerController {
			public XRPanelDiagramItemController(XRPanelDiagramItem item) : base(item) {
			}
			protected XRPanelDiagramItem Item { get { return (XRPanelDiagramItem)base.Item; } }
			/// <summary>
			/// Keeps the base adorners and appends one XRAdorner for this panel.
			/// </summary>
			protected internal override IEnumerable<IAdorner> CreateAdorners() {
				return base
					.CreateAdorners()
					.Concat(new IAdorner[] { Diagram.CreateAdorner(new XRAdorner(Item)) });
			}
			internal override InteractiveLayout.IAdjustment CreateLayoutAdjustment(Rect_Angle diagramBounds, InteractiveLayout.IActualPaddingInfo actualPadding, InteractiveLayout.IMeasuredDiagram measuredDiagram) {
				// The base adjustment is computed first and then handed to the helper together
				// with the item and its bounds.
				return ReportElementDiagramItemHelper.CreateControlAdjustment(Item, diagramBounds, base.CreateLayoutAdjustment(diagramBounds, actualPadding, measuredDiagram));
			}
			protected override void UpdateLayout() {
				// The report-element layout is updated before the base layout update runs.
				ReportElementDiagramItemHelper.UpdateControlLayout(Item);
				base.UpdateLayout();
			}
		}
	}
}
