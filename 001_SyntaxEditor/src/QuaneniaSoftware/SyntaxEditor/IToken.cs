namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the members of a token: a run of document text that a lexical parser recognized.
	/// </summary>
	public interface IToken {

		/// <summary>Gets the text the token is corrected to by auto case correction, or <c>null</c>.</summary>
		string AutoCaseCorrectText { get; }

		/// <summary>Gets or sets the content divider type.</summary>
		TokenContentDividerType ContentDividerType { get; set; }

		/// <summary>Gets the resolved content divider type.</summary>
		TokenContentDividerType ContentDividerTypeResolved { get; }

		/// <summary>Gets the lexical state that declared the token.</summary>
		ILexicalState DeclaringLexicalState { get; }

		/// <summary>
		/// Determines whether the specified flag is set.
		/// </summary>
		/// <param name="flag">A bitwise combination of <see cref="LexicalParseFlags"/> values.</param>
		/// <returns><c>true</c> if any specified flag is set; otherwise, <c>false</c>.</returns>
		bool HasFlag(LexicalParseFlags flag);

		/// <summary>Gets the highlighting style of the token, or <c>null</c> for the style of its language.</summary>
		HighlightingStyle HighlightingStyle { get; }

		/// <summary>Gets the ID of the token type.</summary>
		int ID { get; }

		/// <summary>Gets the key of the token type.</summary>
		string Key { get; }

		/// <summary>Gets the language that produced the token.</summary>
		SyntaxLanguage Language { get; }

		/// <summary>Gets or sets the length of the token.</summary>
		int Length { get; set; }

		/// <summary>Gets the lexical scope that the token resides within.</summary>
		ILexicalScope LexicalScope { get; }

		/// <summary>Gets the lexical state of the token.</summary>
		ILexicalState LexicalState { get; }

		/// <summary>Gets the nesting depth of the token.</summary>
		int NestingDepth { get; }

		/// <summary>Gets the parent token.</summary>
		IToken ParentToken { get; }

		/// <summary>
		/// Sets or clears the specified flag.
		/// </summary>
		/// <param name="flag">A bitwise combination of <see cref="LexicalParseFlags"/> values.</param>
		/// <param name="setBit"><c>true</c> to set the flag; <c>false</c> to clear it.</param>
		void SetFlag(LexicalParseFlags flag, bool setBit);

		/// <summary>Gets or sets the document offset at which the token starts.</summary>
		int StartOffset { get; set; }

	}
}
