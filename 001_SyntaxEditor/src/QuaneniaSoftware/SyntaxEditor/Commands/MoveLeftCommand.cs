namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Moves the caret one character left (LEFT); a selection collapses to its start. At the start of a line the caret goes
	/// to the end of the line above only if <see cref="SyntaxEditor.MoveCaretToPreviousLineAtLineStart"/> is set.
	/// </summary>
	public class MoveLeftCommand : EditCommand {
		/// <summary>
		/// Moves the caret of a view left.
		/// </summary>
		public override void Execute(EditorView view) {
			Selection selection = view.Selection;
			int offset = selection.EndOffset;
			if (!selection.IsZeroLength)
				offset = selection.FirstOffset;
			else if (view.CanMoveCaretLeft(offset))
				offset--;
			selection.StartOffset = offset;
		}
	}
}
