namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the link an <see cref="EditorView"/> shows beside a scroll bar for an entry of one of the editor's
	/// scroll bar button collections; the links are laid out with the button commands.
	/// </summary>
	public class EditorViewButtonLink {}
}
