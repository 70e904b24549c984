using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a line and character position in an <see cref="EditorView"/>; the character may lie past the end of the
	/// line when virtual space is enabled.
	/// </summary>
	public struct EditPosition : IComparable {
		private int line;
		private int character;

		/// <summary>
		/// Gets an empty <c>EditPosition</c>.
		/// </summary>
		public static readonly EditPosition Empty = new EditPosition(-1, -1);

		/// <summary>
		/// Initializes a new instance of the <c>EditPosition</c> structure.
		/// </summary>
		/// <param name="line">The index of the document line.</param>
		/// <param name="character">The index of the character within the line.</param>
		public EditPosition(int line, int character) {
			this.line = line;
			this.character = character;
		}

		/// <summary>
		/// Gets the index of the document line.
		/// </summary>
		public int Line {
			get { return line; }
		}

		/// <summary>
		/// Gets the index of the character within the line.
		/// </summary>
		public int Character {
			get { return character; }
		}

		/// <summary>
		/// Gets whether the position is empty.
		/// </summary>
		public bool IsEmpty {
			get { return line < 0; }
		}

		/// <summary>
		/// Compares this position with another <c>EditPosition</c>: negative when this one comes first.
		/// </summary>
		public int CompareTo(object obj) {
			EditPosition position = (EditPosition)obj;
			return (line != position.line) ? line.CompareTo(position.line) : character.CompareTo(position.character);
		}

		/// <summary>
		/// Returns whether the object is an <c>EditPosition</c> at the same place.
		/// </summary>
		public override bool Equals(object obj) {
			return (obj is EditPosition) && (this.CompareTo(obj) == 0);
		}

		/// <summary>
		/// Returns the hash code of the position.
		/// </summary>
		public override int GetHashCode() {
			return (line << 12) ^ character;
		}

		/// <summary>
		/// Returns whether two positions are at the same place.
		/// </summary>
		public static bool operator ==(EditPosition left, EditPosition right) {
			return left.Equals(right);
		}

		/// <summary>
		/// Returns whether two positions are at different places.
		/// </summary>
		public static bool operator !=(EditPosition left, EditPosition right) {
			return !left.Equals(right);
		}
	}
}
