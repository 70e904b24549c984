#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides a base implementation of <see cref="IToken"/>.
	/// </summary>
	public abstract class TokenBase : IToken {

		private int startOffset;

		/// <summary>
		/// Initializes a new instance of the <c>TokenBase</c> class.
		/// </summary>
		/// <param name="startOffset">The document offset at which the token starts.</param>
		protected TokenBase(int startOffset) {
			this.startOffset = startOffset;
		}

		/// <summary>Gets the text the token is corrected to by auto case correction, or <c>null</c>.</summary>
		public virtual string AutoCaseCorrectText => null;

		/// <summary>Gets or sets the content divider type.</summary>
		public abstract TokenContentDividerType ContentDividerType { get; set; }

		/// <summary>Gets the resolved content divider type.</summary>
		public abstract TokenContentDividerType ContentDividerTypeResolved { get; }

		/// <summary>Gets the lexical state that declared the token.</summary>
		public abstract ILexicalState DeclaringLexicalState { get; }

		/// <summary>
		/// Determines whether the specified flag is set.
		/// </summary>
		/// <param name="flag">A bitwise combination of <see cref="LexicalParseFlags"/> values.</param>
		/// <returns><c>true</c> if any specified flag is set; otherwise, <c>false</c>.</returns>
		public abstract bool HasFlag(LexicalParseFlags flag);

		/// <summary>Gets the highlighting style of the token, or <c>null</c> for the style of its language.</summary>
		public abstract HighlightingStyle HighlightingStyle { get; }

		/// <summary>Gets the ID of the token type.</summary>
		public abstract int ID { get; }

		/// <summary>Gets the key of the token type.</summary>
		public abstract string Key { get; }

		/// <summary>Gets the language that produced the token.</summary>
		public abstract SyntaxLanguage Language { get; }

		/// <summary>Gets or sets the length of the token.</summary>
		public abstract int Length { get; set; }

		/// <summary>Gets the lexical scope that the token resides within.</summary>
		public abstract ILexicalScope LexicalScope { get; }

		/// <summary>Gets the lexical state of the token.</summary>
		public abstract ILexicalState LexicalState { get; }

		/// <summary>Gets the nesting depth of the token.</summary>
		public abstract int NestingDepth { get; }

		/// <summary>Gets the parent token.</summary>
		public abstract IToken ParentToken { get; }

		/// <summary>
		/// Sets or clears the specified flag.
		/// </summary>
		/// <param name="flag">A bitwise combination of <see cref="LexicalParseFlags"/> values.</param>
		/// <param name="setBit"><c>true</c> to set the flag; <c>false</c> to clear it.</param>
		public abstract void SetFlag(LexicalParseFlags flag, bool setBit);

		/// <summary>Gets or sets the document offset at which the token starts.</summary>
		public int StartOffset {
			get => startOffset;
			set => startOffset = value;
		}

		/// <summary>Returns a string that shows the key and the extent of the token.</summary>
		public override string ToString() => String.Format("{0} {1}+{2}", this.Key, startOffset, this.Length);

	}
}
