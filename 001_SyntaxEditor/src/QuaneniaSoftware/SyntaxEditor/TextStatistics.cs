#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Calculates statistics of a range of document text.
	/// </summary>
	public class TextStatistics {

		private int lineCount;
		private int characterCount;
		private int whitespaceCount;
		private int wordCount;
		private int longestLineLength;

		/// <summary>
		/// Calculates the statistics of a range of text.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="textRange">The range of text.</param>
		public virtual void CalculateStatistics(Document document, TextRange textRange) {
			string text = document.GetSubstring(textRange, LineTerminator.Newline);
			lineCount = 1;
			characterCount = whitespaceCount = wordCount = longestLineLength = 0;
			int lineLength = 0;
			bool inWord = false;
			foreach (char ch in text) {
				bool isWordCharacter = Char.IsLetterOrDigit(ch) || (ch == '_');
				if (isWordCharacter && !inWord)
					wordCount++;
				inWord = isWordCharacter;
				if (ch == '\n') {
					lineCount++;
					lineLength = 0;
					continue;
				}
				characterCount++;
				if (Char.IsWhiteSpace(ch))
					whitespaceCount++;
				longestLineLength = Math.Max(longestLineLength, ++lineLength);
			}
		}

		/// <summary>Gets the number of characters, without line terminators.</summary>
		public int CharacterCount => characterCount;

		/// <summary>Gets the number of lines.</summary>
		public int LineCount => lineCount;

		/// <summary>Gets the length of the longest line.</summary>
		public int LongestLineLength => longestLineLength;

		/// <summary>Gets the number of whitespace characters, without line terminators.</summary>
		public int WhitespaceCharacterCount => whitespaceCount;

		/// <summary>Gets the number of words: runs of letters, digits and underscores.</summary>
		public int WordCount => wordCount;

	}
}
