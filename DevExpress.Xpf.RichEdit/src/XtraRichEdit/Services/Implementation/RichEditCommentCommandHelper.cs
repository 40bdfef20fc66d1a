/*
 * Provides the base for commands that act on the main rich edit control and on the comment control
 * together. Each instance holds two commands with the same id, one from the main control and one
 * from the comment control, both taken from one factory service's repository when the instance is
 * built. Subclasses run them between `UnsubscribeCommentControlEvents` and
 * `SubscribeCommentControlEvents`, and use the helper-based selection methods and the
 * history-count check to keep the comment control matched with the main one.
 * `RichEditCommentDisableBaseCommand` takes the text and image of the main command but always
 * reports itself as visible and disabled, and does nothing when force-executed.
 */
using DevExpress.XtraRichEdit.Model;
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Model.History;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Localization;
using DevExpress.Utils.Commands;

namespace DevExpress.XtraRichEdit.Services.Implementation {
	#region RichEditCommentBaseCommand
	public abstract class RichEditCommentBaseCommand : RichEditCommand {
		RichEditCommand commentCommand;
		RichEditCommand command;
		InnerCommentControl commentControl;
		RichEditControl control;
		/// <summary>
		/// Both inner commands are created here, once, so an instance always works with the same
		/// pair of commands for its lifetime.
		/// </summary>
		protected RichEditCommentBaseCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, RichEditCommandFactoryService service)
			: base(control) {
			this.commentControl = commentControl;
			this.control = control;
			this.commentCommand = CreateCommandCore(commandId, commentControl, service);
			this.command = CreateCommandCore(commandId, control, service);
		}
		protected internal RichEditCommand CommentCommand { get { return commentCommand; } }
		protected internal RichEditCommand Command { get { return command; } }
		protected InnerCommentControl CommentControl { get { return commentControl; } }
		protected RichEditControl MainControl { get { return control; } }
		protected DocumentModel MainDocumentModel { get { return MainControl.ActiveView.DocumentModel; } }
		protected DocumentModel CommentDocumentModel { get { return CommentControl.DocumentModel; } }
		public override RichEditCommandId Id { get { return Command.Id; } }
		/// <summary>
		/// The fallback lambda yields null rather than constructor information.
		/// </summary>
		RichEditCommand CreateCommandCore(RichEditCommandId commandId, IRichEditControl control, RichEditCommandFactoryService service) {
			return service.CommandRepository.GetCommand(commandId, control, () => { return null; });
		}
		/// <summary>
		/// Called before a command runs. It detaches the reviewing-pane handlers first and then
		/// locks selection-changed notifications. `SubscribeCommentControlEvents` undoes these in
		/// the reverse order, so the two calls must be made as a pair.
		/// </summary>
		protected internal virtual void UnsubscribeCommentControlEvents() {
			CommentControl.UnsubscribeShowReviewingPaneEvents();
			CommentControl.LockSelectionChangedEvent();
		}
		protected internal virtual void SubscribeCommentControlEvents() {
			CommentControl.UnlockSelectionChangedEvent();
			CommentControl.SubscribeShowReviewingPaneEvents();
		}
		protected internal virtual void CommandForceExecute(ICommandUIState state) {
			Command.ForceExecute(state);
		}
		protected internal virtual void CommentCommandForceExecute(ICommandUIState state) {
			CommentCommand.ForceExecute(state);
		}
		protected internal virtual void CommandExecute() {
			Command.Execute();
		}
		protected internal virtual void CommentCommandExecute() {
			CommentCommand.Execute();
		}
		protected internal virtual void SetSelectionInCommentControl() {
			// A new helper is built on each call from the two controls; these methods keep no
			// helper between calls.
			RichEditCommentCommandHelper ch = new RichEditCommentCommandHelper(CommentControl, MainControl);
			ch.SetSelectionInCommentControl();
		}
		protected internal virtual void UpdateSelectionInCommentControl() {
			RichEditCommentCommandHelper ch = new RichEditCommentCommandHelper(CommentControl, MainControl);
			ch.UpdateSelectionInCommentControl();
		}
		protected internal virtual void SetSelection() {
			RichEditCommentCommandHelper ch = new RichEditCommentCommandHelper(CommentControl, MainControl);
			ch.SetSelection();
		}
		/// <summary>
		/// The count passed in is the history size taken before the command ran. Table properties
		/// are copied only if the history has changed since then, so a command that recorded
		/// nothing copies nothing.
		/// </summary>
		protected internal void CopyTablePropertiesFromCommentControl(int oldHistoryItemCount) {
			RichEditCommentCommandHelper helper = new RichEditCommentCommandHelper(CommentControl, MainControl);
			if (helper.HistoryIsChanged(oldHistoryItemCount))
				helper.CopyTablePropertiesFromCommentControl();
		}
		/// <summary>
		/// When the comment command cannot execute, the comment selection is refreshed now and true
		/// is returned. Callers use that result to skip a second refresh after running the comment
		/// command.
		/// </summary>
		protected internal virtual bool SelectionInCommentControlIsUpdated() {
			if (!CommentCommand.CanExecute()) {
				UpdateSelectionInCommentControl();
				return true;
			}
			return false;
		}
		/// <summary>
		/// The main command is always asked first. When the active piece table is a comment,
		/// Enabled and Visible are true only if both commands agree: a main Enabled of true and a
		/// comment Enabled of false give false. Checked always comes from the main command.
		/// </summary>
		public override void UpdateUIState(ICommandUIState state) {
			ICommandUIState mainState = this.CreateDefaultCommandUIState();
			Command.UpdateUIState(mainState);
			if (MainDocumentModel.ActivePieceTable.IsComment) {
				ICommandUIState commentState = this.CreateDefaultCommandUIState();
				CommentCommand.UpdateUIState(commentState);
				state.Enabled = mainState.Enabled && commentState.Enabled;
				state.Visible = mainState.Visible && commentState.Visible;
				state.Checked = mainState.Checked;
			}
			else {
				state.Enabled = mainState.Enabled;
				state.Visible = mainState.Visible;
				state.Checked = mainState.Checked;
			}
		}
		/// <summary>
		/// True when the two histories differ in length, for example 5 items in the main history
		/// and 4 in the comment history. Callers then add a placeholder item to the comment
		/// history.
		/// </summary>
		protected bool CanAddFakeHistoryItemInCommentControl() {
			return MainControl.InnerControl.DocumentModel.History.Count != CommentDocumentModel.History.Count;
		}
	}
	#endregion
	#region RichEditCommentDisableBaseCommand
	public class RichEditCommentDisableBaseCommand : RichEditCommentBaseCommand {
		public RichEditCommentDisableBaseCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, RichEditCommandFactoryService service)
			: base(commentControl, control, commandId, service) {
		}
		public override XtraRichEditStringId DescriptionStringId { get { return Command.DescriptionStringId; } }
		public override XtraRichEditStringId MenuCaptionStringId { get { return Command.MenuCaptionStringId; } }
		public override string ImageName { get { return Command.ImageName; } }
		public override void ForceExecute(ICommandUIState state) {
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Visible = true;
			state.Enabled = false;
			state.Checked = false;
		}
		/// <summary>
		/// Overridden so the merged state from the base class is never computed; the fixed state
		/// from `UpdateUIStateCore` is applied directly.
		/// </summary>
		public override void UpdateUIState(ICommandUIState state) {
			UpdateUIStateCore(state);
		}
	}
	#endregion
}
