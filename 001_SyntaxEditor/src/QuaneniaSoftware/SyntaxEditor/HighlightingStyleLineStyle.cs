namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Indicates the style of a line drawn under or around text.
	/// </summary>
	public enum HighlightingStyleLineStyle {

		/// <summary>The style of the underlying highlighting style is used.</summary>
		Default,
		/// <summary>No line.</summary>
		None,
		/// <summary>A solid line.</summary>
		Solid,
		/// <summary>A wave line.</summary>
		Wave

	}

	/// <summary>
	/// Indicates the weight of a line drawn under or around text.
	/// </summary>
	public enum HighlightingStyleLineWeight {

		/// <summary>A single-pixel line.</summary>
		Single,
		/// <summary>A double-pixel line.</summary>
		Double

	}
}
