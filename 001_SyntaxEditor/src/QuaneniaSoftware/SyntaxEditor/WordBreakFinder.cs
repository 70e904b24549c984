#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Finds the start and end of words: runs of letters, digits and underscores, runs of whitespace, or single
	/// other characters.  A line never belongs to a word.
	/// </summary>
	public class WordBreakFinder {

		/// <summary>
		/// Returns the class of a character: 0 for a newline, 1 for whitespace, 2 for word characters, 3 for others.
		/// </summary>
		/// <param name="ch">The character.</param>
		/// <returns>The class of the character.</returns>
		protected virtual int GetCharacterClass(char ch) => (ch == '\n') ? 0 : Char.IsWhiteSpace(ch) ? 1 : (Char.IsLetterOrDigit(ch) || (ch == '_')) ? 2 : 3;

		/// <summary>
		/// Returns the end offset of the word that starts at or contains the offset.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="offset">The text offset.</param>
		/// <returns>The end offset of the word.</returns>
		public virtual int FindCurrentWordEnd(Document document, int offset) {
			if ((offset >= document.Length) || (document[offset] == '\n'))
				return offset;
			int characterClass = this.GetCharacterClass(document[offset++]);
			if (characterClass == 3)
				return offset;
			while ((offset < document.Length) && (this.GetCharacterClass(document[offset]) == characterClass))
				offset++;
			return offset;
		}

		/// <summary>
		/// Returns the start offset of the word that ends at or contains the offset.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="offset">The text offset.</param>
		/// <returns>The start offset of the word.</returns>
		public virtual int FindCurrentWordStart(Document document, int offset) {
			if ((offset <= 0) || (document[offset - 1] == '\n'))
				return offset;
			int characterClass = this.GetCharacterClass(document[--offset]);
			if (characterClass == 3)
				return offset;
			while ((offset > 0) && (this.GetCharacterClass(document[offset - 1]) == characterClass))
				offset--;
			return offset;
		}

	}
}
