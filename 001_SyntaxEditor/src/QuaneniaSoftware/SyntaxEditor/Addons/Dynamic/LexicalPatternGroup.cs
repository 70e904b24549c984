#region Imports

using System.Collections.Generic;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic {
	/// <summary>
	/// Represents a group of lexical patterns that produce the same kind of token.
	/// </summary>
	public class LexicalPatternGroup {

		private LexicalPatternType type;
		private string tokenKey;
		private string key;
		private int tokenID;
		private HighlightingStyle highlightingStyle;
		private CaseSensitivity caseSensitivity = CaseSensitivity.Sensitive;
		private bool isContentDivider;
		private bool isWhitespace;
		private string lookBehindPattern;
		private PatternMatcher lookBehindMatcher;
		private object tag;
		private ILexicalState lexicalState;
		private ILexicalScope lexicalScope;
		private List<LexicalPattern> patterns = new List<LexicalPattern>();

		/// <summary>
		/// Initializes a new instance of the <c>LexicalPatternGroup</c> class.
		/// </summary>
		/// <param name="type">Whether the patterns are plain text or patterns.</param>
		/// <param name="tokenKey">The key of the tokens that the group produces.</param>
		/// <param name="highlightingStyle">The style of the tokens, or <c>null</c> for the default style of the lexical state.</param>
		/// <param name="patternText">The text of a first pattern, or <c>null</c>.</param>
		/// <param name="ignoreCase">"true" if the case of letters is ignored.</param>
		public LexicalPatternGroup(LexicalPatternType type, string tokenKey, HighlightingStyle highlightingStyle, string patternText, string ignoreCase) {
			this.type = type;
			this.tokenKey = tokenKey;
			this.highlightingStyle = highlightingStyle;
			bool value;
			if (bool.TryParse(ignoreCase, out value) && value)
				caseSensitivity = CaseSensitivity.Insensitive;
			if (patternText != null)
				this.Add(new LexicalPattern(patternText));
		}

		/// <summary>
		/// Adds a pattern to the group.
		/// </summary>
		/// <param name="pattern">The pattern to add.</param>
		public void Add(LexicalPattern pattern) {
			pattern.LexicalPatternGroup = this;
			pattern.Compile();
			patterns.Add(pattern);
		}

		/// <summary>Gets or sets how the case of letters is compared.</summary>
		public CaseSensitivity CaseSensitivity {
			get => caseSensitivity;
			set {
				caseSensitivity = value;
				lookBehindMatcher = null;
			}
		}

		/// <summary>Gets the number of patterns.</summary>
		public int Count => patterns.Count;

		/// <summary>Gets or sets the style of the tokens; when <c>null</c>, the default style of the lexical state is used.</summary>
		public HighlightingStyle HighlightingStyle {
			get => highlightingStyle;
			set => highlightingStyle = value;
		}

		/// <summary>Gets or sets whether the tokens are content dividers.</summary>
		public bool IsContentDivider {
			get => isContentDivider;
			set => isContentDivider = value;
		}

		/// <summary>Gets or sets whether the tokens are whitespace.</summary>
		public bool IsWhitespace {
			get => isWhitespace;
			set => isWhitespace = value;
		}

		/// <summary>Gets the pattern at an index.</summary>
		/// <param name="index">The index.</param>
		public LexicalPattern this[int index] => patterns[index];

		/// <summary>Gets or sets the key of the group.</summary>
		public string Key {
			get => key;
			set => key = value;
		}

		/// <summary>Gets the scope that starts or ends with the group, if any.</summary>
		public ILexicalScope LexicalScope {
			get => lexicalScope;
			internal set => lexicalScope = value;
		}

		/// <summary>Gets the lexical state of the tokens: that of the group's scope, or the state that contains the group.</summary>
		public ILexicalState LexicalState {
			get => (lexicalScope != null) ? lexicalScope.LexicalState : lexicalState;
			internal set => lexicalState = value;
		}

		/// <summary>Gets or sets a pattern that the text before a match must end with, or <c>null</c>.</summary>
		public string LookBehindPattern {
			get => lookBehindPattern;
			set {
				lookBehindPattern = value;
				lookBehindMatcher = null;
			}
		}

		/// <summary>Gets or sets user-defined data.</summary>
		public object Tag {
			get => tag;
			set => tag = value;
		}

		/// <summary>Gets or sets the ID of the tokens.</summary>
		public int TokenID {
			get => tokenID;
			set => tokenID = value;
		}

		/// <summary>Gets the key of the tokens.</summary>
		public string TokenKey => tokenKey;

		/// <summary>Gets whether the patterns are plain text or patterns.</summary>
		public LexicalPatternType Type => type;

		/// <summary>The data read from XML that is resolved once the language is loaded.</summary>
		internal LexicalPatternGroupLoadInfo XmlLoadInfo;

		/// <summary>
		/// Matches the longest pattern of the group at the reader's offset, and moves the reader past it.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="matchedPattern">Receives the pattern that matched.</param>
		/// <returns>The type of the match.</returns>
		internal MatchType Match(ITextBufferReader reader, out LexicalPattern matchedPattern) {
			matchedPattern = null;
			int startOffset = reader.Offset;
			int endOffset = startOffset;
			MatchType result = MatchType.NoMatch;
			if (lookBehindPattern != null) {
				if (lookBehindMatcher == null)
					lookBehindMatcher = PatternCompiler.Compile(lookBehindPattern, caseSensitivity, true);
				bool lookBehindMatched = (lookBehindMatcher.Match(reader, true) != MatchType.NoMatch);
				reader.Offset = startOffset;
				if (!lookBehindMatched)
					return MatchType.NoMatch;
			}
			foreach (LexicalPattern pattern in patterns) {
				MatchType matchType = pattern.Match(reader);
				if (reader.Offset > endOffset) {
					endOffset = reader.Offset;
					result = matchType;
					matchedPattern = pattern;
				}
				reader.Offset = startOffset;
			}
			reader.Offset = endOffset;
			return result;
		}

	}
}
