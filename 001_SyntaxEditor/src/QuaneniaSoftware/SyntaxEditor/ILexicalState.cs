namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the members of a lexical state: a set of patterns a lexical parser applies between scopes.
	/// </summary>
	public interface ILexicalState {

		/// <summary>Gets the lexical states that may start within this state.</summary>
		LexicalStateCollection ChildLexicalStates { get; }

		/// <summary>Gets the highlighting style of the text that no pattern matches.</summary>
		HighlightingStyle DefaultHighlightingStyle { get; }

		/// <summary>Gets the token ID of the text that no pattern matches.</summary>
		int DefaultTokenID { get; }

		/// <summary>Gets the token key of the text that no pattern matches.</summary>
		string DefaultTokenKey { get; }

		/// <summary>Gets the language of the state.</summary>
		SyntaxLanguage Language { get; }

		/// <summary>Gets the scopes that start and end the state.</summary>
		LexicalScopeCollection LexicalScopes { get; }

		/// <summary>Gets the state that this state transitions to directly, or <c>null</c>.</summary>
		ILexicalState LexicalStateTransitionLexicalState { get; }

	}
}
