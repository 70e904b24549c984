#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a range of text between two offsets; the end offset may come before the start offset.
	/// </summary>
	public partial struct TextRange {

		private int startOffset;
		private int endOffset;

		/// <summary>
		/// A range that refers to no text.
		/// </summary>
		public static readonly TextRange Deleted = new TextRange(-1, -1);

		/// <summary>
		/// Initializes a new zero-length instance of the <c>TextRange</c> struct.
		/// </summary>
		/// <param name="offset">The start and end offset.</param>
		public TextRange(int offset) : this(offset, offset) {}

		/// <summary>
		/// Initializes a new instance of the <c>TextRange</c> struct.
		/// </summary>
		/// <param name="startOffset">The start offset.</param>
		/// <param name="endOffset">The end offset.</param>
		public TextRange(int startOffset, int endOffset) {
			this.startOffset = startOffset;
			this.endOffset = endOffset;
		}

		/// <summary>Gets the number of characters between the offsets.</summary>
		public int AbsoluteLength => Math.Abs(endOffset - startOffset);

		/// <summary>
		/// Determines whether the range contains the offset, both ends included.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns><c>true</c> if the offset is within the range; otherwise, <c>false</c>.</returns>
		public bool Contains(int offset) => (offset >= this.FirstOffset) && (offset <= this.LastOffset);

		/// <summary>Gets or sets the end offset.</summary>
		public int EndOffset {
			get => endOffset;
			set => endOffset = value;
		}

		/// <summary>Gets the smaller of the two offsets.</summary>
		public int FirstOffset => Math.Min(startOffset, endOffset);

		/// <summary>Gets whether the range refers to no text.</summary>
		public bool IsDeleted => (startOffset == -1) && (endOffset == -1);

		/// <summary>Gets the larger of the two offsets.</summary>
		public int LastOffset => Math.Max(startOffset, endOffset);

		/// <summary>
		/// Swaps the offsets if the end offset comes before the start offset.
		/// </summary>
		public void Normalize() {
			this = this.NormalizedTextRange;
		}

		/// <summary>Gets the range with the start offset not after the end offset.</summary>
		public TextRange NormalizedTextRange => new TextRange(this.FirstOffset, this.LastOffset);

		/// <summary>
		/// Determines whether the range overlaps another range.  A zero-length range overlaps a range only if it
		/// lies strictly inside it.
		/// </summary>
		/// <param name="textRange">The other range.</param>
		/// <returns><c>true</c> if the ranges overlap; otherwise, <c>false</c>.</returns>
		public bool OverlapsWith(TextRange textRange) {
			if (this.AbsoluteLength == 0)
				return (this.FirstOffset > textRange.FirstOffset) && (this.FirstOffset < textRange.LastOffset);
			if (textRange.AbsoluteLength == 0)
				return (textRange.FirstOffset > this.FirstOffset) && (textRange.FirstOffset < this.LastOffset);
			return (this.FirstOffset < textRange.LastOffset) && (textRange.FirstOffset < this.LastOffset);
		}

		/// <summary>Gets or sets the start offset.</summary>
		public int StartOffset {
			get => startOffset;
			set => startOffset = value;
		}

		/// <summary>
		/// Keeps both offsets within the text of the document.
		/// </summary>
		/// <param name="document">The document whose length bounds the offsets.</param>
		public void Validate(Document document) {
			startOffset = Math.Max(0, Math.Min(startOffset, document.Length));
			endOffset = Math.Max(0, Math.Min(endOffset, document.Length));
		}

		/// <summary>Determines whether two ranges are equal.</summary>
		public static bool operator ==(TextRange left, TextRange right) => (left.startOffset == right.startOffset) && (left.endOffset == right.endOffset);

		/// <summary>Determines whether two ranges differ.</summary>
		public static bool operator !=(TextRange left, TextRange right) => !(left == right);

		/// <summary>Determines whether the object is an equal range.</summary>
		public override bool Equals(object obj) => (obj is TextRange) && (this == (TextRange)obj);

		/// <summary>Returns a hash code for the range.</summary>
		public override int GetHashCode() => startOffset ^ (endOffset << 16);

		/// <summary>Returns a string that shows the offsets.</summary>
		public override string ToString() => String.Format("{0}-{1}", startOffset, endOffset);

	}
}
