/*
 * Event-argument types that the diagram control raises to report or customize item setup, adding,
 * deleting, relayout, canvas bounds, cursors, custom drag-and-drop, adorners, collapse buttons and
 * the hiding or showing of subordinates. Most derive from RoutedEventArgs or
 * CancelRoutedEventArgs, and their constructors bind them to a fixed routed event on
 * DiagramControl with the control as source. Read-only properties hold context set once at
 * construction. Settable ones (Cursor, Result, Action, Adorners, State, CacheKey,
 * RecreateSubordinatesCollection) are the values a handler can change. InternalHelp regions expose
 * the same data through core interfaces, turning WPF items into core items with ToCoreItem or
 * ToCoreItems.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices.ComTypes;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Diagram.Core;
using DevExpress.Diagram.Core.Native;
using DevExpress.Xpf.Core;
using IDataObject = System.Runtime.InteropServices.ComTypes.IDataObject;

namespace DevExpress.Xpf.Diagram {
	/// <summary>
	/// Carries the item and its ItemUsage for ItemInitializingEvent; neither can be changed by a
	/// handler.
	/// </summary>
	public class DiagramItemInitializingEventArgs : RoutedEventArgs {
		public DiagramItem Item { get; private set; }
		public ItemUsage ItemUsage { get; private set; }
		public DiagramItemInitializingEventArgs(DiagramControl source, DiagramItem item, ItemUsage itemUsage)
			: base(DiagramControl.ItemInitializingEvent, source) {
			Item = item;
			ItemUsage = itemUsage;
		}
	}
	/// <summary>
	/// Cancelable args for AddingNewItemEvent; Parent is stored exactly as passed, alongside the
	/// new Item.
	/// </summary>
	public class DiagramAddingNewItemEventArgs : CancelRoutedEventArgs {
		public DiagramItem Item { get; private set; }
		public DiagramItem Parent { get; private set; }
		public DiagramAddingNewItemEventArgs(DiagramControl source, DiagramItem item, DiagramItem parent)
			: base(DiagramControl.AddingNewItemEvent, source) {
			Item = item;
			Parent = parent;
		}
	}
	/// <summary>
	/// Items keeps the IList reference the caller passed, so the handler sees that same list
	/// object.
	/// </summary>
	public class DiagramDeletingItemsEventArgs : CancelRoutedEventArgs {
		public IList<DiagramItem> Items { get; private set; }
		public DiagramDeletingItemsEventArgs(DiagramControl source, IList<DiagramItem> items)
			: base(DiagramControl.DeletingItemsEvent, source) {
			Items = items;
		}
	}
	/// <summary>
	/// LayoutKind is nullable, and a null from the caller is passed through unchanged.
	/// </summary>
	public class DiagramRelayoutItemsCompletedEventArgs : RoutedEventArgs {
		public ReadOnlyCollection<DiagramItem> AffectedItems { get; private set; }
		public DiagramLayoutKind? LayoutKind { get; private set; }
		public DiagramRelayoutItemsCompletedEventArgs(DiagramControl source, ReadOnlyCollection<DiagramItem> affectedItems, DiagramLayoutKind? layoutKind)
			: base(DiagramControl.RelayoutItemsCompletedEvent, source) {
			AffectedItems = affectedItems;
			LayoutKind = layoutKind;
		}
	}
	/// <summary>
	/// Rect is a struct, so OldBounds and NewBounds are value copies of the rectangles taken at
	/// construction.
	/// </summary>
	public class DiagramCanvasBoundsChangedEventArgs : RoutedEventArgs {
		public Rect OldBounds { get; private set; }
		public Rect NewBounds { get; private set; }
		public DiagramCanvasBoundsChangedEventArgs(DiagramControl source, Rect oldBounds, Rect newBounds)
			: base(DiagramControl.CanvasBoundsChangedEvent, source) {
			OldBounds = oldBounds;
			NewBounds = newBounds;
		}
	}
	/// <summary>
	/// DiagramPoint and HitInfo describe the pointer position. Cursor starts with the value passed
	/// in and is the one property a handler can replace.
	/// </summary>
	public class DiagramCustomCursorEventArgs : RoutedEventArgs {
		public Point DiagramPoint { get; private set; }
		public DiagramHitInfo HitInfo { get; private set; }
		public Cursor Cursor { get; set; }
		public DiagramCustomCursorEventArgs(DiagramControl source, Point diagramPoint, DiagramHitInfo hitInfo, Cursor cursor)
			: base(DiagramControl.CustomCursorEvent, source) {
			DiagramPoint = diagramPoint;
			HitInfo = hitInfo;
			Cursor = cursor;
		}
	}
	public class DiagramCustomItemDragEventArgs : RoutedEventArgs {
		/// <summary>
		/// Holds the drag data as a LazyArg over the COM IDataObject aliased in the usings; Data
		/// calls Invoke on it on every read and converts the result to the WPF IDataObject with
		/// ToPlatformDataObject.
		/// </summary>
		private LazyArg<IDataObject> data;
		public DiagramItem SourceItem { get; private set; }
		public Point SourceItemPoint { get; private set; }
		public ReadOnlyCollection<DiagramItem> Items { get; private set; }
		public System.Windows.IDataObject Data { get { return data.Invoke().ToPlatformDataObject(); } }
		/// <summary>
		/// Result starts at the effects passed to the constructor; a handler may overwrite it.
		/// </summary>
		public DragDropEffects Result { get; set; }
		public DiagramCustomItemDragEventArgs(DiagramControl source, DiagramItem sourceItem, Point sourceItemPoint, ReadOnlyCollection<DiagramItem> items, LazyArg<IDataObject> data, DragDropEffects result)
			: base(DiagramControl.CustomItemDragEvent, source) {
			SourceItem = sourceItem;
			SourceItemPoint = sourceItemPoint;
			Items = items;
			this.data = data;
			Result = result;
		}
	}
	/// <summary>
	/// Counterpart of DiagramCustomItemDragEventArgs built on plain EventArgs, so it is not a
	/// routed event and is not tied to any DiagramControl event. It adds AllowedEffects and the two
	/// drag callbacks.
	/// </summary>
	public class DiagramCustomItemDragAsyncEventArgs : EventArgs {
		private LazyArg<IDataObject> data;
		public DiagramItem SourceItem { get; private set; }
		public Point SourceItemPoint { get; private set; }
		public ReadOnlyCollection<DiagramItem> Items { get; private set; }
		public DragDropEffects AllowedEffects { get; private set; }
		public System.Windows.IDataObject Data { get { return data.Invoke().ToPlatformDataObject(); } }
		/// <summary>
		/// The QueryContinueDrag and GiveFeedback handlers are handed to the event handler
		/// unchanged, as given by the caller.
		/// </summary>
		public QueryContinueDragEventHandler QueryContinueDragHandler { get; private set; }
		public GiveFeedbackEventHandler GiveFeedbackHandler { get; private set; }
		/// <summary>
		/// Result is a Task, so the drop effect can complete after the handler returns; it starts
		/// as the task passed in and may be replaced.
		/// </summary>
		public Task<DragDropEffects> Result { get; set; }
		public DiagramCustomItemDragAsyncEventArgs(DiagramControl source, DiagramItem sourceItem, Point sourceItemPoint,
				ReadOnlyCollection<DiagramItem> items, DragDropEffects allowedEffects,
				LazyArg<IDataObject> data,
				QueryContinueDragEventHandler queryContinueDragHandler, GiveFeedbackEventHandler giveFeedbackHandler,
				Task<DragDropEffects> result) {
			SourceItem = sourceItem;
			SourceItemPoint = sourceItemPoint;
			Items = items;
			AllowedEffects = allowedEffects;
			this.data = data;
			QueryContinueDragHandler = queryContinueDragHandler;
			GiveFeedbackHandler = giveFeedbackHandler;
			Result = result;
		}
	}
	/// <summary>
	/// Reports how a custom drag ended. Canceled and Result are read-only here, whereas Result is
	/// settable in DiagramCustomItemDragEventArgs.
	/// </summary>
	public class DiagramCustomItemDragResultEventArgs : RoutedEventArgs {
		public ReadOnlyCollection<DiagramItem> Items { get; private set; }
		public bool Canceled { get; private set; }
		public DragDropEffects Result { get; private set; }
		public DiagramCustomItemDragResultEventArgs(DiagramControl source, ReadOnlyCollection<DiagramItem> items, bool canceled, DragDropEffects result)
			: base(DiagramControl.CustomItemDragResultEvent, source) {
			Items = items;
			Canceled = canceled;
			Result = result;
		}
	}
	/// <summary>
	/// KeyStates and IsCancellationRequested are inputs. Action starts at the passed value and a
	/// handler can set another DragAction (Continue, Drop or Cancel).
	/// </summary>
	public class DiagramCustomItemQueryContinueDragEventArgs : RoutedEventArgs {
		public ReadOnlyCollection<DiagramItem> Items { get; private set; }
		public DragDropKeyStates KeyStates { get; private set; }
		public bool IsCancellationRequested { get; private set; }
		public DragAction Action { get; set; }
		public DiagramCustomItemQueryContinueDragEventArgs(DiagramControl source, ReadOnlyCollection<DiagramItem> items, DragDropKeyStates keyStates, bool isCancellationRequested, DragAction action)
			: base(DiagramControl.CustomItemQueryContinueDragEvent, source) {
			Items = items;
			KeyStates = keyStates;
			IsCancellationRequested = isCancellationRequested;
			Action = action;
		}
	}
	/// <summary>
	/// Effects is read-only; Cursor starts at the passed DragDropCursor and a handler may replace
	/// it.
	/// </summary>
	public class DiagramCustomItemGiveFeedbackEventArgs : RoutedEventArgs {
		public ReadOnlyCollection<DiagramItem> Items { get; private set; }
		public DragDropEffects Effects { get; private set; }
		public DragDropCursor Cursor { get; set; }
		public DiagramCustomItemGiveFeedbackEventArgs(DiagramControl source, ReadOnlyCollection<DiagramItem> items, DragDropEffects effects, DragDropCursor cursor)
			: base(DiagramControl.CustomItemGiveFeedbackEvent, source) {
			Items = items;
			Effects = effects;
			Cursor = cursor;
		}
	}
	/// <summary>
	/// Internal args whose Adorners list a handler may replace. The internal setter and the
	/// interface setter both write the same auto-property.
	/// </summary>
	internal class DiagramCustomItemAdornersEventArgs : RoutedEventArgs, IDiagramCustomItemAdornersEventArgs {
		internal DiagramItem Item { get; private set; }
		internal IEnumerable<IAdorner> Adorners { get; set; }
		public DiagramCustomItemAdornersEventArgs(DiagramControl source, DiagramItem item, IEnumerable<IAdorner> adorners)
			: base(DiagramControl.CustomItemAdornersEvent, source) {
			Item = item;
			Adorners = adorners;
		}
		#region InternalHelp
		/// <summary>
		/// Converts the stored WPF item with ToCoreItem on each read of the interface property.
		/// </summary>
		IDiagramItem IDiagramCustomItemAdornersEventArgs.Item { get { return Item.ToCoreItem(); } }
		IEnumerable<IAdorner> IDiagramCustomItemAdornersEventArgs.Adorners { get { return Adorners; } set { Adorners = value; } }
		#endregion
	}
	/// <summary>
	/// DocumentPoint is nullable and is returned unchanged through the interface.
	/// </summary>
	internal class DiagramCustomMouseMoveFeedbackEventArgs : RoutedEventArgs, IDiagramCustomMouseMoveFeedbackEventArgs {
		internal Point? DocumentPoint { get; private set; }
		public DiagramCustomMouseMoveFeedbackEventArgs(DiagramControl source, Point? documentPoint)
			: base(DiagramControl.CustomMouseMoveFeedbackEvent, source) {
			DocumentPoint = documentPoint;
		}
		#region InternalHelp
		Point? IDiagramCustomMouseMoveFeedbackEventArgs.DocumentPoint { get { return DocumentPoint; } }
		#endregion
	}
	/// <summary>
	/// Item is already the core IDiagramContainer, so the interface getter returns it without
	/// conversion.
	/// </summary>
	internal class DiagramContainerShowHeaderChangedEventArgs : RoutedEventArgs, IDiagramContainerShowHeaderChangedEventArgs {
		internal IDiagramContainer Item { get; private set; }
		public DiagramContainerShowHeaderChangedEventArgs(DiagramControl source, IDiagramContainer item)
			: base(DiagramControl.ContainerShowHeaderChangedEvent, source) {
			Item = item;
		}
		#region InternalHelp
		IDiagramContainer IDiagramContainerShowHeaderChangedEventArgs.Item { get { return Item; } }
		#endregion
	}
	/// <summary>
	/// Carries no data; raising HasChangesChangedInternalEvent is the whole signal.
	/// </summary>
	internal class DiagramHasChangesChangedInternalEventArgs : RoutedEventArgs, IDiagramHasChangesChangedInternalEventArgs {
		public DiagramHasChangesChangedInternalEventArgs(DiagramControl source)
			: base(DiagramControl.HasChangesChangedInternalEvent, source) {
		}
	}
	/// <summary>
	/// State is a nullable CollapseButtonState that starts at the passed value; both the internal
	/// setter and the interface setter change it.
	/// </summary>
	internal class DiagramCustomGetCollapseButtonStateEventArgs : RoutedEventArgs, IDiagramCustomGetCollapseButtonStateEventArgs {
		internal DiagramItem Item { get; private set; }
		internal CollapseButtonState? State { get; set; }
		public DiagramCustomGetCollapseButtonStateEventArgs(DiagramControl source, DiagramItem item, CollapseButtonState? state)
			: base(DiagramControl.CustomGetCollapseButtonStateEvent, source) {
			Item = item;
			State = state;
		}
		#region InternalHelp
		IDiagramItem IDiagramCustomGetCollapseButtonStateEventArgs.Item { get { return Item.ToCoreItem(); } }
		CollapseButtonState? IDiagramCustomGetCollapseButtonStateEventArgs.State { get { return State; } set { State = value; } }
		#endregion
	}
	/// <summary>
	/// Cancelable args raised before subordinates are hidden. RecreateSubordinatesCollection is
	/// internal and is reached only through the interface or internal code.
	/// </summary>
	public class DiagramSubordinatesHidingEventArgs : CancelRoutedEventArgs, IDiagramSubordinatesHidingEventArgs {
		public DiagramItem Item { get; private set; }
		public ReadOnlyCollection<DiagramItem> Subordinates { get; private set; }
		internal bool RecreateSubordinatesCollection { get; set; }
		public DiagramSubordinatesHidingEventArgs(DiagramControl source, DiagramItem item, ReadOnlyCollection<DiagramItem> subordinates, bool recreateSubordinatesCollection)
			: base(DiagramControl.SubordinatesHidingEvent, source) {
			Item = item;
			Subordinates = subordinates;
			RecreateSubordinatesCollection = recreateSubordinatesCollection;
		}
		#region InternalHelp
		IDiagramItem IDiagramSubordinatesHidingEventArgs.Item { get { return Item.ToCoreItem(); } }
		/// <summary>
		/// Converts the WPF subordinates with ToCoreItems every time the interface property is
		/// read.
		/// </summary>
		IEnumerable<IDiagramItem> IDiagramSubordinatesHidingEventArgs.Subordinates {
			get { return Subordinates.ToCoreItems(); }
		}
		bool IDiagramSubordinatesHidingEventArgs.RecreateSubordinatesCollection {
			get { return RecreateSubordinatesCollection; }
			set { RecreateSubordinatesCollection = value; }
		}
		#endregion
	}
	/// <summary>
	/// Raised after hiding, so it derives from RoutedEventArgs and cannot cancel.
	/// </summary>
	public class DiagramSubordinatesHiddenEventArgs : RoutedEventArgs, IDiagramSubordinatesHiddenEventArgs {
		public DiagramItem Item { get; private set; }
		public ReadOnlyCollection<DiagramItem> Subordinates { get; private set; }
		public DiagramSubordinatesHiddenEventArgs(DiagramControl source, DiagramItem item, ReadOnlyCollection<DiagramItem> subordinates)
			: base(DiagramControl.SubordinatesHiddenEvent, source) {
			Item = item;
			Subordinates = subordinates;
		}
		#region InternalHelp
		IDiagramItem IDiagramSubordinatesHiddenEventArgs.Item { get { return Item.ToCoreItem(); } }
		IEnumerable<IDiagramItem> IDiagramSubordinatesHiddenEventArgs.Subordinates {
			get { return Subordinates.ToCoreItems(); }
		}
		#endregion
	}
	/// <summary>
	/// Mirror of DiagramSubordinatesHidingEventArgs for showing, with the same cancel support and
	/// the same internal recreate flag.
	/// </summary>
	public class DiagramSubordinatesShowingEventArgs : CancelRoutedEventArgs, IDiagramSubordinatesShowingEventArgs {
		public DiagramItem Item { get; private set; }
		public ReadOnlyCollection<DiagramItem> Subordinates { get; private set; }
		internal bool RecreateSubordinatesCollection { get; set; }
		public DiagramSubordinatesShowingEventArgs(DiagramControl source, DiagramItem item, ReadOnlyCollection<DiagramItem> subordinates, bool recreateSubordinatesCollection)
			: base(DiagramControl.SubordinatesShowingEvent, source) {
			Item = item;
			Subordinates = subordinates;
			RecreateSubordinatesCollection = recreateSubordinatesCollection;
		}
		#region InternalHelp
		IDiagramItem IDiagramSubordinatesShowingEventArgs.Item { get { return Item.ToCoreItem(); } }
		IEnumerable<IDiagramItem> IDiagramSubordinatesShowingEventArgs.Subordinates {
			get { return Subordinates.ToCoreItems(); }
		}
		bool IDiagramSubordinatesShowingEventArgs.RecreateSubordinatesCollection {
			get { return RecreateSubordinatesCollection; }
			set { RecreateSubordinatesCollection = value; }
		}
		#endregion
	}
	/// <summary>
	/// Raised after showing; holds only the item and its subordinates.
	/// </summary>
	public class DiagramSubordinatesShownEventArgs : RoutedEventArgs, IDiagramSubordinatesShownEventArgs {
		public DiagramItem Item { get; private set; }
		public ReadOnlyCollection<DiagramItem> Subordinates { get; private set; }
		public DiagramSubordinatesShownEventArgs(DiagramControl source, DiagramItem item, ReadOnlyCollection<DiagramItem> subordinates)
			: base(DiagramControl.SubordinatesShownEvent, source) {
			Item = item;
			Subordinates = subordinates;
		}
		#region InternalHelp
		IDiagramItem IDiagramSubordinatesShownEventArgs.Item { get { return Item.ToCoreItem(); } }
		IEnumerable<IDiagramItem> IDiagramSubordinatesShownEventArgs.Subordinates {
			get { return Subordinates.ToCoreItems(); }
		}
		#endregion
	}

	/// <summary>
	/// Plain EventArgs with no source or routed event. CacheKey starts at the passed key and a
	/// handler may replace it through the class or the interface.
	/// </summary>
	public class DiagramCustomGetEditableItemPropertiesCacheKeyEventArgs : EventArgs, IDiagramCustomGetEditableItemPropertiesCacheKeyEventArgs {
		public DiagramItem Item { get; private set; }
		public object CacheKey { get; set; }
		public DiagramCustomGetEditableItemPropertiesCacheKeyEventArgs(DiagramItem item, object cacheKey) {
			Item = item;
			CacheKey = cacheKey;
		}
		#region InternalHelp
		IDiagramItem IDiagramCustomGetEditableItemPropertiesCacheKeyEventArgs.Item { get { return Item.ToCoreItem(); } }
		object IDiagramCustomGetEditableItemPropertiesCacheKeyEventArgs.CacheKey { get { return CacheKey; } set { CacheKey = value; } }
		#endregion
	}
}
