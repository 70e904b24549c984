namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents an indicator that marks a line of a document.
	/// </summary>
	public class LineIndicator : Indicator {

		private DocumentLine line;

		/// <summary>
		/// Initializes a new instance of the <c>LineIndicator</c> class.
		/// </summary>
		/// <param name="name">The name of the indicator.</param>
		public LineIndicator(string name) : base(name) {}

		/// <summary>Gets the line that the indicator marks, or <c>null</c> if it is on no document.</summary>
		public DocumentLine Line {
			get => line;
			internal set => line = value;
		}

	}
}
