/*
 * Builds the commands used inside a comment editing control. A fixed table maps a few command ids,
 * such as text insertion, table property forms and inline picture resizing, to comment-specific
 * command types. `CreateCommand` looks the id up in that table and, on a hit, asks a per-instance
 * repository for the command; any other id goes to the base factory. `CreateSharedCommand` wraps
 * the id in a new `RichEditCommentSharedCommand` on every call.
 */
using DevExpress.XtraRichEdit.Commands;
using System.Collections.Generic;
using DevExpress.XtraRichEdit;
using System;
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Localization;
using DevExpress.XtraRichEdit.Internal;
using DevExpress.XtraRichEdit.Design;
using System.Windows.Threading;
using DevExpress.Data.Filtering;

namespace DevExpress.XtraRichEdit.Services.Implementation {
	#region RichEditCommentCommandFactoryService
	public class RichEditCommentCommandFactoryService : RichEditCommentCommandFactoryServiceBase {
		#region richEditCommentCommandTable
		/// <summary>
		/// Built once when the type is first used and shared by all instances. Several ids map to
		/// one type: the four table-form ids all give
		/// `RichEditCommentShowTablePropertiesFormCommandBase`, so the command tells them apart
		/// only by the id passed to it.
		/// </summary>
		static Dictionary<RichEditCommandId, Type> richEditCommentCommandTable = CreateRichEdiCommentCommandTable();
		static Dictionary<RichEditCommandId, Type> CreateRichEdiCommentCommandTable() {
			return new Dictionary<RichEditCommandId, Type> {
				{ RichEditCommandId.InsertText, typeof(RichEditCommentInsertTextCommand) },
				{ RichEditCommandId.OvertypeText, typeof(RichEditCommentInsertTextCommand) },
				{ RichEditCommandId.ShowTablePropertiesForm, typeof(RichEditCommentShowTablePropertiesFormCommandBase) },
				{ RichEditCommandId.ShowTablePropertiesFormMenuItem, typeof(RichEditCommentShowTablePropertiesFormCommandBase) },
				{ RichEditCommandId.ShowTableOptionsForm, typeof(RichEditCommentShowTablePropertiesFormCommandBase) },
				{ RichEditCommandId.ShowBorderShadingForm, typeof(RichEditCommentShowTablePropertiesFormCommandBase) },
				{ RichEditCommandId.ResizeInlinePicture, typeof(RichEditCommentResizeInlinePictureCommand) }
			};
		}
		#endregion
		/// <summary>
		/// Each factory instance has its own cache, so the stored constructor for an id is reused
		/// only within this instance.
		/// </summary>
		readonly RichEditWithCommentCommandRepository commentCommandRepository;
		public RichEditCommentCommandFactoryService(InnerCommentControl commentControl, RichEditControl control, RichEditCommandFactoryService service)
			: base(commentControl, control, service) {
			commentCommandRepository = new RichEditWithCommentCommandRepository();
		}
		public override RichEditCommand CreateCommand(RichEditCommandId commandId) {
			Type commandType;
			// The lambda is evaluated only when the repository has no factory stored for the id
			// yet, so `GetConstructorInfo` runs at most once per id per instance.
			if (richEditCommentCommandTable.TryGetValue(commandId, out commandType))
				return commentCommandRepository.GetCommand(CommentControl, MainControl, commandId, Service, () => { return GetConstructorInfo(commandType); });
			// Ids missing from the table fall back to the base factory's behaviour.
			return base.CreateCommand(commandId);
		}
		public override RichEditCommand CreateSharedCommand(RichEditCommandId commandId) {
			// No caching here, so every call returns a fresh wrapper.
			return new RichEditCommentSharedCommand(CommentControl, MainControl, commandId, Service);
		}
	}
	#endregion
}
