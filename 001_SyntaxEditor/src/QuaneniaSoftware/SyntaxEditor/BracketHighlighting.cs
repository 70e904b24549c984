namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the bracket highlighting of an <see cref="EditorView"/>, which the editor turns on and off with
	/// <see cref="SyntaxEditor.BracketHighlightingVisible"/>.
	/// </summary>
	public class BracketHighlighting {
		private EditorView view;

		/// <summary>
		/// Initializes a new instance of the <c>BracketHighlighting</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> whose brackets are highlighted.</param>
		internal BracketHighlighting(EditorView view) {
			this.view = view;
		}

		/// <summary>
		/// Starts the highlighting and repaints the view.
		/// </summary>
		internal void OnActive() {
			view.InvalidateArea(view.Bounds);
		}

		/// <summary>
		/// Stops the highlighting and repaints the view.
		/// </summary>
		internal void OnInactive() {
			view.InvalidateArea(view.Bounds);
		}
	}
}
