#region Imports

using System.Text;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides find and replace on a <see cref="Document"/>, with plain text or with patterns.
	/// </summary>
	public class DocumentFindReplace {

		private Document document;

		/// <summary>
		/// Initializes a new instance of the <c>DocumentFindReplace</c> class.
		/// </summary>
		/// <param name="document">The document to search.</param>
		public DocumentFindReplace(Document document) {
			this.document = document;
		}

		/// <summary>
		/// Finds all matches in the document.
		/// </summary>
		/// <param name="options">The options; <see cref="FindReplaceOptions.SearchUp"/> is not used.</param>
		/// <returns>The matches, in order.</returns>
		public FindReplaceResultSet FindAll(FindReplaceOptions options) => this.FindAll(options, false);

		/// <summary>
		/// Finds the next match after an offset, or the previous match before it if <see cref="FindReplaceOptions.SearchUp"/> is set.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <param name="offset">The offset to search from.</param>
		/// <returns>The match, or <c>null</c> if there is none.</returns>
		public FindReplaceResult FindNext(FindReplaceOptions options, int offset) => this.Find(CreateMatcher(options), options, offset, options.SearchUp);

		/// <summary>
		/// Replaces the next match after an offset, or the previous match before it if <see cref="FindReplaceOptions.SearchUp"/> is set.
		/// </summary>
		/// <param name="options">The options.</param>
		/// <param name="offset">The offset to search from.</param>
		/// <returns>The range of the text that replaced the match, or <c>null</c> if there is no match.</returns>
		public FindReplaceResult Replace(FindReplaceOptions options, int offset) {
			FindReplaceResult result = this.FindNext(options, offset);
			return (result == null) ? null : this.Replace(options, result);
		}

		/// <summary>
		/// Replaces all matches in the document.
		/// </summary>
		/// <param name="options">The options; <see cref="FindReplaceOptions.SearchUp"/> is not used.</param>
		/// <returns>The ranges of the texts that replaced the matches.</returns>
		public FindReplaceResultSet ReplaceAll(FindReplaceOptions options) => this.FindAll(options, true);

		private static PatternMatcher CreateMatcher(FindReplaceOptions options) {
			string pattern = (options.SearchType == FindReplaceSearchType.Pattern) ? options.FindText : PatternCompiler.Escape(options.FindText);
			if (options.MatchWholeWord)
				pattern = @"(?<!\w)(?:" + pattern + @")(?!\w)";
			return PatternCompiler.Compile(pattern, options.MatchCase ? CaseSensitivity.Sensitive : CaseSensitivity.Insensitive, false);
		}

		private FindReplaceResult Find(PatternMatcher matcher, FindReplaceOptions options, int offset, bool searchUp) {
			int foundStart;
			int foundLength;
			FindReplaceGroupCollection groups;
			bool found = searchUp ?
				document.FindPreviousMatch(matcher, offset, 0, options.SearchHiddenText, false, out foundStart, out foundLength, out groups) :
				document.FindNextMatch(matcher, offset, document.Length, options.SearchHiddenText, false, out foundStart, out foundLength, out groups);
			return found ? new FindReplaceResult(new TextRange(foundStart, foundStart + foundLength), groups) : null;
		}

		private FindReplaceResultSet FindAll(FindReplaceOptions options, bool replace) {
			FindReplaceResultSet results = new FindReplaceResultSet();
			PatternMatcher matcher = CreateMatcher(options);
			int offset = 0;
			FindReplaceResult result;
			while ((offset <= document.Length) && ((result = this.Find(matcher, options, offset, false)) != null)) {
				// An empty match moves the search on by one character
				int step = (result.TextRange.EndOffset == result.TextRange.StartOffset) ? 1 : 0;
				if (replace)
					result = this.Replace(options, result);
				results.Add(result);
				offset = result.TextRange.EndOffset + step;
			}
			return results;
		}

		private FindReplaceResult Replace(FindReplaceOptions options, FindReplaceResult match) {
			string text = options.ReplaceText;
			if (options.SearchType == FindReplaceSearchType.Pattern) {
				// $0 is the whole match, $1 to $9 the groups
				StringBuilder builder = new StringBuilder();
				for (int index = 0; index < text.Length; index++) {
					if ((text[index] == '$') && (index + 1 < text.Length) && char.IsDigit(text[index + 1])) {
						FindReplaceGroup group = match.Groups[(text[++index] == '0') ? "" : text[index].ToString()];
						if (group != null)
							builder.Append(group.Text);
					}
					else
						builder.Append(text[index]);
				}
				text = builder.ToString();
			}
			int startOffset = match.TextRange.StartOffset;
			document.ReplaceText(DocumentModificationType.Replace, startOffset, match.TextRange.EndOffset - startOffset, text);
			return new FindReplaceResult(new TextRange(startOffset, startOffset + text.Length), match.Groups);
		}

	}
}
