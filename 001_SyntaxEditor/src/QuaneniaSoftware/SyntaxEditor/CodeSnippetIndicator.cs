namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Marks the fields of an active code snippet.
	/// </summary>
	public class CodeSnippetIndicator : SpanIndicator {
		internal CodeSnippetIndicator(string name) : base(name) {}
	}
}
