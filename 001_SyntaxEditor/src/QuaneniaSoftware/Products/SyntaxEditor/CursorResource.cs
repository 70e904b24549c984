namespace QuaneniaSoftware.Products.SyntaxEditor {

	/// <summary>
	/// Specifies the cursors the editor provides.
	/// </summary>
	public enum CursorResource {

		/// <summary>The cursor of an incremental search that runs backward.</summary>
		IncrementalSearchBackward,

		/// <summary>The cursor of an incremental search that runs forward.</summary>
		IncrementalSearchForward

	}

}
