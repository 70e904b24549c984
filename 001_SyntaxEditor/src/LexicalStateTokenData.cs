#region Imports

using QuaneniaSoftware.SyntaxEditor;

#endregion

#region LexicalStateTokenData

/// <summary>
/// Provides token lexical parse data that is taken from the defaults of a lexical state.
/// </summary>
internal class LexicalStateTokenData : ITokenLexicalParseData {

	private ILexicalState lexicalState;

	/// <summary>
	/// Initializes a new instance of the <c>LexicalStateTokenData</c> class.
	/// </summary>
	/// <param name="lexicalState">The lexical state that provides the data.</param>
	internal LexicalStateTokenData(ILexicalState lexicalState) {
		this.lexicalState = lexicalState;
	}

	/// <summary>
	/// Determines whether the specified object is equal to this instance.
	/// </summary>
	/// <param name="obj">The object to compare.</param>
	/// <returns><c>true</c> if both refer to the same lexical state; otherwise, <c>false</c>.</returns>
	public override bool Equals(object obj) {
		if ((obj == null) || (obj.GetType() != this.GetType()))
			return false;
		LexicalStateTokenData data = (LexicalStateTokenData)obj;
		return (lexicalState == data.lexicalState);
	}

	/// <summary>
	/// Returns a hash code for this instance.
	/// </summary>
	/// <returns>The hash code of the lexical state.</returns>
	public override int GetHashCode() {
		return lexicalState.GetHashCode();
	}

	HighlightingStyle ITokenLexicalParseData.HighlightingStyle {
		get {
			return lexicalState.DefaultHighlightingStyle;
		}
	}

	bool ITokenLexicalParseData.IsContentDivider {
		get {
			return false;
		}
	}

	bool ITokenLexicalParseData.IsWhitespace {
		get {
			return false;
		}
	}

	SyntaxLanguage ITokenLexicalParseData.Language {
		get {
			return lexicalState.Language;
		}
	}

	ILexicalScope ITokenLexicalParseData.LexicalScope {
		get {
			return null;
		}
	}

	ILexicalState ITokenLexicalParseData.LexicalState {
		get {
			return lexicalState;
		}
	}

	int ITokenLexicalParseData.TokenID {
		get {
			return lexicalState.DefaultTokenID;
		}
	}

	string ITokenLexicalParseData.TokenKey {
		get {
			return lexicalState.DefaultTokenKey;
		}
	}

}

#endregion
