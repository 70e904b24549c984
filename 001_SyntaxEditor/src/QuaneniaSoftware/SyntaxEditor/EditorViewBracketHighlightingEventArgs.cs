namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the ViewBracketHighlightingUpdate event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public delegate void EditorViewBracketHighlightingEventHandler(object sender, EditorViewBracketHighlightingEventArgs e);

	/// <summary>
	/// Provides data for the ViewBracketHighlightingUpdate event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class EditorViewBracketHighlightingEventArgs : EditorViewEventArgs {
		/// <summary>
		/// Initializes a new instance of the <c>EditorViewBracketHighlightingEventArgs</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> whose bracket highlighting is updated.</param>
		public EditorViewBracketHighlightingEventArgs(EditorView view) : base(view) {}
	}
}
