/*
 * Applies font family or font size edits to report controls on the diagram as one undoable
 * transaction. For each selected item, SetProperty takes the control's effective font, changes its
 * name or size through a FontSurrogate, and builds a SetFontState that
 * FontCustomActionsHelper.GetFontState applies. That function returns the previous values as a new
 * state, so the same function is passed for both directions. Reset goes through the generic
 * multi-item reset without any font handling.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Internal;
using DevExpress.Utils;
using DevExpress.Utils.Internal;
using DevExpress.Xpf.Diagram;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class AffectsFontAction : ICustomAction {
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, System.Collections.Generic.IEnumerable<TRoot> components, PropertyDescriptor property, System.Collections.Generic.IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				int i = 0;
				// Values are matched to components by position, so values must hold at least as
				// many entries as there are components; the counter i walks the array once.
				object[] valuesArray = System.Linq.Enumerable.ToArray(values);
				foreach(TRoot component in components) {
					IDiagramItem diagramItem = (IDiagramItem)component;
					SetProperty(transaction, diagramItem, property, valuesArray[i++]);
				}
			});
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, System.Collections.Generic.IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
			});
		}
		static void SetProperty(ITransaction transaction, IDiagramItem component, PropertyDescriptor property, object value) {
			XRControlDiagramItem diagramItem = (XRControlDiagramItem)component;
			// Starts from GetEffectiveFont rather than Font; e.g. with an effective Arial 10 and a
			// FontSize value of 12, the surrogate keeps the name Arial and the rebuilt font is
			// Arial 12.
			System.Drawing.Font originalFont = diagramItem.XRObject.GetEffectiveFont();
			FontSurrogate fontSurrogate = FontSurrogate.FromFont(originalFont);
			ModifyFont(fontSurrogate, property.Name, value);
			System.Drawing.Font newFont = FontSurrogate.ToFont(fontSurrogate);
			// UseStyleSettings false clears StylePriority.UseFont when the state is applied, and
			// ShouldSetFont true makes GetFontState assign newFont instead of resetting the font.
			var currentState = new SetFontState(value, false, component.GetFinder(), property, newFont, true);
			transaction.Execute(currentState, FontCustomActionsHelper.GetFontState, FontCustomActionsHelper.GetFontState);
		}
		static void ModifyFont(FontSurrogate font, string propertyName, object value) {
			// Only FontFamily and FontSize are handled and any other property name throws; a font
			// family contributes just its first family name.
			if(propertyName == ExpressionHelper.GetPropertyName((System.Windows.Controls.Control x) => x.FontFamily))
				font.Name = ((FontFamily)value).FamilyNames.First().Value;
			else if(propertyName == ExpressionHelper.GetPropertyName((System.Windows.Controls.Control x) => x.FontSize))
				font.Size = Convert.ToSingle(value);
			else
				throw new ArgumentException("propertyName");
		}
	}
}
