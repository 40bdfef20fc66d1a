/*
 * Inserts IME-supplied text through the core insert command, marks it as keyboard input, and
 * always reports ResetMerging as true.
 */
using DevExpress.Xpf.RichEdit.Controls.Internal;
using DevExpress.XtraRichEdit.Commands.Internal;
using DevExpress.Utils.Commands;
namespace DevExpress.Xpf.RichEdit {
	public class ImeInsertTextCommand : InsertTextCoreCommand {
		public ImeInsertTextCommand(RichEditControl control, string text)
			: base(control, text) {
				CommandSourceType = CommandSourceType.Keyboard;
		}
		protected override bool ResetMerging { get { return true; } }
	}
}
