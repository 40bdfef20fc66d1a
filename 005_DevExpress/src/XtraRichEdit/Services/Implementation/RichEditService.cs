using System.Windows;
using DevExpress.Office;
using DevExpress.Office.Internal;
using DevExpress.Office.Utils;
using DevExpress.Office.History;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Layout;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraRichEdit.Model;
using DevExpress.XtraRichEdit.Export.Rtf;
using DevExpress.XtraRichEdit.Import.Rtf;
using DevExpress.XtraRichEdit.Localization;
using DevExpress.Xpf.RichEdit;
using DevExpress.XtraRichEdit.History;
using DevExpress.Office.Utils.Internal;
using System.Windows.Threading;
using DevExpress.XtraRichEdit.Commands.Internal.ShortcutEditor;
using DevExpress.XtraRichEdit.Fields;
using DevExpress.XtraRichEdit.Export;
using DevExpress.XtraRichEdit.Mouse;
using System.Windows.Media;
using DevExpress.XtraRichEdit.Layout.Engine;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core.Commands;
using DevExpress.Xpf.Core;
using DevExpress.XtraRichEdit.SpellChecker.Tokenization;
using DevExpress.XtraRichEdit.SpellChecker;
using DevExpress.Xpf.Core.Native;
using System.Windows.Controls;
using DevExpress.Xpf.Core.Serialization;
using System.Windows.Automation.Peers;
using DevExpress.Xpf.RichEdit.Services;
using DevExpress.Xpf.Core.Internal;
using DevExpress.Office.Options;
using DevExpress.Xpf.RichEdit.Commands;
using DevExpress.XtraRichEdit.Commands.Internal.MailMerge;
using DevExpress.XtraRichEdit.API.Native.Implementation.Diagnostics;
using ContentAlignment = System.Drawing.ContentAlignment;
namespace DevExpress.XtraRichEdit.Services.Implementation {
	/// <summary>
	/// Factory for commands that act inside a comment. It gets the comment control, the hosting
	/// RichEditControl, the command id and the factory service, so the command can be bound to the
	/// comment rather than to the main document.
	/// </summary>
	public delegate RichEditCommand RichEditWithCommentCommandFactory(InnerCommentControl commentControl, RichEditControl richEdit, RichEditCommandId commandId, RichEditCommandFactoryService service);
}
