namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Moves the caret one display line up (UP), keeping its horizontal location.
	/// </summary>
	public class MoveUpCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Moves the caret of a view up.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(-1, select);
		}
	}
}
