using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the system caret and keyboard calls the editor makes. They are written as plain managed code, since the
	/// user32 functions they stand for are not available under Mono; the system caret only serves screen readers.
	/// </summary>
	internal static class GdiNative {
		/// <summary>
		/// Creates the system caret for a window; the editor draws its own caret, so nothing else is needed.
		/// </summary>
		internal static bool CreateCaret(IntPtr hWnd, IntPtr hBitmap, int width, int height) {
			return true;
		}

		/// <summary>
		/// Destroys the system caret.
		/// </summary>
		internal static bool DestroyCaret() {
			return true;
		}

		/// <summary>
		/// Moves the system caret.
		/// </summary>
		internal static bool SetCaretPos(int x, int y) {
			return true;
		}

		/// <summary>
		/// Sets the font of the input method composition window of a window; there is no input method window to follow.
		/// </summary>
		internal static void SetCompositionFont(IntPtr hWnd, Font font) {}

		/// <summary>
		/// Maps a virtual key code: with a map type of 2, returns the unshifted character the key types, or zero when it types none.
		/// </summary>
		internal static uint MapVirtualKey(uint code, int mapType) {
			Keys key = (Keys)code;
			if (mapType != 2)
				return 0;
			if (((key >= Keys.A) && (key <= Keys.Z)) || ((key >= Keys.D0) && (key <= Keys.D9)))
				return code;
			if ((key >= Keys.NumPad0) && (key <= Keys.NumPad9))
				return (uint)('0' + (key - Keys.NumPad0));
			switch (key) {
				case Keys.Space: return ' ';
				case Keys.Back: return '\b';
				case Keys.Tab: return '\t';
				case Keys.Enter: return '\r';
				case Keys.Escape: return 0x1B;
				case Keys.Multiply: return '*';
				case Keys.Add: return '+';
				case Keys.Subtract:
				case Keys.OemMinus: return '-';
				case Keys.Decimal:
				case Keys.OemPeriod: return '.';
				case Keys.Divide:
				case Keys.OemQuestion: return '/';
				case Keys.OemSemicolon: return ';';
				case Keys.Oemplus: return '=';
				case Keys.Oemcomma: return ',';
				case Keys.Oemtilde: return '`';
				case Keys.OemOpenBrackets: return '[';
				case Keys.OemPipe: return '\\';
				case Keys.OemCloseBrackets: return ']';
				case Keys.OemQuotes: return '\'';
			}
			return 0;
		}
	}
}
