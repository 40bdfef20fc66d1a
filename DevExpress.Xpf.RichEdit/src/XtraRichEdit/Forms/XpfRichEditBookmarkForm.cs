/*
 * Declares a bookmark action enumeration and an item interface whose Value is read-only and whose
 * DisplayText is settable.
 */
using System.Windows;
using System.Windows.Controls;
namespace DevExpress.XtraRichEdit.Forms {
	#region BookmarkFormAction
	public enum BookmarkFormAction {
		Add,
		Delete,
		GoTo,
		SortByName,
		SortByLocation
	}
	#endregion
	public interface IEditItem {
		object Value { get; }
		string DisplayText { get; set; }
	}
}
