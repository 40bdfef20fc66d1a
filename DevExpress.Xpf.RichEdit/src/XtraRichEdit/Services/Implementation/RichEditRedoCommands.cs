/*
 * Builds and defines the commands for a main control that has comments, so that one action is
 * applied to both the main document and the comment document. The factory maps a wider set of ids
 * to wrapper types through a repository. For other ids it returns the wrapped service's own
 * command when the active piece table is not a comment, and defers to the base factory when it is.
 * `RichEditWithCommentsSharedCommand` runs the main command first. If a comment is active it then
 * runs the comment command and refreshes the comment selection; otherwise it adds an empty history
 * item to the comment document so both histories keep the same length. Subclasses change this
 * flow: undo and redo run the comment command first, delete always refreshes the selection after
 * the comment command, parameter-carrying commands copy their inputs into both inner commands, and
 * picture resizing regenerates the comments in place of a second command.
 */
using DevExpress.Utils.Commands;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraRichEdit.Model;
using DevExpress.Xpf.RichEdit;
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraRichEdit.Model.History;
using DevExpress.XtraRichEdit.Localization;

namespace DevExpress.XtraRichEdit.Services.Implementation {
	#region RichEditWithCommentsCommandFactoryService
	public class RichEditWithCommentsCommandFactoryService : RichEditCommentCommandFactoryServiceBase {
		#region richEditWithCommentsCommandTable
		/// <summary>
		/// Several ids share one wrapper type. The six toggle ids all map to
		/// `RichEditWithCommentsToggleRowColumnCommandBase`, and `NextPage`, `PreviousPage` and
		/// `CopySelection` all map to `RichEditWithCommentsSomeKeyboardCommandBase`, so the id
		/// carries the difference.
		/// </summary>
		static Dictionary<RichEditCommandId, Type> richEditWithCommentsCommandTable = CreateRichEditWithCommentsCommandTable();
		static Dictionary<RichEditCommandId, Type> CreateRichEditWithCommentsCommandTable() {
			return new Dictionary<RichEditCommandId, Type> {
				{ RichEditCommandId.InsertText, typeof(RichEditWithCommentsInsertTextCommand) },
				{ RichEditCommandId.OvertypeText, typeof(RichEditWithCommentsInsertTextCommand) },
				{ RichEditCommandId.InsertSymbol, typeof(RichEditWithCommentsInsertSymbolCommand) },
				{ RichEditCommandId.Undo, typeof(RichEditWithCommentsUndoRedoCommandBase) },
				{ RichEditCommandId.Redo, typeof(RichEditWithCommentsUndoRedoCommandBase) },
				{ RichEditCommandId.ImeUndo, typeof(RichEditWithCommentsUndoRedoCommandBase) },
				{ RichEditCommandId.ResizeInlinePicture, typeof(RichEditWithCommentsResizeInlinePictureCommand) },
				{ RichEditCommandId.PasteSelection, typeof(RichEditWithCommentsPasteSelectionCommand) },
				{ RichEditCommandId.ProtectDocument, typeof(RichEditWithCommentsProtectUnprotectDocumentCommandBase) },
				{ RichEditCommandId.UnprotectDocument, typeof(RichEditWithCommentsProtectUnprotectDocumentCommandBase) },
				{ RichEditCommandId.ToggleFirstRow, typeof(RichEditWithCommentsToggleRowColumnCommandBase) },
				{ RichEditCommandId.ToggleLastRow, typeof(RichEditWithCommentsToggleRowColumnCommandBase) },
				{ RichEditCommandId.ToggleBandedRows, typeof(RichEditWithCommentsToggleRowColumnCommandBase) },
				{ RichEditCommandId.ToggleFirstColumn, typeof(RichEditWithCommentsToggleRowColumnCommandBase) },
				{ RichEditCommandId.ToggleLastColumn, typeof(RichEditWithCommentsToggleRowColumnCommandBase) },
				{ RichEditCommandId.ToggleBandedColumns, typeof(RichEditWithCommentsToggleRowColumnCommandBase) },
				{ RichEditCommandId.ChangeTableCellsBorderColor, typeof(RichEditWithCommentsChangeTableCellsBorderAndShadingCommandBase) },
				{ RichEditCommandId.ChangeTableCellsBorderLineStyle, typeof(RichEditWithCommentsChangeTableCellsBorderAndShadingCommandBase) },
				{ RichEditCommandId.ChangeTableCellsBorderLineWeight, typeof(RichEditWithCommentsChangeTableCellsBorderAndShadingCommandBase) },
				{ RichEditCommandId.ChangeTableCellsShading, typeof(RichEditWithCommentsChangeTableCellsBorderAndShadingCommandBase) },
				{ RichEditCommandId.ChangeTableStyle, typeof(RichEditWithCommentsChangeTableStyleCommand) },
				{ RichEditCommandId.InsertTable, typeof(RichEditWithCommentsInsertTableCommand) },
				{ RichEditCommandId.InsertPicture, typeof(RichEditWithCommentsInsertPictureCommand) },
				{ RichEditCommandId.EnterKey, typeof(RichEditWithCommentsSharedCommand) },
				{ RichEditCommandId.Delete, typeof(RichEditWithCommentsDeleteCommand) },
				{ RichEditCommandId.NextPage, typeof(RichEditWithCommentsSomeKeyboardCommandBase) },
				{ RichEditCommandId.PreviousPage, typeof(RichEditWithCommentsSomeKeyboardCommandBase) },
				{ RichEditCommandId.CopySelection, typeof(RichEditWithCommentsSomeKeyboardCommandBase) }
			};
		}
		#endregion
		/// <summary>
		/// Per-instance cache: the constructor for each mapped id is looked up only once per
		/// factory.
		/// </summary>
		readonly RichEditWithCommentCommandRepository commandRepository;
		public RichEditWithCommentsCommandFactoryService(InnerCommentControl commentControl, RichEditControl control, RichEditCommandFactoryService service)
			: base(commentControl, control, service) {
			commandRepository = new RichEditWithCommentCommandRepository();
		}
		public override RichEditCommand CreateCommand(RichEditCommandId commandId) {
			Type commandType;
			// The table is checked before the piece-table test, so mapped ids always get a
			// wrapper, even while a comment is not active.
			if (richEditWithCommentsCommandTable.TryGetValue(commandId, out commandType))
				return commandRepository.GetCommand(CommentControl, MainControl, commandId, Service, () => { return GetConstructorInfo(commandType); });
			// Outside a comment, unmapped ids skip the base factory entirely and come straight
			// from the wrapped service.
			if (!MainControl.DocumentModel.ActivePieceTable.IsComment)
				return Service.CreateCommand(commandId);
			return base.CreateCommand(commandId);
		}
		public override RichEditCommand CreateSharedCommand(RichEditCommandId commandId) {
			return new RichEditWithCommentsSharedCommand(CommentControl, MainControl, commandId, Service);
		}
	}
	#endregion
	#region RichEditWithCommentsSharedCommand
	public class RichEditWithCommentsSharedCommand : RichEditCommentBaseCommand {
		public RichEditWithCommentsSharedCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, RichEditCommandFactoryService service)
			: base(commentControl, control, commandId, service) {
		}
		public override XtraRichEditStringId DescriptionStringId { get { return Command.DescriptionStringId; } }
		public override XtraRichEditStringId MenuCaptionStringId { get { return Command.MenuCaptionStringId; } }
		public override string ImageName { get { return Command.ImageName; } }
		/// <summary>
		/// The comment-control handlers stay detached for the whole sequence and are reattached at
		/// the end on every path. `state` is passed unchanged to both inner commands.
		/// </summary>
		public override void ForceExecute(ICommandUIState state) {
			UnsubscribeCommentControlEvents();
			CommandForceExecute(state);
			if (MainDocumentModel.ActivePieceTable.IsComment) {
				// If the selection was refreshed here because the comment command could not run,
				// the refresh after it is skipped, so each pass refreshes the selection at most
				// once.
				bool selectionWasUpdated = SelectionInCommentControlIsUpdated();
				CommentCommandForceExecute(state);
				if (!selectionWasUpdated)
					UpdateSelectionInCommentControl();
			}
			else if (CanAddFakeHistoryItemInCommentControl())
				InnerCommentControl.AddFakeHistoryItemInCommentControl(CommentDocumentModel, MainControl.InnerControl.DocumentModel.History.Count);
			SubscribeCommentControlEvents();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			Command.UpdateUIState(state);
		}
		public override ICommandUIState CreateDefaultCommandUIState() {
			return Command.CreateDefaultCommandUIState();
		}
		protected RichEditCommand CreateCommandCore(RichEditCommandId commandId, IRichEditControl control, RichEditCommandFactoryService service) {
			return service.CommandRepository.GetCommand(commandId, control, () => { return null; });
		}
		/// <summary>
		/// Same flow as `ForceExecute`, but gated on `CanExecute`. When the command cannot run,
		/// nothing executes and the handlers are still reattached.
		/// </summary>
		public override void Execute() {
			UnsubscribeCommentControlEvents();
			if (CanExecute()) {
				CommandExecute();
				if (MainDocumentModel.ActivePieceTable.IsComment) {
					bool selectionWasUpdated = SelectionInCommentControlIsUpdated();
					CommentCommandExecute();
					if (!selectionWasUpdated)
						UpdateSelectionInCommentControl();
				}
				else if (CanAddFakeHistoryItemInCommentControl())
					InnerCommentControl.AddFakeHistoryItemInCommentControl(CommentDocumentModel, MainControl.InnerControl.DocumentModel.History.Count);
			}
			SubscribeCommentControlEvents();
		}
	}
	#endregion
	#region FakeHistoryItem
	/// <summary>
	/// Its undo and redo do nothing. It only fills a slot in a history list so that list matches
	/// the other one in length.
	/// </summary>
	public class FakeHistoryItem : RichEditHistoryItem {
		public FakeHistoryItem(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected override void UndoCore() {
		}
		protected override void RedoCore() {
		}
	}
	#endregion
	#region RichEditWithCommentsDeleteCommand
	public class RichEditWithCommentsDeleteCommand : RichEditWithCommentsSharedCommand {
		public RichEditWithCommentsDeleteCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, RichEditCommandFactoryService service)
			: base(commentControl, control, commandId, service) {
		}
		/// <summary>
		/// Never refreshes before the comment command, so for delete the selection is always
		/// refreshed after the comment command runs.
		/// </summary>
		protected internal override bool SelectionInCommentControlIsUpdated() {
			return false;
		}
	}
	#endregion
	#region RichEditWithCommentsInsertTextCommand
	public class RichEditWithCommentsInsertTextCommand : RichEditWithCommentsSharedCommand, IInsertTextCommand {
		public RichEditWithCommentsInsertTextCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, RichEditCommandFactoryService service)
			: base(commentControl, control, commandId, service) {
		}
		/// <summary>
		/// Reading returns the main command's value. Writing sets the comment command first and
		/// then the main command, so both always carry the same value.
		/// </summary>
		public override CommandSourceType CommandSourceType {
			get {
				return ((IInsertTextCommand)Command).CommandSourceType;
			}
			set {
				((IInsertTextCommand)CommentCommand).CommandSourceType = value;
				((IInsertTextCommand)Command).CommandSourceType = value;
			}
		}
		/// <summary>
		/// Same pattern: the text is read from the main command and written to both.
		/// </summary>
		public string Text {
			get {
				return ((IInsertTextCommand)Command).Text;
			}
			set {
				((IInsertTextCommand)CommentCommand).Text = value;
				((IInsertTextCommand)Command).Text = value;
			}
		}
	}
	#endregion
	#region RichEditWithCommentsInsertSymbolCommand
	public class RichEditWithCommentsInsertSymbolCommand : RichEditWithCommentsSharedCommand, IInsertSymbolCommand {
		public RichEditWithCommentsInsertSymbolCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, RichEditCommandFactoryService service)
			: base(commentControl, control, commandId, service) {
		}
		/// <summary>
		/// The symbol is read from the main command and written to both, so the comment command
		/// inserts the same symbol.
		/// </summary>
		public DevExpress.XtraRichEdit.Utils.SymbolProperties SymbolInfo {
			get {
				return ((IInsertSymbolCommand)Command).SymbolInfo;
			}
			set {
				((IInsertSymbolCommand)CommentCommand).SymbolInfo = value;
				((IInsertSymbolCommand)Command).SymbolInfo = value;
			}
		}
	}
	#endregion
	#region RichEditWithCommentsPasteSelectionCommand
	public class RichEditWithCommentsPasteSelectionCommand : RichEditWithCommentsSharedCommand, IPasteSelectionCommand {
		public RichEditWithCommentsPasteSelectionCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, RichEditCommandFactoryService service)
			: base(commentControl, control, commandId, service) {
		}
		/// <summary>
		/// The paste format is read from the main command and written to both.
		/// </summary>
		public DocumentFormat Format {
			get {
				return ((IPasteSelectionCommand)Command).Format;
			}
			set {
				((IPasteSelectionCommand)CommentCommand).Format = value;
				((IPasteSelectionCommand)Command).Format = value;
			}
		}
	}
	#endregion
	#region RichEditWithCommentsUndoRedoCommandBase
	/// <summary>
	/// Runs the comment command before the main one, the reverse of the shared command. It does not
	/// check for an active comment, refresh the selection or add placeholder history items, since
	/// undo and redo move both histories in step.
	/// </summary>
	public class RichEditWithCommentsUndoRedoCommandBase : RichEditWithCommentsSharedCommand {
		public RichEditWithCommentsUndoRedoCommandBase(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, RichEditCommandFactoryService service)
			: base(commentControl, control, commandId, service) {
		}
		public override void Execute() {
			UnsubscribeCommentControlEvents();
			if (CanExecute()) {
				CommentCommandExecute();
				CommandExecute();
			}
			SubscribeCommentControlEvents();
		}
		public override void ForceExecute(ICommandUIState state) {
			UnsubscribeCommentControlEvents();
			CommentCommandForceExecute(state);
			CommandForceExecute(state);
			SubscribeCommentControlEvents();
		}
	}
	#endregion
	#region RichEditWithCommentsResizeInlinePictureCommand
	public class RichEditWithCommentsResizeInlinePictureCommand : RichEditWithCommentsSharedCommand, IResizeInlinePictureCommand {
		public RichEditWithCommentsResizeInlinePictureCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, RichEditCommandFactoryService service)
			: base(commentControl, control, commandId, service) {
		}
		/// <summary>
		/// The bounds and the target object are passed only to the main command. The comment side
		/// does not run its own command; it is rebuilt in `CommentCommandExecute` below.
		/// </summary>
		public System.Drawing.Rectangle ObjectActualBounds {
			get {
				return ((IResizeInlinePictureCommand)Command).ObjectActualBounds;
			}
			set {
				((IResizeInlinePictureCommand)Command).ObjectActualBounds = value;
			}
		}
		public IRectangularObject RectangularObject {
			get {
				return ((IResizeInlinePictureCommand)Command).RectangularObject;
			}
			set {
				((IResizeInlinePictureCommand)Command).RectangularObject = value;
			}
		}
		/// <summary>
		/// Replaces running the comment command with regenerating the comments from the main
		/// document, passing true.
		/// </summary>
		protected internal override void CommentCommandExecute() {
			CommentControl.GenerateMainDocumentComments(true);
		}
	}
	#endregion
}
