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
			Document document = view.SyntaxEditor.Document;
			int offset = selection.EndOffset;
			if (!selection.IsZeroLength)
				offset = selection.FirstOffset;
			else if ((offset > 0) && ((view.SyntaxEditor.MoveCaretToPreviousLineAtLineStart) || (document.Lines[document.Lines.IndexOf(offset)].StartOffset < offset)))
				offset--;
			selection.StartOffset = offset;
		}
	}
}
