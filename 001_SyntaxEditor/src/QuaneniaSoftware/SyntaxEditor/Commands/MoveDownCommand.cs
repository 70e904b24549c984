namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Moves the caret one display line down (DOWN), keeping its horizontal location.
	/// </summary>
	public class MoveDownCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Moves the caret of a view down.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(1, select);
		}
	}
}
