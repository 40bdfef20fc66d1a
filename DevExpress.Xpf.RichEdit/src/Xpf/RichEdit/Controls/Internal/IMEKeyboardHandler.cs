/*
 * Supports text entry through an input method editor (IME). The keyboard handler treats every
 * character press as handled and rebuilds its key table from the inner control's defaults. The
 * mouse handler closes an open IME service on mouse down instead of running normal mouse handling.
 * ImeHelper turns the control's IME controller on or off.
 */
using System;
using System.Windows.Input;
using System.Windows.Forms;
using DevExpress.XtraRichEdit.Keyboard;
namespace DevExpress.Xpf.RichEdit.Controls.Internal {
	public class IMEKeyboardHandler : NormalKeyboardHandler {
		RichEditControl control;
		public IMEKeyboardHandler(RichEditControl control)
			: base() {
			this.control = control;
		}
		public RichEditControl Control { get { return control; } }
		/// <summary>
		/// Returns true without calling the base method, so this handler never processes a
		/// character press itself.
		/// </summary>
		public override bool HandleKeyPress(char character, Keys modifier) {
			return true;
		}
		public void Initialize() {
			// The table is cleared first so the inner control's defaults replace any existing
			// entries rather than add to them.
			KeyHandlerIdTable.Clear();
			control.InnerControl.InitializeKeyboardHandlerDefaults(this);
		}
	}
	public class IMEMouseHandler : DevExpress.XtraRichEdit.Mouse.RichEditMouseHandler {
		public IMEMouseHandler(RichEditControl control)
			: base(control) {
		}
		public override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {
			// Only a service of type ImeService counts here. When one exists, the click just
			// closes it and base mouse-down handling is skipped.
			DevExpress.XtraRichEdit.Services.IImeService imeService = ((IServiceProvider)Control).GetService(typeof(DevExpress.XtraRichEdit.Services.IImeService)) as ImeService;
			if (imeService != null) {
				imeService.Close();
				return;
			}
			base.OnMouseDown(e);
		}
	}
	public class ImeHelper {
		public static void DisableIme(RichEditControl control) {
			control.ImeController.Enabled = false;
		}
		public static void EnableIme(RichEditControl control) {
			control.ImeController.Enabled = true;
		}
	}
}
