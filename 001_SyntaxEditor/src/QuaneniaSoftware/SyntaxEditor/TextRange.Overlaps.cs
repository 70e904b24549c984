using System;

namespace QuaneniaSoftware.SyntaxEditor {
	public partial struct TextRange {
		/// <summary>
		/// Determines whether a modification touches the range, and optionally moves the range with it.
		/// </summary>
		/// <param name="modification">The <see cref="DocumentModification"/>.</param>
		/// <param name="includeStart">Whether a modification at the start offset touches the range; text inserted there then joins it.</param>
		/// <param name="includeEnd">Whether a modification at the end offset touches the range; text inserted there then joins it.</param>
		/// <param name="update">Whether to move the range with the modification; a range whose text is deleted along with both
		/// its ends becomes <see cref="Deleted"/>.</param>
		/// <returns><c>true</c> if the modification touches the range; otherwise, <c>false</c>.</returns>
		public bool Overlaps(DocumentModification modification, bool includeStart, bool includeEnd, bool update) {
			int first = this.FirstOffset, last = this.LastOffset, offset = modification.StartOffset, deletedEnd = modification.DeletedEndOffset;
			bool overlaps = ((offset < last) || ((includeEnd) && (offset == last))) && ((deletedEnd > first) || ((includeStart) && (deletedEnd == first)));
			if ((!update) || (this.IsDeleted))
				return overlaps;
			if ((offset < first) && (deletedEnd > last)) {
				this = TextRange.Deleted;
				return overlaps;
			}
			int start = modification.MoveOffset(first, includeStart);
			int end = modification.MoveOffset(last, !includeEnd);
			this = new TextRange(start, Math.Max(start, end));
			return overlaps;
		}
	}
}
