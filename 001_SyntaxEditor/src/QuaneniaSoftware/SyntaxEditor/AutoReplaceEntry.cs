namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents an auto-replace entry: text that, once typed and followed by a trigger character, is replaced by other text.
	/// </summary>
	public class AutoReplaceEntry {
		private string findText;
		private string replaceText;

		/// <summary>
		/// Initializes a new instance of the <c>AutoReplaceEntry</c> class.
		/// </summary>
		/// <param name="findText">The text to replace.</param>
		/// <param name="replaceText">The text that replaces it.</param>
		public AutoReplaceEntry(string findText, string replaceText) {
			this.findText = findText;
			this.replaceText = replaceText;
		}

		/// <summary>
		/// Gets the text to replace.
		/// </summary>
		public string FindText {
			get { return findText; }
		}

		/// <summary>
		/// Gets the text that replaces it.
		/// </summary>
		public string ReplaceText {
			get { return replaceText; }
		}
	}
}
