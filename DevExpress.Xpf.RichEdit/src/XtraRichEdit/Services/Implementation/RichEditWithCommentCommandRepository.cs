/*
 * Caches, per command id, a factory that builds comment-aware commands. On the first request for
 * an id it registers the constructor supplied by the caller. On every request it calls the stored
 * factory with the comment control, the main control, the id and the service, after checking that
 * none of the reference arguments is null.
 */
using DevExpress.Xpf.RichEdit;
using System;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.XtraRichEdit.Commands;

namespace DevExpress.XtraRichEdit.Services.Implementation {
	public class RichEditWithCommentCommandRepository : RichEditCommandStorage<RichEditWithCommentCommandFactory> {
		public RichEditWithCommentCommandRepository() {
		}
		public RichEditCommand GetCommand(InnerCommentControl commentControl, RichEditControl richEdit, RichEditCommandId commandId, RichEditCommandFactoryService service, Func<ConstructorInfo> getConstructorInfo) {
			Guard.ArgumentNotNull(commentControl, "commentControl");
			Guard.ArgumentNotNull(richEdit, "richEdit");
			Guard.ArgumentNotNull(service, "service");
			Guard.ArgumentNotNull(getConstructorInfo, "getConstructorInfo");
			// This lookup only decides whether to register. A second lookup after registration
			// fetches the factory, which is then invoked, so `getConstructorInfo` is called only
			// on the first request for an id.
			RichEditWithCommentCommandFactory factoryCore = base.GetFactoryCore(commandId);
			if (factoryCore == null)
				base.AddCommand(commandId, getConstructorInfo());
			return base.GetFactoryCore(commandId)(commentControl, richEdit, commandId, service);
		}
	}
}
