namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a range between two <see cref="EditPosition"/> values, whose start may come after its end.
	/// </summary>
	public struct EditPositionRange {
		private EditPosition startEditPosition;
		private EditPosition endEditPosition;

		/// <summary>
		/// Gets an empty <c>EditPositionRange</c>.
		/// </summary>
		public static readonly EditPositionRange Empty = new EditPositionRange(EditPosition.Empty, EditPosition.Empty);

		/// <summary>
		/// Initializes a new instance of the <c>EditPositionRange</c> structure.
		/// </summary>
		/// <param name="startEditPosition">The start (anchor) of the range.</param>
		/// <param name="endEditPosition">The end (caret) of the range.</param>
		public EditPositionRange(EditPosition startEditPosition, EditPosition endEditPosition) {
			this.startEditPosition = startEditPosition;
			this.endEditPosition = endEditPosition;
		}

		/// <summary>
		/// Gets the start (anchor) of the range.
		/// </summary>
		public EditPosition StartEditPosition {
			get { return startEditPosition; }
		}

		/// <summary>
		/// Gets the end (caret) of the range.
		/// </summary>
		public EditPosition EndEditPosition {
			get { return endEditPosition; }
		}

		/// <summary>
		/// Gets the range with its start at or before its end.
		/// </summary>
		public EditPositionRange NormalizedEditPositionRange {
			get { return (startEditPosition.CompareTo(endEditPosition) <= 0) ? this : new EditPositionRange(endEditPosition, startEditPosition); }
		}

		/// <summary>
		/// Returns whether a position lies in the range, counting its start but not its end.
		/// </summary>
		/// <param name="position">The <see cref="EditPosition"/> to examine.</param>
		public bool Contains(EditPosition position) {
			EditPositionRange range = this.NormalizedEditPositionRange;
			return (!position.IsEmpty) && (range.startEditPosition.CompareTo(position) <= 0) && (position.CompareTo(range.endEditPosition) < 0);
		}
	}
}
