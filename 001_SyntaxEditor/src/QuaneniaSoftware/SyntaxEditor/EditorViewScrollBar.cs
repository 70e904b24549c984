using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a scroll bar drawn as an element of an <see cref="EditorView"/>; the views use
	/// <see cref="QuaneniaSoftware.WinUICore.ScrollBar"/> controls, so a hit test does not return one.
	/// </summary>
	public class EditorViewScrollBar {
		private Orientation orientation;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewScrollBar</c> class.
		/// </summary>
		/// <param name="orientation">The orientation of the scroll bar.</param>
		internal EditorViewScrollBar(Orientation orientation) {
			this.orientation = orientation;
		}

		/// <summary>
		/// Returns the orientation of the scroll bar.
		/// </summary>
		public Orientation GetOrientation() {
			return orientation;
		}
	}
}
