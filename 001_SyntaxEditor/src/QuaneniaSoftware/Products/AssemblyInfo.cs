namespace QuaneniaSoftware.Products {

	/// <summary>
	/// The base class of the information about a product in an assembly that its licence check reads.
	/// </summary>
	public abstract class AssemblyInfo {

		private string productName;
		private AssemblyPlatform platform;
		private AssemblyLicenseType licenseType;

		/// <summary>
		/// Initializes a new instance of the <see cref="AssemblyInfo"/> class.
		/// </summary>
		/// <param name="productName">The name of the product.</param>
		/// <param name="platform">The platform the product is built for.</param>
		/// <param name="licenseType">The kind of licence the product is built for.</param>
		protected AssemblyInfo(string productName, AssemblyPlatform platform, AssemblyLicenseType licenseType) {
			this.productName = productName;
			this.platform = platform;
			this.licenseType = licenseType;
		}

		/// <summary>
		/// Gets the name of the product.
		/// </summary>
		public string ProductName {
			get { return productName; }
		}

		/// <summary>
		/// Gets the platform the product is built for.
		/// </summary>
		public AssemblyPlatform Platform {
			get { return platform; }
		}

		/// <summary>
		/// Gets the kind of licence the product is built for.
		/// </summary>
		public AssemblyLicenseType LicenseType {
			get { return licenseType; }
		}

		/// <summary>
		/// Gets the version of the assembly that holds the product, such as <c>1.0.0.0</c>.
		/// </summary>
		public string Version {
			get { return this.GetType().Assembly.GetName().Version.ToString(); }
		}

	}

}
