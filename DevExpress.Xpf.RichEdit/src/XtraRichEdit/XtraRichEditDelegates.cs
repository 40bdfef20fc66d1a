/*
 * Keeps two obsolete menu-preparation handler delegates, both hidden from IntelliSense by
 * EditorBrowsable(Never).
 */
using System;
using DevExpress.XtraRichEdit.Printing;
using DevExpress.XtraRichEdit.Commands;
using System.ComponentModel;
namespace DevExpress.XtraRichEdit {
	#region PrepareHoverMenuEventHandler
	/// <summary>
	/// Obsolete without the error flag, so any use still compiles but with a warning.
	/// </summary>
	[Obsolete("You should use the 'HoverMenuShowingEventHandler' instead")]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public delegate void PrepareHoverMenuEventHandler(object sender, PrepareHoverMenuEventArgs e);
	#endregion
	#region PreparePopupMenuEventHandler
	/// <summary>
	/// The true flag turns any use into a compile error rather than a warning.
	/// </summary>
	[Obsolete("You should use the 'PopupMenuShowingEventHandler' instead", true)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public delegate void PreparePopupMenuEventHandler(object sender, PreparePopupMenuEventArgs e);
	#endregion
}
