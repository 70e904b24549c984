namespace QuaneniaSoftware.Products.WinUICore {

	/// <summary>
	/// Specifies the cursors the user interface library provides.
	/// </summary>
	public enum CursorResource {

		/// <summary>An arrow that points up and to the right.</summary>
		ReverseArrow

	}

}
