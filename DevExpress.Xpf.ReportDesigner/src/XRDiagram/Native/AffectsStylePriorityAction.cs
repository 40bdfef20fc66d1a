/*
 * Changes a property on selected diagram items and, in the same undoable step, sets one
 * StylePriority flag of the underlying report control. The base class sends every item through a
 * SetStylePriorityState whose apply function records the old property value and old flag before
 * writing the new ones, then returns them as a new state, so applying the returned state reverts
 * the change. Each sealed subclass chooses which flag is read and written through the two abstract
 * members. Reset bypasses the flag handling and uses the generic multi-item reset.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.XtraReports.UI;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	abstract class AffectsStylePriorityActionBase : ICustomAction {
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, System.Collections.Generic.IEnumerable<TRoot> components, PropertyDescriptor property, System.Collections.Generic.IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				int i = 0;
				// Values pair with components by index; fewer values than components makes the
				// array indexer throw.
				object[] valuesArray = values.ToArray();
				foreach(TRoot component in components) {
					// The component itself is cast to IDiagramItem; getComponent is not used on
					// this path.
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
		void SetProperty(ITransaction transaction, IDiagramItem component, PropertyDescriptor property, object value) {
			// The flag starts as false, so setting a value through this action clears the
			// subclass's StylePriority flag.
			var stylePriorityState = new SetStylePriorityState(value, false, component.GetFinder(), property);
			transaction.Execute(stylePriorityState, SetProperty, SetProperty);
		}
		/// <summary>
		/// Apply function for both directions: the state it returns holds what was there before, so
		/// passing that state back in restores the old value and flag. Example: an item whose flag
		/// is true and value is A, set to B with false, returns a state carrying A and true.
		/// </summary>
		SetStylePriorityState SetProperty(SetStylePriorityState state) {
			IDiagramItem diagramItem = state.Finder.FindItem();
			// Items that are not XRControlDiagramItem have no flag read or written, and their
			// returned state carries false.
			bool oldUseStyleSettings = false;
			XRControlDiagramItem xrControlDiagramItem = diagramItem as XRControlDiagramItem;
			if(xrControlDiagramItem != null)
				oldUseStyleSettings = GetUseStyleSettings(xrControlDiagramItem.XRObject);
			// The old value is read before the write so the returned state can undo it.
			object oldValue = state.Property.GetValue(diagramItem);
			state.Property.SetValue(diagramItem, state.Value);
			// Written after the property, so the flag ends as state.UseStyleSettings whatever the
			// property setter did to it.
			if(xrControlDiagramItem != null)
				SetUseStyleSettings(xrControlDiagramItem.XRObject, state.UseStyleSettings);
			return new SetStylePriorityState(oldValue, oldUseStyleSettings, state.Finder, state.Property);
		}
		/// <summary>
		/// GetUseStyleSettings and SetUseStyleSettings must read and write the same StylePriority
		/// flag, or undo would restore a different flag than the one that was changed.
		/// </summary>
		protected abstract bool GetUseStyleSettings(XRControl xrControl);
		protected abstract void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings);
	}
	/// <summary>
	/// Each sealed subclass below binds the base class to one StylePriority flag, here
	/// UseBackColor.
	/// </summary>
	sealed class AffectsBackColorStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBackColor;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBackColor = useStyleSettings;
		}
	}
	sealed class AffectsBorderColorStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorderColor;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorderColor = useStyleSettings;
		}
	}
	sealed class AffectsBorderDashStyleStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorderDashStyle;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorderDashStyle = useStyleSettings;
		}
	}
	sealed class AffectsBordersStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorders;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorders = useStyleSettings;
		}
	}
	sealed class AffectsBorderWidthStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseBorderWidth;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseBorderWidth = useStyleSettings;
		}
	}
	sealed class AffectsFontStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseFont;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseFont = useStyleSettings;
		}
	}
	sealed class AffectsForegroundColorStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseForeColor;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseForeColor = useStyleSettings;
		}
	}
	sealed class AffectsPaddingStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UsePadding;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UsePadding = useStyleSettings;
		}
	}
	sealed class AffectsTextAlignmentStylePriorityAction : AffectsStylePriorityActionBase {
		protected override bool GetUseStyleSettings(XRControl xrControl) {
			return xrControl.StylePriority.UseTextAlignment;
		}
		protected override void SetUseStyleSettings(XRControl xrControl, bool useStyleSettings) {
			xrControl.StylePriority.UseTextAlignment = useStyleSettings;
		}
	}
}
