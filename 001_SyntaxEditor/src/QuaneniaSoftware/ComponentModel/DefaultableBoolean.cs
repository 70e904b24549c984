namespace QuaneniaSoftware.ComponentModel {
	/// <summary>
	/// Represents a boolean value that may also take a default.
	/// </summary>
	public enum DefaultableBoolean {

		/// <summary>The default value is used.</summary>
		Default	= 0,
		/// <summary>True.</summary>
		True	= 1,
		/// <summary>False.</summary>
		False	= 2

	}
}
