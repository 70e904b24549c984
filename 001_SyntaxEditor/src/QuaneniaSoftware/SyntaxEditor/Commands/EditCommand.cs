using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// The base class of the commands that edit the text of an <see cref="EditorView"/> or move through it. A key bound in
	/// <see cref="SyntaxEditor.CommandLinks"/>, or <see cref="SyntaxEditor.RaiseCommand"/>, runs one through
	/// <see cref="EditorView.ExecuteEditCommand"/>.
	/// </summary>
	public abstract class EditCommand : Command {
		/// <summary>
		/// Runs the command on a view.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> to run on.</param>
		public virtual void Execute(EditorView view) {}
	}
}
