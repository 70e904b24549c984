namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the pane of a split <see cref="SyntaxEditor"/> that an <see cref="EditorView"/> occupies.
	/// </summary>
	public enum EditorViewDefaults {
		/// <summary>The top left pane, which is the only pane when the editor is not split.</summary>
		TopLeft,
		/// <summary>The top right pane.</summary>
		TopRight,
		/// <summary>The bottom left pane.</summary>
		BottomLeft,
		/// <summary>The bottom right pane.</summary>
		BottomRight
	}
}
