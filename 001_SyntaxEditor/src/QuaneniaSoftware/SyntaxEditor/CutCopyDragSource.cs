namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the operation that raised the CutCopyDrag event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public enum CutCopyDragSource {
		/// <summary>A cut to the clipboard.</summary>
		Cut,
		/// <summary>A copy to the clipboard.</summary>
		Copy,
		/// <summary>The start of a drag.</summary>
		Drag
	}
}
