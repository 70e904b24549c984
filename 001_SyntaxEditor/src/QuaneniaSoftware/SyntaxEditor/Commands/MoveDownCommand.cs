namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Moves the caret one display line down (DOWN), keeping its horizontal location.
	/// </summary>
	public class MoveDownCommand : EditCommand {
		private bool select;

		/// <summary>
		/// Initializes a new instance of the <c>MoveDownCommand</c> class.
		/// </summary>
		public MoveDownCommand() : this(false) {}

		/// <summary>
		/// Initializes a new instance that moves the caret or, with <paramref name="select"/>, extends the selection.
		/// </summary>
		internal MoveDownCommand(bool select) {
			this.select = select;
		}

		/// <summary>
		/// Moves the caret of a view down.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(1, select);
		}
	}
}
