/*
 * Lets a toolbox be refreshed from all stencils, the selected stencils and a nullable quick-shapes
 * flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Diagram.Core;
namespace DevExpress.Xpf.Diagram {
	interface IDiagramToolboxControl {
		void Update(DiagramStencilCollection stencils, StencilCollection selectedStencils, bool? showQuickShapes);
	}
}
