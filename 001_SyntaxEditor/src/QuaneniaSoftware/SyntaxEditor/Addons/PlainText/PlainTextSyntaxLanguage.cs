#region Imports

using System;
using System.Text;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Addons.PlainText {
	/// <summary>
	/// Represents plain text: its tokens are runs of whitespace, runs of word characters, single line terminators
	/// and single other characters, all in the default style.
	/// </summary>
	public class PlainTextSyntaxLanguage : SyntaxLanguage {

		/// <summary>The token ID of the empty token at the end of the document.</summary>
		public const int DocumentEndTokenID = 0;
		/// <summary>The token ID of a line terminator.</summary>
		public const int LineTerminatorTokenID = 1;
		/// <summary>The token ID of a run of whitespace.</summary>
		public const int WhitespaceTokenID = 2;
		/// <summary>The token ID of a run of letters, digits and underscores.</summary>
		public const int WordTokenID = 3;
		/// <summary>The token ID of any other character.</summary>
		public const int PunctuationTokenID = 4;

		private static readonly string[] tokenKeys = new string[] { "DocumentEnd", "LineTerminator", "Whitespace", "Word", "Punctuation" };

		/// <summary>
		/// Initializes a new instance of the <c>PlainTextSyntaxLanguage</c> class.
		/// </summary>
		public PlainTextSyntaxLanguage() : base("PlainText") {}

		private static int GetTokenID(char ch) => (ch == '\n') ? LineTerminatorTokenID : Char.IsWhiteSpace(ch) ? WhitespaceTokenID : (Char.IsLetterOrDigit(ch) || (ch == '_')) ? WordTokenID : PunctuationTokenID;

		/// <summary>
		/// Lexes the lines of a range into tokens, going on past them until the tokens no longer change.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parseTextRange">The range whose text changed.</param>
		/// <param name="target">The target that receives the tokens.</param>
		/// <returns>The range whose tokens changed.</returns>
		public override TextRange PerformLexicalParse(Document document, TextRange parseTextRange, ILexicalParseTarget target) {
			DocumentLineCollection lines = document.Lines;
			StringBuilder buffer = document.GetCoreTextBuffer();
			int length = document.Length, startOffset = parseTextRange.FirstOffset, endOffset = parseTextRange.LastOffset;
			int offset = lines[lines.IndexOf(startOffset)].StartOffset;
			int parseEndOffset = Math.Min(length, lines[lines.IndexOf(endOffset)].EndOffset + 1);

			target.OnPreParse(offset);
			while (offset < length) {
				int tokenStartOffset = offset;
				int id = GetTokenID(buffer[offset++]);
				if ((id == WhitespaceTokenID) || (id == WordTokenID)) {
					while ((offset < length) && (GetTokenID(buffer[offset]) == id))
						offset++;
				}
				if (target.OnTokenParsed(new PlainTextToken(this, tokenStartOffset, offset - tokenStartOffset, id), offset - tokenStartOffset)) {
					startOffset = Math.Min(startOffset, tokenStartOffset);
					endOffset = Math.Max(endOffset, offset);
				}
				else if (offset >= parseEndOffset)
					break;
			}
			if (offset >= length)
				target.OnTokenParsed(new PlainTextToken(this, length, 0, DocumentEndTokenID), 0);
			target.OnPostParse();
			return new TextRange(startOffset, endOffset);
		}

		/// <summary>
		/// Represents a plain text token.
		/// </summary>
		private class PlainTextToken : NonMergableTokenBase {

			private SyntaxLanguage language;
			private int id;

			internal PlainTextToken(SyntaxLanguage language, int startOffset, int length, int id) : base(startOffset, length) {
				this.language = language;
				this.id = id;
			}

			public override int ID => id;

			public override string Key => tokenKeys[id];

			public override SyntaxLanguage Language => language;

		}

	}
}
