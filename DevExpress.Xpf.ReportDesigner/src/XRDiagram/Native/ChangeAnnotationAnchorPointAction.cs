/*
 * Three property actions for chart annotations, rich text and chart series, each running its edits
 * inside SelectionActions.ExecuteInTransaction and using the generic multi-item reset.
 * ChangeAnnotationAnchorPointAction writes an annotation's anchor point and, when that gives the
 * annotation another owner, reworks the affected NestedItems lists under LockableCollection locks.
 * ChangeRichTextRtfAction applies a rich text property to a scratch XRRichText model and stores
 * only the resulting Rtf on the real item. ChangeSeriesViewAction passes each new ViewType to
 * ChangeSeriesViewHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Utils;
using DevExpress.Xpf.Diagram;
using DevExpress.Xpf.Reports.UserDesigner.Native;
using DevExpress.XtraCharts;

namespace DevExpress.Xpf.Reports.UserDesigner.XRDiagram.Native {
	sealed class ChangeAnnotationAnchorPointAction : ICustomAction {
		/// <summary>
		/// Transaction state for one anchor point write; Value is a delegate, so the new value is
		/// produced only when the apply function runs, and the undo state can carry a stored old
		/// value in the same shape.
		/// </summary>
		sealed class State {
			internal readonly DiagramItemFinder AnnotationFinder;
			internal readonly PropertyDescriptor Property;
			internal readonly Func<object> Value;
			public State(DiagramItemFinder annotationFinder, PropertyDescriptor property, Func<object> value) {
				AnnotationFinder = annotationFinder;
				Property = property;
				Value = value;
			}
		}
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				object[] valuesArray = values.ToArray();
				int i = 0;
				foreach(TRoot component in components) {
					// Unlike the font and style priority actions, the item comes from
					// getComponent, not from the component itself.
					IDiagramItem internalDiagramItem = (IDiagramItem)getComponent(component);
					// The lambda captures the shared counter i, so each call of Value takes the
					// next entry of valuesArray in call order, not the index current when the
					// state was built.
					State state = new State(internalDiagramItem.GetFinder(), property, () => valuesArray[i++]);
					transaction.Execute(state, SetAnchorPointProperty, SetAnchorPointProperty);
				}
			});
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
			});
		}
		/// <summary>
		/// Apply function for both directions; the state it returns carries the previous anchor
		/// point, so applying that state moves the annotation back.
		/// </summary>
		static State SetAnchorPointProperty(State state) {
			AnnotationDiagramItem diagramItem = (AnnotationDiagramItem)state.AnnotationFinder.FindItem();
			// Owners are compared before and after the write; the NestedItems rework below runs
			// only when the anchor change gave the annotation a different owner.
			DiagramItem initialOwner = diagramItem.GetAnnotationDiagramItemOwner();
			// The old value is stored through StoreValueHelper before the write, and state.Value
			// is invoked once per call.
			Func<object> oldValue = StoreValueHelper.StoreValue(state.Property.GetValue(diagramItem));
			object newValue = state.Value();
			state.Property.SetValue(diagramItem, newValue);
			DiagramItem finalOwner = diagramItem.GetAnnotationDiagramItemOwner();
			XRChartDiagramItem chartElementDiagramItem = diagramItem.Chart;
			if(!ReferenceEquals(initialOwner, finalOwner)) {
				// Position of the annotation in the new owner's Annotations, used after the move
				// to build the replacement diagram item from that entry.
				int oldIndex = ((IAnnotatedComponent)finalOwner).Annotations.IndexOf(diagramItem.XRObject);
				// Runs only when the annotation came from a chart element other than the chart
				// itself: it is removed from that element's nested items, then removed and
				// reinserted at the same index in the chart's nested items.
				if(!ReferenceEquals(initialOwner, chartElementDiagramItem)) {
					IAnnotatedComponent initialChartElement = (IAnnotatedComponent)initialOwner;
					initialChartElement.LockableCollection.Lock(((IAnnotatedComponent)initialOwner).Annotations.Count + 1);
					initialOwner.NestedItems.RemoveAt(initialOwner.NestedItems.IndexOf(diagramItem));
					initialChartElement.LockableCollection.Unlock();
					int index = chartElementDiagramItem.NestedItems.IndexOf(diagramItem);
					IAnnotatedComponent chartElementWithAnnotations = chartElementDiagramItem;
					(chartElementWithAnnotations).LockableCollection.Lock(chartElementWithAnnotations.Annotations.Count + (newValue is SeriesPointAnchorPoint ? 1 : 0));
					chartElementDiagramItem.NestedItems.RemoveAt(index);
					chartElementWithAnnotations.LockableCollection.Unlock();
					chartElementWithAnnotations.LockableCollection.Lock(((IAnnotatedComponent)chartElementDiagramItem).Annotations.Count - (newValue is SeriesPointAnchorPoint ? 0 : 1));
					chartElementDiagramItem.NestedItems.Insert(index, diagramItem);
					chartElementWithAnnotations.LockableCollection.Unlock();
				}
				IAnnotatedComponent finalChartElement = (IAnnotatedComponent)finalOwner;
				// When the new owner has no diagram item for the annotation, the chart's
				// ItemFactory builds one from Annotations[oldIndex] and it is appended at the end;
				// e.g. with 2 annotations the collection is locked at 1 during the insert.
				if(!finalOwner.NestedItems.Contains(diagramItem)) {
					finalChartElement.LockableCollection.Lock(finalChartElement.Annotations.Count - 1);
					DiagramItem newInnerDiagramItem = chartElementDiagramItem.ItemFactory((ChartElement)finalChartElement.Annotations[oldIndex]);
					finalOwner.NestedItems.Insert(finalOwner.NestedItems.Count, newInnerDiagramItem);
					finalChartElement.LockableCollection.Unlock();
				}
			}
			// The finder is taken again from the item after the owner change, not copied from
			// state.AnnotationFinder, and is paired with the stored old value.
			return new State(((IDiagramItem)diagramItem).GetFinder(), state.Property, oldValue);
		}
	}
	sealed class ChangeRichTextRtfAction : ICustomAction {
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				int i = 0;
				object[] valuesArray = values.ToArray();
				foreach(TRoot component in components) {
					XRRichTextDiagramItem diagramItem = (XRRichTextDiagramItem)getComponent(component);
					XRDiagramControl xrDiagramControl = (XRDiagramControl)diagram;
					// A fresh XRRichText model is built per component from the root item's
					// factory; the property is applied to that scratch model and only its
					// resulting Rtf is written to the real item, so the transaction records an Rtf
					// change. The diagram must be an XRDiagramControl for the cast above.
					XRRichTextDiagramItem templateDiagramItem = (XRRichTextDiagramItem)xrDiagramControl.RootItem.Factory.GetModel(new DevExpress.XtraReports.UI.XRRichText());
					property.SetValue(templateDiagramItem, valuesArray[i++]);
					XtraReports.UI.XRRichTextBase xrRichText = (XtraReports.UI.XRRichTextBase)templateDiagramItem.XRObject;
					DiagramPropertyActions.SetItemProperty(transaction, diagramItem, xrRichText.Rtf, XRDiagramItemProperties.RtfProperty);
				}
			});
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
			});
		}
	}
	sealed class ChangeSeriesViewAction : ICustomAction {
		void ICustomAction.SetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, IEnumerable<object> values, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				int i = 0;
				var viewsArray = values.ToArray();
				foreach(TRoot component in components) {
					ChartSeriesBaseDiagramItem diagramItem = (ChartSeriesBaseDiagramItem)getComponent(component);
					// Each value must be a ViewType; values pair with components by index.
					ChangeSeriesViewHelper.ChangeSeriesView(transaction, diagramItem, property, (ViewType)viewsArray[i++]);
				}
			});
		}
		void ICustomAction.ResetPropertyValues<TRoot, T>(IDiagramControl diagram, ITransaction rootTransaction, bool allowMerge, IEnumerable<TRoot> components, PropertyDescriptor property, Func<TRoot, IItemFinder<TRoot>> getFinder, Func<TRoot, T> getComponent) {
			SelectionActions.ExecuteInTransaction(diagram, rootTransaction, allowMerge, transaction => {
				PropertyActions.ResetMultipleItemsPropertyValues(transaction, components, property, getFinder, getComponent);
			});
		}
	}
}
