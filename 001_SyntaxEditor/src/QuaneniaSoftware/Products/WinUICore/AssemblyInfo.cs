namespace QuaneniaSoftware.Products.WinUICore {

	/// <summary>
	/// Provides the information and resources of the user interface library.
	/// </summary>
	public class AssemblyInfo : QuaneniaSoftware.Products.AssemblyInfo {

		private static AssemblyInfo instance = new AssemblyInfo();
		private AssemblyResources resources = new AssemblyResources();

		/// <summary>
		/// Initializes a new instance of the <see cref="AssemblyInfo"/> class.
		/// </summary>
		private AssemblyInfo() : base("WinUICore", AssemblyPlatform.WindowsForms, AssemblyLicenseType.Full) {
		}

		/// <summary>
		/// Gets the single instance.
		/// </summary>
		public static AssemblyInfo Instance {
			get { return instance; }
		}

		/// <summary>
		/// Gets the cursors of the library.
		/// </summary>
		public AssemblyResources Resources {
			get { return resources; }
		}

	}

}
