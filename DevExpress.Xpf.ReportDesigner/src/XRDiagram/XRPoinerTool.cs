/*
 * Pointer tool that also exposes itself and a required report diagram control through IXRTool.
 */
using DevExpress.Diagram.Core;
using DevExpress.Utils;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Reports.UserDesigner.Toolbox;
namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram {
	public class XRPoinerTool : PointerTool, IXRTool {
		readonly XRDiagramControl diagram;
		public XRPoinerTool(XRDiagramControl diagram) {
			// A null diagram is rejected at construction, so IXRTool.Diagram always has a value.
			Guard.ArgumentNotNull(diagram, "diagram");
			this.diagram = diagram;
		}
		XRDiagramControl IXRTool.Diagram { get { return diagram; } }
		DiagramTool IXRTool.Tool { get { return this; } }
	}
}
