namespace QuaneniaSoftware.Products {

	/// <summary>
	/// Specifies the user interface platform an assembly is built for.
	/// </summary>
	public enum AssemblyPlatform {

		/// <summary>Windows Forms.</summary>
		WindowsForms = 1

	}

}
