/*
 * Declares a factory delegate that builds a RichEditCommand from a comment control, the rich edit
 * control, a command id and the command factory service. ContentAlignment is aliased to the
 * System.Drawing enumeration here.
 */
using System.Windows;
using DevExpress.XtraRichEdit.Commands;
using DevExpress.XtraRichEdit.Layout;
using DevExpress.XtraRichEdit.Services;
using DevExpress.XtraRichEdit.Model;
using DevExpress.Xpf.RichEdit;
using System.Windows.Threading;
using DevExpress.XtraRichEdit.Mouse;
using System.Windows.Media;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using ContentAlignment = System.Drawing.ContentAlignment;
namespace DevExpress.XtraRichEdit.Services.Implementation {
	public delegate RichEditCommand RichEditWithCommentCommandFactory(InnerCommentControl commentControl, RichEditControl richEdit, RichEditCommandId commandId, RichEditCommandFactoryService service);
}
