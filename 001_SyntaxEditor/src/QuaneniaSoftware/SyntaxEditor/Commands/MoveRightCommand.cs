namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Moves the caret one character right (RIGHT); a selection collapses to its end. At the end of a line the caret goes
	/// to the start of the line below only if <see cref="SyntaxEditor.MoveCaretToNextLineAtLineEnd"/> is set.
	/// </summary>
	public class MoveRightCommand : EditCommand {
		/// <summary>
		/// Moves the caret of a view right.
		/// </summary>
		public override void Execute(EditorView view) {
			Selection selection = view.Selection;
			int offset = selection.EndOffset;
			if (!selection.IsZeroLength)
				offset = selection.LastOffset;
			else if (view.CanMoveCaretRight(offset))
				offset++;
			selection.StartOffset = offset;
		}
	}
}
