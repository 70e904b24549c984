namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Reads the characters of a <see cref="Document"/> together with the tokens they belong to.
	/// </summary>
	public class TextStream {

		private Document document;
		private int offset;

		/// <summary>
		/// Initializes a new instance of the <c>TextStream</c> class.
		/// </summary>
		/// <param name="document">The document to read.</param>
		/// <param name="offset">The offset at which to start reading.</param>
		public TextStream(Document document, int offset) {
			this.document = document;
			this.offset = offset;
		}

		/// <summary>Gets the character at the offset.</summary>
		public char Character => document[offset];

		/// <summary>Gets whether the offset is at the end of the document.</summary>
		public bool IsAtDocumentEnd => offset >= document.Length;

		/// <summary>Gets whether the offset is at the start of a token.</summary>
		public bool IsAtTokenStart {
			get {
				IToken token = this.Token;
				return (token != null) && (token.StartOffset == offset);
			}
		}

		/// <summary>Gets or sets the offset of the next character to read.</summary>
		public int Offset {
			get => offset;
			set => offset = value;
		}

		/// <summary>
		/// Returns the character at the offset and moves past it.
		/// </summary>
		/// <returns>The character, or a null character at the end of the document.</returns>
		public char ReadCharacter() => document[offset++];

		/// <summary>Gets the token that contains the offset.</summary>
		public IToken Token => document.Tokens.GetTokenAtOffset(offset);

	}
}
