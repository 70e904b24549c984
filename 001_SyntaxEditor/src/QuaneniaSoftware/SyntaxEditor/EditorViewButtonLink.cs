using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a command that each <see cref="EditorView"/> shows as a button link beside its scroll bars, through one of
	/// the editor's scroll bar button collections.
	/// </summary>
	public class EditorViewButtonCommand : Command {
		private string text;
		private Image image;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewButtonCommand</c> class.
		/// </summary>
		/// <param name="text">The text of the button, drawn when it has no image.</param>
		/// <param name="image">The image of the button, or <c>null</c>.</param>
		public EditorViewButtonCommand(string text, Image image) {
			this.text = text;
			this.image = image;
		}

		/// <summary>
		/// Gets the text of the button, drawn when it has no image.
		/// </summary>
		public string Text {
			get { return text; }
		}

		/// <summary>
		/// Gets the image of the button, or <c>null</c>.
		/// </summary>
		public Image Image {
			get { return image; }
		}
	}

	/// <summary>
	/// Represents the link an <see cref="EditorView"/> shows beside a scroll bar for an entry of one of the editor's
	/// scroll bar button collections; a click on it raises the ViewButtonLinkClicked event.
	/// </summary>
	public class EditorViewButtonLink : IUIElement {
		private EditorViewButtonCommand command;
		private Rectangle bounds;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewButtonLink</c> class.
		/// </summary>
		internal EditorViewButtonLink(EditorViewButtonCommand command, Rectangle bounds) {
			this.command = command;
			this.bounds = bounds;
		}

		/// <summary>
		/// Gets the command the link shows.
		/// </summary>
		public EditorViewButtonCommand Command {
			get { return command; }
		}

		/// <summary>
		/// Gets the bounds of the link, in client coordinates of the editor.
		/// </summary>
		public Rectangle Bounds {
			get { return bounds; }
		}

		PointHitTestResult IUIElement.HitTest(PointHitTestParameters hitTestParameters) {
			return new PointHitTestResult(bounds.Contains(hitTestParameters.Point) ? this : null);
		}

		void IUIElement.Render(PaintEventArgs e) {
			ControlPaint.DrawButton(e.Graphics, bounds, ButtonState.Flat);
			if (command.Image != null)
				e.Graphics.DrawImage(command.Image, bounds.Left + (bounds.Width - command.Image.Width) / 2, bounds.Top + (bounds.Height - command.Image.Height) / 2);
			else
				TextRenderer.DrawText(e.Graphics, command.Text, SystemFonts.DefaultFont, bounds, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
		}

		void IUIElement.OnMouseDown(MouseEventArgs e) {}

		void IUIElement.OnMouseMove(MouseEventArgs e) {}

		void IUIElement.OnMouseUp(MouseEventArgs e) {}

		void IUIElement.OnMouseLeave(EventArgs e) {}
	}
}
