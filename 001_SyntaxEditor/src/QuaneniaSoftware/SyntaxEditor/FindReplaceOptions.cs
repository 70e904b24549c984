#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the ways the find text is matched.
	/// </summary>
	public enum FindReplaceSearchType {

		/// <summary>The find text is matched as it is.</summary>
		Normal	= 0,
		/// <summary>The find text is a pattern; the replace text can name its groups as $0 to $9.</summary>
		Pattern	= 1

	}

	/// <summary>
	/// Represents the options of a find or replace through <see cref="DocumentFindReplace"/>.
	/// </summary>
	public class FindReplaceOptions {

		private string findText = "";
		private string replaceText = "";
		private bool matchCase;
		private bool matchWholeWord;
		private bool searchHiddenText = true;
		private bool searchUp;
		private FindReplaceSearchType searchType = FindReplaceSearchType.Normal;

		/// <summary>Gets or sets the text to find.</summary>
		public string FindText {
			get => findText;
			set => findText = value;
		}

		/// <summary>Gets or sets whether the case of letters must match.</summary>
		public bool MatchCase {
			get => matchCase;
			set => matchCase = value;
		}

		/// <summary>Gets or sets whether a match must not be part of a longer word.</summary>
		public bool MatchWholeWord {
			get => matchWholeWord;
			set => matchWholeWord = value;
		}

		/// <summary>Gets or sets the text that replaces a match.</summary>
		public string ReplaceText {
			get => replaceText;
			set => replaceText = value;
		}

		/// <summary>Gets or sets whether text in collapsed outlining nodes is searched.</summary>
		public bool SearchHiddenText {
			get => searchHiddenText;
			set => searchHiddenText = value;
		}

		/// <summary>Gets or sets how the find text is matched.</summary>
		public FindReplaceSearchType SearchType {
			get => searchType;
			set => searchType = value;
		}

		/// <summary>Gets or sets whether the next match is searched for before the offset instead of after it.</summary>
		public bool SearchUp {
			get => searchUp;
			set => searchUp = value;
		}

	}
}
