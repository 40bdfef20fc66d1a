/*
 * Chooses what the toolbox menu offers: view, view and order, stencils, or compact stencils.
 */
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Diagram.Native;
using DevExpress.Xpf.Editors;
using System.Windows;
namespace DevExpress.Xpf.Diagram { 
	public enum ToolboxMenuViewMode {
		ViewSelector,
		ViewAndOrderSelector,
		StencilsSelector,
		StencilsCompactSelector
	}
}
