namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Types a character: it replaces the selection or, in overwrite mode with nothing selected, the character after the
	/// caret unless the caret is at the end of its line.
	/// </summary>
	public class TypingCommand : EditCommand {
		private char character;
		private bool overwrite;

		/// <summary>
		/// Initializes a new instance of the <c>TypingCommand</c> class.
		/// </summary>
		/// <param name="character">The character to type.</param>
		/// <param name="overwrite">Whether to type in overwrite mode.</param>
		public TypingCommand(char character, bool overwrite) {
			this.character = character;
			this.overwrite = overwrite;
		}

		/// <summary>
		/// Types the character at the caret of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			Selection selection = view.Selection;
			Document document = view.SyntaxEditor.Document;
			if ((overwrite) && (selection.IsZeroLength) && (selection.EndOffset < document.Length) && (document[selection.EndOffset] != '\n'))
				selection.SelectRange(selection.EndOffset, 1);
			view.ReplaceSelectedText(DocumentModificationType.Typing, view.GetVirtualSpaceFill() + character.ToString(), EditorView.EditOptions);
		}
	}
}
