using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the square between the two scroll bars of an <see cref="EditorView"/>.
	/// </summary>
	public class ScrollBarBlockElement : IUIElement {
		private EditorView view;

		/// <summary>
		/// Initializes a new instance of the <c>ScrollBarBlockElement</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> that holds the block.</param>
		internal ScrollBarBlockElement(EditorView view) {
			this.view = view;
		}

		/// <summary>
		/// Gets the bounds of the block: the part of the view right of the text and below it, when both scroll bars are shown.
		/// </summary>
		public Rectangle Bounds {
			get {
				Rectangle textArea = view.TextAreaBounds;
				Rectangle bounds = view.Bounds;
				if ((textArea.Right >= bounds.Right) || (textArea.Bottom >= bounds.Bottom))
					return Rectangle.Empty;
				return Rectangle.FromLTRB(textArea.Right, textArea.Bottom, bounds.Right, bounds.Bottom);
			}
		}

		PointHitTestResult IUIElement.HitTest(PointHitTestParameters hitTestParameters) {
			return new PointHitTestResult(this.Bounds.Contains(hitTestParameters.Point) ? this : null);
		}

		void IUIElement.Render(PaintEventArgs e) {
			e.Graphics.FillRectangle(SystemBrushes.Control, this.Bounds);
		}

		void IUIElement.OnMouseDown(MouseEventArgs e) {}

		void IUIElement.OnMouseMove(MouseEventArgs e) {}

		void IUIElement.OnMouseUp(MouseEventArgs e) {}

		void IUIElement.OnMouseLeave(EventArgs e) {}
	}
}
