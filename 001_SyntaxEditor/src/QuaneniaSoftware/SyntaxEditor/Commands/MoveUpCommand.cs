namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Moves the caret one display line up (UP), keeping its horizontal location.
	/// </summary>
	public class MoveUpCommand : EditCommand {
		/// <summary>
		/// Moves the caret of a view up.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(-1, false);
		}
	}
}
