namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the data that a lexical parser gives a token it recognized.
	/// </summary>
	public interface ITokenLexicalParseData {

		/// <summary>Gets the highlighting style of the token.</summary>
		HighlightingStyle HighlightingStyle { get; }

		/// <summary>Gets whether the token is a content divider.</summary>
		bool IsContentDivider { get; }

		/// <summary>Gets whether the token is whitespace.</summary>
		bool IsWhitespace { get; }

		/// <summary>Gets the language that produced the data.</summary>
		SyntaxLanguage Language { get; }

		/// <summary>Gets the lexical scope that the token resides within.</summary>
		ILexicalScope LexicalScope { get; }

		/// <summary>Gets the lexical state of the token.</summary>
		ILexicalState LexicalState { get; }

		/// <summary>Gets the ID of the token type.</summary>
		int TokenID { get; }

		/// <summary>Gets the key of the token type.</summary>
		string TokenKey { get; }

	}
}
