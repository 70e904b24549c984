using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Holds the <see cref="AutoReplaceEntry"/> objects of a language or of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class AutoReplaceEntryCollection : CollectionBase {
		/// <summary>
		/// Gets the entry at an index.
		/// </summary>
		public AutoReplaceEntry this[int index] {
			get { return (AutoReplaceEntry)List[index]; }
		}

		/// <summary>
		/// Adds an entry.
		/// </summary>
		public int Add(AutoReplaceEntry entry) {
			return List.Add(entry);
		}

		/// <summary>
		/// Returns the replacement for the text that ends at an offset, when a trigger character is typed there: the entry
		/// whose find text ends at the offset and starts a word. Returns <c>null</c> when no entry matches.
		/// </summary>
		/// <param name="document">The document typed in.</param>
		/// <param name="language">The language of the text at the offset.</param>
		/// <param name="offset">The offset where the trigger character is typed.</param>
		/// <param name="character">The trigger character.</param>
		internal AutoReplaceEventArgs FindMatch(Document document, SyntaxLanguage language, int offset, char character) {
			foreach (AutoReplaceEntry entry in List) {
				int start = offset - entry.FindText.Length;
				if ((entry.FindText.Length == 0) || (start < 0) || (document.GetSubstring(start, entry.FindText.Length) != entry.FindText))
					continue;
				if ((start > 0) && (char.IsLetterOrDigit(document[start - 1])) && (char.IsLetterOrDigit(entry.FindText[0])))
					continue;
				return new AutoReplaceEventArgs(start, entry.FindText.Length, entry);
			}
			return null;
		}
	}
}
