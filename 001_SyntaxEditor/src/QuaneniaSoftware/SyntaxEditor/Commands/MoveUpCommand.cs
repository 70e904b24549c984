namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Moves the caret one display line up (UP), keeping its horizontal location.
	/// </summary>
	public class MoveUpCommand : EditCommand {
		private bool select;

		/// <summary>
		/// Initializes a new instance of the <c>MoveUpCommand</c> class.
		/// </summary>
		public MoveUpCommand() : this(false) {}

		/// <summary>
		/// Initializes a new instance that moves the caret or, with <paramref name="select"/>, extends the selection.
		/// </summary>
		internal MoveUpCommand(bool select) {
			this.select = select;
		}

		/// <summary>
		/// Moves the caret of a view up.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(-1, select);
		}
	}
}
