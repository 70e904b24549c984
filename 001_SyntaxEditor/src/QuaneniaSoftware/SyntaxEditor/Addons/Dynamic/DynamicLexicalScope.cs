#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic {
	/// <summary>
	/// Represents a scope of a <see cref="DynamicLexicalState"/>: the state starts where the start pattern group matches
	/// and ends where the end pattern group matches.
	/// </summary>
	public class DynamicLexicalScope : ILexicalScope {

		private bool ancestorEndScopeCheckEnabled = true;
		private LexicalPatternGroup startLexicalPatternGroup;
		private LexicalPatternGroup endLexicalPatternGroup;
		private ILexicalState lexicalState;
		private LexicalScopeLexicalStateTransition lexicalStateTransition;
		private object parent;

		/// <summary>Gets or sets whether the end patterns of the enclosing scopes are tried inside this scope.</summary>
		public bool AncestorEndScopeCheckEnabled {
			get => ancestorEndScopeCheckEnabled;
			set => ancestorEndScopeCheckEnabled = value;
		}

		/// <summary>Gets or sets the group that ends the scope; with none, the scope lasts to the end of the document.</summary>
		public LexicalPatternGroup EndLexicalPatternGroup {
			get => endLexicalPatternGroup;
			set {
				endLexicalPatternGroup = value;
				if (value != null)
					value.LexicalScope = this;
			}
		}

		/// <summary>
		/// Returns whether the end pattern group matches at the reader's offset; on a match the reader moves past it.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="tokenLexicalParseData">Receives the pattern that matched.</param>
		/// <returns>The type of the match.</returns>
		public MatchType IsScopeEnd(ITextBufferReader reader, ref ITokenLexicalParseData tokenLexicalParseData) => Match(endLexicalPatternGroup, reader, ref tokenLexicalParseData);

		/// <summary>
		/// Returns whether the start pattern group matches at the reader's offset; on a match the reader moves past it.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="tokenLexicalParseData">Receives the pattern that matched.</param>
		/// <returns>The type of the match.</returns>
		public MatchType IsScopeStart(ITextBufferReader reader, ref ITokenLexicalParseData tokenLexicalParseData) => Match(startLexicalPatternGroup, reader, ref tokenLexicalParseData);

		/// <summary>Gets the state that the scope starts.</summary>
		public ILexicalState LexicalState {
			get => lexicalState;
			internal set => lexicalState = value;
		}

		/// <summary>Gets or sets the transition to another state that follows the end of the scope, or <c>null</c>.</summary>
		public LexicalScopeLexicalStateTransition LexicalStateTransition {
			get => lexicalStateTransition;
			set => lexicalStateTransition = value;
		}

		/// <summary>Gets or sets the owner of the scope: its state, or the transition whose child scope it is.</summary>
		public object Parent {
			get => parent ?? lexicalState;
			set => parent = value;
		}

		/// <summary>Gets or sets the group that starts the scope.</summary>
		public LexicalPatternGroup StartLexicalPatternGroup {
			get => startLexicalPatternGroup;
			set {
				startLexicalPatternGroup = value;
				if (value != null)
					value.LexicalScope = this;
			}
		}

		/// <summary>The data read from XML that is resolved once the language is loaded.</summary>
		internal LexicalScopeXmlInfo XmlLoadInfo;

		private static MatchType Match(LexicalPatternGroup group, ITextBufferReader reader, ref ITokenLexicalParseData tokenLexicalParseData) {
			if (group == null)
				return MatchType.NoMatch;
			LexicalPattern pattern;
			MatchType matchType = group.Match(reader, out pattern);
			if (matchType != MatchType.NoMatch)
				tokenLexicalParseData = pattern;
			return matchType;
		}

	}
}
