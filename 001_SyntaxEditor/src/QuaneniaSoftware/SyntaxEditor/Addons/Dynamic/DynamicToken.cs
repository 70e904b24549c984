#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic {
	/// <summary>
	/// Represents a token of a <see cref="DynamicSyntaxLanguage"/>; its key, ID, style, state and scope come from the
	/// lexical parse data of the match that produced it.
	/// </summary>
	public class DynamicToken : TokenBase {

		private int length;
		private LexicalParseFlags lexicalParseFlags;
		private IToken parentToken;
		private ITokenLexicalParseData lexicalParseData;
		private TokenContentDividerType contentDividerType = TokenContentDividerType.LexicalPatternGroup;

		/// <summary>
		/// Initializes a new instance of the <c>DynamicToken</c> class.
		/// </summary>
		/// <param name="startOffset">The start offset of the token.</param>
		/// <param name="length">The length of the token.</param>
		/// <param name="lexicalParseFlags">The flags of the token.</param>
		/// <param name="parentToken">The token that started the scope the token is in, if any.</param>
		/// <param name="lexicalParseData">The data of the match that produced the token.</param>
		public DynamicToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData) : base(startOffset) {
			this.length = length;
			this.lexicalParseFlags = lexicalParseFlags;
			this.parentToken = parentToken;
			this.lexicalParseData = lexicalParseData;
		}

		/// <summary>Gets the text of the explicit pattern that matched, which corrects the case of a loose match.</summary>
		public override string AutoCaseCorrectText {
			get {
				LexicalPattern pattern = lexicalParseData as LexicalPattern;
				return ((pattern != null) && (pattern.LexicalPatternGroup.Type == LexicalPatternType.Explicit)) ? pattern.Text : null;
			}
		}

		/// <summary>Gets or sets the content divider type; <c>LexicalPatternGroup</c> takes it from the pattern group.</summary>
		public override TokenContentDividerType ContentDividerType {
			get => contentDividerType;
			set => contentDividerType = value;
		}

		/// <summary>Gets the content divider type, resolved from the pattern group if needed.</summary>
		public override TokenContentDividerType ContentDividerTypeResolved {
			get {
				if (contentDividerType != TokenContentDividerType.LexicalPatternGroup)
					return contentDividerType;
				return lexicalParseData.IsContentDivider ? TokenContentDividerType.Before : TokenContentDividerType.None;
			}
		}

		/// <summary>Gets the state that declared the token.</summary>
		public override ILexicalState DeclaringLexicalState => lexicalParseData.LexicalState;

		/// <summary>Determines whether any of the specified flags is set.</summary>
		/// <param name="flag">The flags.</param>
		/// <returns><c>true</c> if any flag is set; otherwise, <c>false</c>.</returns>
		public override bool HasFlag(LexicalParseFlags flag) => ((lexicalParseFlags & flag) != 0);

		/// <summary>Gets the style of the token.</summary>
		public override HighlightingStyle HighlightingStyle => lexicalParseData.HighlightingStyle;

		/// <summary>Gets the ID of the token.</summary>
		public override int ID => lexicalParseData.TokenID;

		/// <summary>Gets the key of the token.</summary>
		public override string Key => lexicalParseData.TokenKey;

		/// <summary>Gets the language of the token.</summary>
		public override SyntaxLanguage Language => lexicalParseData.Language;

		/// <summary>Gets or sets the length of the token.</summary>
		public override int Length {
			get => length;
			set => length = value;
		}

		/// <summary>Gets the data of the match that produced the token: the <see cref="LexicalPattern"/> that matched, or the defaults of a state.</summary>
		public ITokenLexicalParseData LexicalParseData => lexicalParseData;

		/// <summary>Gets the scope that the token starts or ends, if any.</summary>
		public override ILexicalScope LexicalScope => lexicalParseData.LexicalScope;

		/// <summary>Gets the lexical state of the token.</summary>
		public override ILexicalState LexicalState => lexicalParseData.LexicalState;

		/// <summary>Gets the number of scopes the token is nested in.</summary>
		public override int NestingDepth => (parentToken == null) ? 0 : parentToken.NestingDepth + 1;

		/// <summary>Gets the token that started the scope the token is in, if any.</summary>
		public override IToken ParentToken => parentToken;

		/// <summary>Sets or clears flags.</summary>
		/// <param name="flag">The flags.</param>
		/// <param name="setBit"><c>true</c> to set the flags; <c>false</c> to clear them.</param>
		public override void SetFlag(LexicalParseFlags flag, bool setBit) {
			if (setBit)
				lexicalParseFlags |= flag;
			else
				lexicalParseFlags &= ~flag;
		}

	}
}
