namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Moves the caret one display line down (DOWN), keeping its horizontal location.
	/// </summary>
	public class MoveDownCommand : EditCommand {
		/// <summary>
		/// Moves the caret of a view down.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(1, false);
		}
	}
}
