namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the members that receive the tokens of a lexical parse.
	/// </summary>
	public interface ILexicalParseTarget {

		/// <summary>
		/// Called before the first token of a parse.
		/// </summary>
		/// <param name="startOffset">The offset at which the parse starts.</param>
		void OnPreParse(int startOffset);

		/// <summary>
		/// Called for each token of a parse.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <param name="length">The length of the token.</param>
		/// <returns><c>true</c> if the token differs from the token the target held there; otherwise, <c>false</c>.</returns>
		bool OnTokenParsed(IToken token, int length);

		/// <summary>
		/// Called after the last token of a parse.
		/// </summary>
		void OnPostParse();

	}
}
