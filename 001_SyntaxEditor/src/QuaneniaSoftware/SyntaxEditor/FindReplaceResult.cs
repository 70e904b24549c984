#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a match of a find, or the text that replaced it.
	/// </summary>
	public class FindReplaceResult {

		private TextRange textRange;
		private FindReplaceGroupCollection groups;

		/// <summary>
		/// Initializes a new instance of the <c>FindReplaceResult</c> class.
		/// </summary>
		/// <param name="textRange">The range of the match, or of the text that replaced it.</param>
		/// <param name="groups">The groups of the match.</param>
		public FindReplaceResult(TextRange textRange, FindReplaceGroupCollection groups) {
			this.textRange = textRange;
			this.groups = groups;
		}

		/// <summary>Gets the groups of the match; the group named "" is the whole match.</summary>
		public FindReplaceGroupCollection Groups => groups;

		/// <summary>Gets the range of the match, or of the text that replaced it.</summary>
		public TextRange TextRange => textRange;

	}
}
