#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic {
	/// <summary>
	/// Represents a pattern of a <see cref="LexicalPatternGroup"/>; it is also the lexical parse data of the tokens it matches.
	/// </summary>
	public class LexicalPattern : ILexicalPatternTokenLexicalParseData {

		private string text;
		private LexicalPatternGroup lexicalPatternGroup;
		private PatternMatcher matcher;
		private CaseSensitivity compiledCaseSensitivity;

		/// <summary>
		/// Initializes a new instance of the <c>LexicalPattern</c> class.
		/// </summary>
		/// <param name="text">The text of the pattern: plain text in an explicit group, a pattern in a regex group.</param>
		public LexicalPattern(string text) {
			this.text = text;
		}

		/// <summary>Gets the group that contains the pattern.</summary>
		public LexicalPatternGroup LexicalPatternGroup {
			get => lexicalPatternGroup;
			internal set => lexicalPatternGroup = value;
		}

		/// <summary>Gets the text of the pattern.</summary>
		public string Text => text;

		/// <summary>
		/// Compiles the pattern with the type and case sensitivity of its group.
		/// </summary>
		internal void Compile() {
			compiledCaseSensitivity = lexicalPatternGroup.CaseSensitivity;
			string pattern = text;
			if (lexicalPatternGroup.Type == LexicalPatternType.Explicit) {
				// Explicit text that ends in a word character matches whole words only
				pattern = PatternCompiler.Escape(text);
				if ((text.Length > 0) && (char.IsLetterOrDigit(text, text.Length - 1) || (text[text.Length - 1] == '_')))
					pattern += @"(?!\w)";
			}
			matcher = PatternCompiler.Compile(pattern, compiledCaseSensitivity, false);
		}

		/// <summary>
		/// Matches the pattern at the reader's offset; on a match the reader moves past it.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <returns>The type of the match.</returns>
		internal MatchType Match(ITextBufferReader reader) {
			if ((matcher == null) || (compiledCaseSensitivity != lexicalPatternGroup.CaseSensitivity))
				this.Compile();
			return matcher.Match(reader, false);
		}

		#region ILexicalPatternTokenLexicalParseData Members

		HighlightingStyle ITokenLexicalParseData.HighlightingStyle => lexicalPatternGroup.HighlightingStyle ?? lexicalPatternGroup.LexicalState.DefaultHighlightingStyle;

		bool ITokenLexicalParseData.IsContentDivider => lexicalPatternGroup.IsContentDivider;

		bool ITokenLexicalParseData.IsWhitespace => lexicalPatternGroup.IsWhitespace;

		SyntaxLanguage ITokenLexicalParseData.Language => lexicalPatternGroup.LexicalState.Language;

		LexicalPattern ILexicalPatternTokenLexicalParseData.LexicalPattern => this;

		ILexicalScope ITokenLexicalParseData.LexicalScope => lexicalPatternGroup.LexicalScope;

		ILexicalState ITokenLexicalParseData.LexicalState => lexicalPatternGroup.LexicalState;

		int ITokenLexicalParseData.TokenID => lexicalPatternGroup.TokenID;

		string ITokenLexicalParseData.TokenKey => lexicalPatternGroup.TokenKey;

		#endregion

	}
}
