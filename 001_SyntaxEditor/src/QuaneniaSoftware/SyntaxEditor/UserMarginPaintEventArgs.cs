#region Imports

using System;
using System.Drawing;

#endregion

#region QuaneniaSoftware.SyntaxEditor.UserMarginPaintEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the UserMarginPaint event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="UserMarginPaintEventArgs">UserMarginPaintEventArgs</see> that contains the event data.</param>
	public delegate void UserMarginPaintEventHandler(object sender, UserMarginPaintEventArgs e);

	/// <summary>
	/// Provides data for the UserMarginPaint event of a <see cref="SyntaxEditor">SyntaxEditor</see>, raised for each display line
	/// when the user margin is visible.
	/// </summary>
	public class UserMarginPaintEventArgs : EventArgs {
		private Graphics graphics;
		private Rectangle bounds;
		private int displayLineIndex;
		private int lineIndex;

		/// <summary>
		/// Initializes a new instance of the <c>UserMarginPaintEventArgs</c> class.
		/// </summary>
		/// <param name="graphics">The <see cref="Graphics"/> to paint with.</param>
		/// <param name="bounds">The bounds of the user margin on this display line.</param>
		/// <param name="displayLineIndex">The index of the display line.</param>
		/// <param name="lineIndex">The index of the document line that the display line shows.</param>
		public UserMarginPaintEventArgs(Graphics graphics, Rectangle bounds, int displayLineIndex, int lineIndex) {
			this.graphics = graphics;
			this.bounds = bounds;
			this.displayLineIndex = displayLineIndex;
			this.lineIndex = lineIndex;
		}

		/// <summary>
		/// Gets the <see cref="Graphics"/> to paint with.
		/// </summary>
		public Graphics Graphics {
			get { return graphics; }
		}

		/// <summary>
		/// Gets the bounds of the user margin on this display line.
		/// </summary>
		public Rectangle Bounds {
			get { return bounds; }
		}

		/// <summary>
		/// Gets the index of the display line.
		/// </summary>
		public int DisplayLineIndex {
			get { return displayLineIndex; }
		}

		/// <summary>
		/// Gets the index of the document line that the display line shows.
		/// </summary>
		public int LineIndex {
			get { return lineIndex; }
		}
	}

}

#endregion
