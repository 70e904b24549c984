namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Deletes the selection or, with nothing selected, the character after the caret (DELETE).
	/// </summary>
	public class DeleteCommand : EditCommand {
		/// <summary>
		/// Deletes forwards in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.Delete();
		}
	}
}
