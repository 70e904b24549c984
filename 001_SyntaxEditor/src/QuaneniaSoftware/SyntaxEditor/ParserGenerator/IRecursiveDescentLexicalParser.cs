#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.ParserGenerator.IRecursiveDescentLexicalParser

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Represents the methods and properties of a lexical parser.
	/// </summary>
	public interface IRecursiveDescentLexicalParser {

		/// <summary>
		/// Returns the requested token (0 is valid for current token).
		/// </summary>
		/// <param name="count">The token look-ahead count.</param>
		IToken GetLookAheadToken(int count);

		/// <summary>
		/// Retrieves the current <see cref="Token" /> and steps forward in the text.
		/// </summary>
		IToken GetNextToken();

		/// <summary>
		/// Retrieves the substring from the specifed offset with the specified length.
		/// </summary>
		string GetSubstring(int offset, int length);

		/// <summary>
		/// Retrieves the token for the specified uniquely identifying ID.
		/// </summary>
		string GetTokenString(int tokenID);


		/// <summary>
		/// Gets a value indicating whether the text reader is at the end of the text.
		/// </summary>
		bool IsAtEnd {
			get;
		}

		/// <summary>
		/// Gets the current lookahead token.
		/// </summary>
		IToken LookAheadToken {
			get;
		}

		/// <summary>
		/// Gets a value indicating whether the current lookahead token is on a different line.
		/// </summary>
		bool LookAheadTokenIsOnDifferentLine {
			get;
		}

		/// <summary>
		/// Retrieves the current <see cref="Token" /> but does NOT step forward in the text.
		/// </summary>
		IToken Peek();

		/// <summary>
		/// Gets the token in the peek buffer.
		/// </summary>
		IToken PeekToken {
			get;
		}

		/// <summary>
		/// Begins peeking, which allows running ahead of the text reader using <see cref="Peek" />.
		/// </summary>
		void StartPeek();

		/// <summary>
		/// Stops peeking and resets the text reader to the state it was in before peeking began.
		/// </summary>
		void StopPeek();

		/// <summary>
		/// Gets the current lexical token of the lexical parser.
		/// </summary>
		IToken Token {
			get;
		}
	}

}

#endregion
