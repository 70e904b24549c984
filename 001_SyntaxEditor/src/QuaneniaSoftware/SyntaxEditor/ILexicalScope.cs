namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the members of a lexical scope: the start and end of a lexical state.
	/// </summary>
	public interface ILexicalScope {

		/// <summary>Gets whether the end patterns of the ancestor scopes are checked within this scope.</summary>
		bool AncestorEndScopeCheckEnabled { get; }

		/// <summary>
		/// Determines whether the scope ends at the reader offset; on a match the reader moves past the end.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="tokenLexicalParseData">Receives the data of the end token.</param>
		/// <returns>A <see cref="MatchType"/> value.</returns>
		MatchType IsScopeEnd(ITextBufferReader reader, ref ITokenLexicalParseData tokenLexicalParseData);

		/// <summary>
		/// Determines whether the scope starts at the reader offset; on a match the reader moves past the start.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="tokenLexicalParseData">Receives the data of the start token.</param>
		/// <returns>A <see cref="MatchType"/> value.</returns>
		MatchType IsScopeStart(ITextBufferReader reader, ref ITokenLexicalParseData tokenLexicalParseData);

		/// <summary>Gets the lexical state that the scope belongs to.</summary>
		ILexicalState LexicalState { get; }

		/// <summary>Gets the transition to another state that the scope makes, or <c>null</c>.</summary>
		LexicalScopeLexicalStateTransition LexicalStateTransition { get; }

		/// <summary>Gets the owner of the scope: its lexical state, or the transition whose child scope it is.</summary>
		object Parent { get; }

	}
}
