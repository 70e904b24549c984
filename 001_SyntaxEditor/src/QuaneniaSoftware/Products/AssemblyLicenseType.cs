namespace QuaneniaSoftware.Products {

	/// <summary>
	/// Specifies the kind of licence an assembly is built for.
	/// </summary>
	public enum AssemblyLicenseType {

		/// <summary>A beta build, which carries its own licence.</summary>
		Beta = 1,

		/// <summary>A preview build, which carries its own licence.</summary>
		Preview = 2,

		/// <summary>A trial licence, which expires.</summary>
		Trial = 3,

		/// <summary>A full licence.</summary>
		Full = 4

	}

}
