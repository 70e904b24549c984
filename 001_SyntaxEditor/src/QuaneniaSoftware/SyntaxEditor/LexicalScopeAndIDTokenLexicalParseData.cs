using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>Provides token lexical parse data for major token types such as whitespace, comments, strings, and punctuators.</summary>
	public class LexicalScopeAndIDTokenLexicalParseData : ITokenLexicalParseData {
		
		private ILexicalScope lexicalScope;
		private byte tokenID;
		
		/// <summary>Initializes a new instance of the <see cref="LexicalScopeAndIDTokenLexicalParseData"/> class.</summary>
		/// <param name="lexicalScope">The <see cref="ILexicalScope"/> that the token resides within.</param>
		/// <param name="tokenID">The ID associated with this token type.</param>
		public LexicalScopeAndIDTokenLexicalParseData(ILexicalScope lexicalScope, byte tokenID) {
			this.lexicalScope = lexicalScope;
			this.tokenID = tokenID;
		}
		
		/// <summary>Determines whether the specified <see cref="Object"/> is equal to the current <see cref="Object"/>.</summary>
		/// <param name="obj">Another <see cref="Object"/> to compare to.</param>
		/// <returns><c>True</c> if the objects are equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj) {
			if (obj == null)
				return false;
			
			if (obj is LexicalScopeAndIDTokenLexicalParseData) {
				LexicalScopeAndIDTokenLexicalParseData value = (LexicalScopeAndIDTokenLexicalParseData)obj;
				return ((this.tokenID == value.tokenID) && (this.lexicalScope == value.lexicalScope));
			}
			
			return false;
		}

		/// <summary>Serves as a hash function for a particular type. <b>GetHashCode</b> is suitable for use in hashing algorithms and data structures like a hash table.</summary>
		/// <returns>A hash code for the current <see cref="Object"/>.</returns>
		public override int GetHashCode() { return this.tokenID.GetHashCode(); }

		/// <summary>Gets the <see cref="HighlightingStyle"/> with which the token is highlighted.</summary>
		/// <value>The <see cref="HighlightingStyle"/> with which the token is highlighted.</value>
		public HighlightingStyle HighlightingStyle { get { return null; } }

		/// <summary>Gets a value indicating whether the parse item is a content divider.</summary>
		/// <value>A value indicating whether the parse item is a content divider.</value>
		/// <remarks>This property is typically used for whitespace and comments so we do not encounter leading whitespace and comments prior to a valid region starting.</remarks>
		public virtual bool IsContentDivider { get { return false; } }

		/// <summary>Gets a value indicating whether the parse item is whitespace.</summary>
		/// <value>A value indicating whether the parse item is whitespace.</value>
		/// <remarks>This property is typically used for whitespace and comments so we do not encounter leading whitespace and comments prior to a valid region starting.</remarks>
		public virtual bool IsWhitespace { get { return false; } }

		/// <summary>Gets the <see cref="SyntaxLanguage"/> that produced the lexical parse data.</summary>
		/// <value>The <see cref="SyntaxLanguage"/> that produced the lexical parse data.</value>
		public SyntaxLanguage Language { get { return this.lexicalScope.LexicalState.Language; } }

		/// <summary>Gets the <see cref="ILexicalScope"/> that the token resides within.</summary>
		/// <value>The <see cref="ILexicalScope"/> that the token resides within.</value>
		public ILexicalScope LexicalScope { get { return this.lexicalScope; } }
		
		/// <summary>Gets the highlighting <see cref="ILexicalState"/>.</summary>
		/// <value>The highlighting <see cref="ILexicalState"/>.</value>
		public ILexicalState LexicalState { get { return this.lexicalScope.LexicalState; } }
		
		/// <summary>Gets the ID of the match index that was matched.</summary>
		/// <value>The ID of the match index that was matched.</value>
		public int TokenID { get { return this.tokenID; } }

		/// <summary>Gets the key of the token.</summary>
		/// <value>The key (of the token).</value>
		public string TokenKey { get { return null; } }
		
	}

}
