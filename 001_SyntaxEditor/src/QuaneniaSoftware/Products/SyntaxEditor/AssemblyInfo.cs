#region Imports

using System.Windows.Forms;

#endregion

namespace QuaneniaSoftware.Products.SyntaxEditor {

	/// <summary>
	/// Provides the information and resources of the editor product.
	/// </summary>
	public class AssemblyInfo : QuaneniaSoftware.Products.AssemblyInfo {

		private static AssemblyInfo instance = new AssemblyInfo();
		private AssemblyResources resources = new AssemblyResources();

		/// <summary>
		/// Initializes a new instance of the <see cref="AssemblyInfo"/> class.
		/// </summary>
		private AssemblyInfo() : base("SyntaxEditor", AssemblyPlatform.WindowsForms, AssemblyLicenseType.Full) {
		}

		/// <summary>
		/// Gets the single instance.
		/// </summary>
		public static AssemblyInfo Instance {
			get { return instance; }
		}

		/// <summary>
		/// Gets the icons and cursors of the editor.
		/// </summary>
		public AssemblyResources Resources {
			get { return resources; }
		}

		/// <summary>
		/// Shows the about box of the product, with the licensee and the status of the licence.
		/// </summary>
		/// <param name="license">The licence the control holds.</param>
		public void ShowLicenseForm(QuaneniaLicense license) {
			string text = string.Format("{0} {1}\n\nLicensee: {2}\nLicence status: {3} ({4})\nThe licence is {5}.",
				this.ProductName, this.Version, license.Licensee, (LicenseData.LicenseStatus)license.Status, license.Status, (license.IsValid ? "valid" : "not valid"));
			MessageBox.Show(text, "About " + this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

	}

}
