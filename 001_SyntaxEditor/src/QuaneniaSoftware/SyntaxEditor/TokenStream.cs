namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Reads the tokens of a <see cref="TokenCollection"/> forward and backward.
	/// </summary>
	public class TokenStream {

		private TokenCollection tokens;
		private int position;

		/// <summary>
		/// Initializes a new instance of the <c>TokenStream</c> class.
		/// </summary>
		/// <param name="tokens">The tokens to read.</param>
		/// <param name="position">The index of the first token to read.</param>
		public TokenStream(TokenCollection tokens, int position) {
			this.tokens = tokens;
			this.position = position;
		}

		/// <summary>Gets whether all tokens have been read.</summary>
		public bool IsAtEnd => position >= tokens.Count;

		/// <summary>
		/// Returns the next token without moving.
		/// </summary>
		/// <returns>The token, or <c>null</c> at the end.</returns>
		public IToken Peek() => ((position >= 0) && (position < tokens.Count)) ? tokens[position] : null;

		/// <summary>Gets or sets the index of the next token to read.</summary>
		public int Position {
			get => position;
			set => position = value;
		}

		/// <summary>
		/// Returns the next token and moves past it.
		/// </summary>
		/// <returns>The token, or <c>null</c> at the end.</returns>
		public IToken Read() {
			IToken token = this.Peek();
			position++;
			return token;
		}

		/// <summary>
		/// Moves back one token and returns it.
		/// </summary>
		/// <returns>The token, or <c>null</c> at the start.</returns>
		public IToken ReadReverse() {
			position--;
			return this.Peek();
		}

	}
}
