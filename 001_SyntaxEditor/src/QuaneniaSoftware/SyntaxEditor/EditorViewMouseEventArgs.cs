using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles a mouse event of an <see cref="EditorView"/>.
	/// </summary>
	public delegate void EditorViewMouseEventHandler(object sender, EditorViewMouseEventArgs e);

	/// <summary>
	/// Provides data for a mouse event of an <see cref="EditorView"/>; the location is in <see cref="SyntaxEditor"/> client coordinates.
	/// </summary>
	public class EditorViewMouseEventArgs : MouseEventArgs {
		private EditorView view;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewMouseEventArgs</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> under the mouse.</param>
		/// <param name="e">The mouse data.</param>
		public EditorViewMouseEventArgs(EditorView view, MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) {
			this.view = view;
		}

		/// <summary>
		/// Gets the <see cref="EditorView"/> under the mouse.
		/// </summary>
		public EditorView View {
			get { return view; }
		}
	}
}
