namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Indicates the outlining mode to use.
	/// </summary>
	public enum OutliningMode {

		/// <summary>Disables outlining.</summary>
		None		= 0,
		/// <summary>Manual outlining is enabled.  Outlining is indicated by manual outlining nodes.</summary>
		Manual		= 1,
		/// <summary>Automatic outlining is enabled.  Outlining is indicated by the language parser outlining recognizer.</summary>
		Automatic	= 2

	}

}
