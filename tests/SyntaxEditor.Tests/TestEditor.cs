/*
 * A SyntaxEditor subclass that stands in for a user: it calls the control's protected key, mouse,
 * drag, menu and paint handlers directly, so tests need neither window messages nor focus. Set and
 * Marked convert between the '|' and '^' notation and the document text plus selection, so an
 * editing outcome can be stated as one string. Paint and Count let tests inspect rendered pixels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;

namespace SyntaxEditor.Tests {

	/// <summary>
	/// A 400 x 300 SyntaxEditor whose key and mouse input the tests send through the control's own handlers. Texts mark the
	/// caret with '|' and the anchor of a selection with '^'.
	/// </summary>
	class TestEditor : QuaneniaSoftware.SyntaxEditor.SyntaxEditor {
		/// <summary>
		/// CreateControl creates the handle, so layout, views and painting work without showing a
		/// form.
		/// </summary>
		public TestEditor(string marked) {
			this.Size = new Size(400, 300);
			this.CreateControl();
			this.Set(marked);
		}

		public Selection Selection => this.SelectedView.Selection;

		/// <summary>
		/// The caret is the selection's end offset; Marked treats the start offset as the anchor.
		/// </summary>
		public int Caret => this.Selection.EndOffset;

		public void Set(string marked) {
			string text = marked.Replace("|", "").Replace("^", "");
			this.Document.Text = text;
			// Each marker's index is taken with the other marker removed, so both are offsets into
			// the plain text whatever their order: in a^bc| the caret is 3 and the anchor 1.
			int caret = marked.Replace("^", "").IndexOf('|');
			int anchor = marked.Replace("|", "").IndexOf('^');
			// Without '|' the caret goes to 0; without '^' the anchor is the caret and the
			// selection is empty.
			caret = (caret < 0) ? 0 : caret;
			// The length is caret minus anchor, negative when the caret comes before the anchor.
			this.Selection.SelectRange((anchor < 0) ? caret : anchor, caret - ((anchor < 0) ? caret : anchor));
		}

		/// <summary>The document text with the selection marked.</summary>
		public string Marked {
			get {
				string text = this.Document.GetText(LineTerminator.Newline);
				int caret = this.Selection.EndOffset, anchor = this.Selection.StartOffset;
				text = text.Insert(caret, "|");
				// '^' is inserted after '|', so an anchor right of the caret moves one place
				// right: caret 1 and anchor 3 in abc give a|bc^.
				return (anchor == caret) ? text : text.Insert(anchor + ((anchor > caret) ? 1 : 0), "^");
			}
		}

		public void Press(params Keys[] keys) {
			// Only key-down is sent, so no character is typed.
			foreach (Keys key in keys)
				this.OnKeyDown(new KeyEventArgs(key));
		}

		/// <summary>Sends a key and then, unless its key-down suppresses it, the character it types, as Mono does.</summary>
		public void Press(Keys key, char keyChar) {
			KeyEventArgs e = new KeyEventArgs(key);
			this.OnKeyDown(e);
			if (!e.SuppressKeyPress)
				this.OnKeyPress(new KeyPressEventArgs(keyChar));
		}

		public void Type(string text) {
			// Each character arrives only as a key press, without a key-down.
			foreach (char ch in text)
				this.OnKeyPress(new KeyPressEventArgs(ch));
		}

		public void Mouse(Point down, Point move) {
			// The button is left down; Release or another event ends the gesture, so a test can
			// check state in the middle of a drag.
			this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, down.X, down.Y, 0));
			this.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, move.X, move.Y, 0));
		}

		public void Release(Point location, int clicks = 1) {
			this.OnMouseUp(new MouseEventArgs(MouseButtons.Left, clicks, location.X, location.Y, 0));
		}

		public void Click(Point location, int clicks = 1) {
			this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, clicks, location.X, location.Y, 0));
			this.Release(location, clicks);
		}

		public void Drag(IDataObject data, Point location, int keyState) {
			// Drag events carry screen coordinates, so the client point is converted first.
			Point screen = this.PointToScreen(location);
			this.OnDragEnter(new DragEventArgs(data, keyState, screen.X, screen.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None));
			DragEventArgs e = new DragEventArgs(data, keyState, screen.X, screen.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
			// The drop carries the effect the control set during DragOver, so a drop it declined
			// arrives with None.
			this.OnDragOver(e);
			this.OnDragDrop(new DragEventArgs(data, keyState, screen.X, screen.Y, DragDropEffects.Copy | DragDropEffects.Move, e.Effect));
		}

		public void Menu(Message message) {
			// The message goes straight to WndProc without passing through the message queue.
			this.WndProc(ref message);
		}

		public Bitmap Paint() {
			Bitmap bitmap = new Bitmap(this.Width, this.Height);
			// The whole control, views and margins included, is drawn into a bitmap of its size.
			this.DrawToBitmap(bitmap, new Rectangle(Point.Empty, this.Size));
			return bitmap;
		}

		/// <summary>Counts the pixels of the area that pass the test.</summary>
		public static int Count(Bitmap bitmap, Rectangle area, Func<Color, bool> test) {
			// Pixels are read one by one with GetPixel, so the area must lie inside the bitmap or
			// GetPixel throws.
			int count = 0;
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (test(bitmap.GetPixel(x, y)))
						count++;
			return count;
		}
	}
}
