#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a position in a document as a line index and a character index within that line.
	/// </summary>
	public struct DocumentPosition {

		private int line;
		private int character;

		/// <summary>
		/// A position that refers to no location.
		/// </summary>
		public static readonly DocumentPosition Empty = new DocumentPosition(-1, -1);

		/// <summary>
		/// Initializes a new instance of the <c>DocumentPosition</c> struct.
		/// </summary>
		/// <param name="line">The zero-based line index.</param>
		/// <param name="character">The zero-based character index within the line.</param>
		public DocumentPosition(int line, int character) {
			this.line = line;
			this.character = character;
		}

		/// <summary>Gets the zero-based character index within the line.</summary>
		public int Character => character;

		/// <summary>Gets whether the position refers to no location.</summary>
		public bool IsEmpty => (line == -1) && (character == -1);

		/// <summary>Gets the zero-based line index.</summary>
		public int Line => line;

		/// <summary>Returns a string that shows the line and character.</summary>
		public override string ToString() => String.Format("{0},{1}", line, character);

	}
}
