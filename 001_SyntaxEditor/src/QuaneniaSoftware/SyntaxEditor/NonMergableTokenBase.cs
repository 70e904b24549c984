namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>Provides a base implementation for a non-mergable <see cref="IToken"/>.</summary>
	public abstract class NonMergableTokenBase : TokenBase {
		private int length;

		/// <summary>
		/// Initializes a new instance of the <see cref="NonMergableTokenBase"/> class.
		/// </summary>
		/// <param name="startOffset">The document start offset of the token.</param>
		/// <param name="length">The length of the token.</param>
		public NonMergableTokenBase(int startOffset, int length) : base(startOffset) { this.length = length; }

		/// <summary>Gets or sets the <see cref="TokenContentDividerType"/>.</summary>
		/// <value>The <see cref="TokenContentDividerType"/>.</value>
		public override TokenContentDividerType ContentDividerType { 
			get { return TokenContentDividerType.None; }
			set { }
		}

		/// <summary>Gets the resolved <see cref="TokenContentDividerType"/>.</summary>
		/// <value>The resolved <see cref="TokenContentDividerType"/>.</value>
		public override TokenContentDividerType ContentDividerTypeResolved { get { return TokenContentDividerType.None; } }

		/// <summary>Gets the <see cref="ILexicalState"/> that declared the token.</summary>
		/// <value>The <see cref="ILexicalState"/> that declared the token.</value>
		public override ILexicalState DeclaringLexicalState { get { return null; } }

		/// <summary>Determines whether the specified flag is set.</summary>
		/// <param name="flag">A bitwise combination of the <see cref="LexicalParseFlags"/> enumeration values.</param>
		/// <returns><c>true</c> if any specified flag is set; otherwise, <c>false</c>.</returns>
		public override bool HasFlag(LexicalParseFlags flag) { return false; }

		/// <summary>Gets the <see cref="HighlightingStyle"/> with which the token is highlighted.</summary>
		/// <value>The <see cref="HighlightingStyle"/> with which the token is highlighted.</value>
		public override HighlightingStyle HighlightingStyle { get { return null; } }

		/// <summary>Gets or sets the length.</summary>
		/// <value>The length (of the token).</value>
		public override int Length { 
			get { return this.length; }
			set { this.length = value; }
		}

		/// <summary>Gets the <see cref="ILexicalScope"/> that the token resides within.</summary>
		/// <value>The <see cref="ILexicalScope"/> that the token resides within.</value>
		public override ILexicalScope LexicalScope { get { return null; } }

		/// <summary>Gets the current <see cref="ILexicalState"/>.</summary>
		/// <value>The current <see cref="ILexicalState"/>.</value>
		public override ILexicalState LexicalState { get { return null; } }

		/// <summary>Gets the nesting depth of the token relative to other tokens within the document.</summary>
		/// <value>The nesting depth (of the token), relative to other tokens within the document.</value>
		public override int NestingDepth { get { return 0; } }

		/// <summary>Gets the parent token.</summary>
		/// <value>The parent token.</value>
		public override IToken ParentToken { get { return null; } }

		/// <summary>Sets a specified flag.</summary>
		/// <param name="flag">A bitwise combination of the <see cref="LexicalParseFlags"/> enumeration values.</param>
		/// <param name="setBit"><c>true</c> if the flag should be set; otherwise, <c>false</c> to clear the flag.</param>
		public override void SetFlag(LexicalParseFlags flag, bool setBit) { }
	}

}
