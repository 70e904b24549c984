#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the text that a group of a find pattern matched.
	/// </summary>
	public class FindReplaceGroup {

		private string name;
		private int offset;
		private int length;
		private string text;

		/// <summary>
		/// Initializes a new instance of the <c>FindReplaceGroup</c> class.
		/// </summary>
		/// <param name="name">The name of the group: "" for the whole match, else its number.</param>
		/// <param name="offset">The offset of the text.</param>
		/// <param name="length">The length of the text.</param>
		/// <param name="text">The text.</param>
		public FindReplaceGroup(string name, int offset, int length, string text) {
			this.name = name;
			this.offset = offset;
			this.length = length;
			this.text = text;
		}

		/// <summary>Gets the length of the text.</summary>
		public int Length => length;

		/// <summary>Gets the name of the group: "" for the whole match, else its number.</summary>
		public string Name => name;

		/// <summary>Gets the offset of the text.</summary>
		public int Offset => offset;

		/// <summary>Gets the text that the group matched.</summary>
		public string Text => text;

	}
}
