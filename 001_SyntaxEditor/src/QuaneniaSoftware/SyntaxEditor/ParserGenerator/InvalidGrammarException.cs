using System;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// The exception that is thrown when a grammar cannot be turned into a parser.
	/// </summary>
	public class InvalidGrammarException : Exception {

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidGrammarException"/> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public InvalidGrammarException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidGrammarException"/> class for an error in a production.
		/// </summary>
		/// <param name="productionId">The ID of the production with the error.</param>
		/// <param name="message">The message that describes the error.</param>
		public InvalidGrammarException(string productionId, string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidGrammarException"/> class for an error on a line of a production.
		/// </summary>
		/// <param name="productionId">The ID of the production with the error.</param>
		/// <param name="line">The line of the implementation code with the error; <c>-1</c> if unknown.</param>
		/// <param name="message">The message that describes the error.</param>
		public InvalidGrammarException(string productionId, int line, string message) : base(message) {}
	}
}
