namespace QuaneniaSoftware.Products {

	/// <summary>
	/// Specifies where the licensee and licence key of a licence were found; 0 when nowhere.
	/// </summary>
	public enum QuaneniaLicenseSourceLocation {

		/// <summary>In an assembly: the key built into the product, or a key saved in an application's licence resources.</summary>
		Assembly = 1,

		/// <summary>In the registry.</summary>
		Registry = 2

	}

}
