namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Marks the language-specific data that a semantic parse of a document produces.
	/// </summary>
	public interface ISemanticParseData {}
}
