#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the members of a lexical parser that a <see cref="MergableSyntaxLanguage"/> uses to find the next token.
	/// </summary>
	public interface IMergableLexicalParser {

		/// <summary>
		/// Matches the patterns of a lexical state at the reader's offset, and moves the reader past the longest match.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="lexicalState">The current lexical state.</param>
		/// <param name="lexicalParseData">Receives the data of the token that matched.</param>
		/// <returns>The type of the match.</returns>
		MatchType GetNextTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState, ref ITokenLexicalParseData lexicalParseData);

		/// <summary>
		/// Moves the reader past the text of a default token of a lexical state and returns the data of that token.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="lexicalState">The current lexical state.</param>
		/// <returns>The data of the default token.</returns>
		ITokenLexicalParseData GetLexicalStateDefaultTokenLexicalParseData(ITextBufferReader reader, ILexicalState lexicalState);

	}
}
