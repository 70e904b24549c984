#region Imports

using System;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Win32;
using QuaneniaSoftware.Security.Cryptography;

#endregion

namespace QuaneniaSoftware.Products {

	/// <summary>
	/// The base class of the licence providers of the products: it finds the licence information and decides whether a licence is granted.
	/// </summary>
	/// <remarks>
	/// At design time an invalid licence is refused. At run time the licence is granted with the status the check
	/// gave, valid or not, and the control keeps it for its design-time features and its about box.
	/// </remarks>
	public abstract class QuaneniaLicenseProvider : LicenseProvider {

		private const string LicenseeValueName = "Licensee";
		private const string LicenseKeyValueName = "LicenseKey";
		private const int LicenseKeyLength = 24;

		private AssemblyInfo assemblyInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="QuaneniaLicenseProvider"/> class.
		/// </summary>
		protected QuaneniaLicenseProvider() {
		}

		/// <summary>
		/// Gets the information about the product whose licence is checked.
		/// </summary>
		protected AssemblyInfo AssemblyInfo {
			get {
				if (assemblyInfo == null)
					assemblyInfo = this.GetAssemblyInfo();
				return assemblyInfo;
			}
		}

		/// <summary>
		/// Returns the information about the product whose licence is checked.
		/// </summary>
		/// <returns>The <see cref="AssemblyInfo"/> of the product.</returns>
		protected abstract AssemblyInfo GetAssemblyInfo();

		/// <summary>
		/// Finds the licence information and checks it.
		/// </summary>
		/// <param name="context">The licence context.</param>
		/// <param name="type">The type that requests the licence.</param>
		/// <param name="instance">The instance that requests the licence.</param>
		/// <returns>The licence, with the status of the check.</returns>
		protected abstract QuaneniaLicense GetLicense(LicenseContext context, Type type, object instance);

		/// <summary>
		/// Gets a licence for an instance or type: at design time only a valid one, at run time the licence with its status.
		/// </summary>
		/// <param name="context">The licence context.</param>
		/// <param name="type">The type that requests the licence.</param>
		/// <param name="instance">The instance that requests the licence.</param>
		/// <param name="allowExceptions">Whether a refused licence throws a <see cref="LicenseException"/>.</param>
		/// <returns>The licence; <c>null</c> when it is refused and <paramref name="allowExceptions"/> is <c>false</c>.</returns>
		/// <exception cref="LicenseException">The licence is refused at design time and <paramref name="allowExceptions"/> is <c>true</c>.</exception>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
			QuaneniaLicense license = this.GetLicense(context, type, instance);

			if ((context != null) && (context.UsageMode == LicenseUsageMode.Designtime) && ((license == null) || (!license.IsValid))) {
				if (license != null)
					license.Dispose();
				if (allowExceptions)
					throw (instance == null ? new LicenseException(type) : new LicenseException(type, instance));
				return null;
			}
			return license;
		}

		/// <summary>
		/// Reads the licensee and licence key stored under a registry key of the local machine.
		/// </summary>
		/// <param name="path">The path of the registry key.</param>
		/// <param name="licensee">The licensee; <c>null</c> when none is stored.</param>
		/// <param name="licenseKey">The licence key; <c>null</c> when none is stored.</param>
		/// <param name="sourceLocation"><c>Registry</c> when a key was found; otherwise 0.</param>
		protected void GetLicenseInfoFromRegistry(string path, out string licensee, out string licenseKey, out QuaneniaLicenseSourceLocation sourceLocation) {
			licensee = null;
			licenseKey = null;
			sourceLocation = 0;

			RegistryKey key = Registry.LocalMachine.OpenSubKey(path);
			if (key == null)
				return;
			licensee = key.GetValue(LicenseeValueName) as string;
			licenseKey = key.GetValue(LicenseKeyValueName) as string;
			key.Close();
			if (licenseKey != null)
				sourceLocation = QuaneniaLicenseSourceLocation.Registry;
		}

		/// <summary>
		/// Reads the licence key an application saved for a type in its licence resources, at build time, and decrypts it.
		/// </summary>
		/// <param name="context">The licence context.</param>
		/// <param name="type">The licensed type.</param>
		/// <param name="assembly">The assembly whose licence resources are read.</param>
		/// <param name="seed">The seed the saved key was encrypted with.</param>
		/// <param name="licensee">The licensee; <c>null</c> when nothing is saved.</param>
		/// <param name="licenseKey">The licence key; <c>null</c> when nothing is saved.</param>
		/// <param name="sourceLocation"><c>Assembly</c> when a key was found; otherwise 0.</param>
		/// <remarks>
		/// The saved text is the encrypted licence key followed by the licensee, as the provider saves it at design time;
		/// the key is the first <c>24</c> characters.
		/// </remarks>
		protected void GetLicenseInfoFromAssemblyContext(LicenseContext context, Type type, Assembly assembly, int seed,
			out string licensee, out string licenseKey, out QuaneniaLicenseSourceLocation sourceLocation) {
			licensee = null;
			licenseKey = null;
			sourceLocation = 0;

			string savedKey = context.GetSavedLicenseKey(type, assembly);
			if (savedKey == null)
				return;
			string text = new CryptoHelper().DecryptString(savedKey, seed);
			if (text.Length < LicenseKeyLength)
				return;
			licenseKey = text.Substring(0, LicenseKeyLength);
			licensee = text.Substring(LicenseKeyLength);
			sourceLocation = QuaneniaLicenseSourceLocation.Assembly;
		}

		/// <summary>
		/// Creates a licence for a key that could not be read.
		/// </summary>
		/// <param name="assemblyInfo">The product the licence is for.</param>
		/// <param name="licensee">The licensee.</param>
		/// <param name="licenseKey">The licence key.</param>
		/// <param name="sourceLocation">Where the licensee and key were found.</param>
		/// <param name="status">The status of the check.</param>
		/// <returns>The new <see cref="QuaneniaLicense"/>.</returns>
		protected QuaneniaLicense CreateLicense(AssemblyInfo assemblyInfo, string licensee, string licenseKey, QuaneniaLicenseSourceLocation sourceLocation, int status) {
			return new QuaneniaLicense(assemblyInfo, licensee, licenseKey, sourceLocation, status, 0, 0, 0, 0, 0, 0, 0, DateTime.MinValue, 0);
		}

		/// <summary>
		/// Creates a licence with the data read from its key.
		/// </summary>
		/// <param name="assemblyInfo">The product the licence is for.</param>
		/// <param name="licensee">The licensee.</param>
		/// <param name="licenseKey">The licence key.</param>
		/// <param name="sourceLocation">Where the licensee and key were found.</param>
		/// <param name="status">The status of the check.</param>
		/// <param name="edition">The edition the key grants.</param>
		/// <param name="versionMajor">The major product version the key grants.</param>
		/// <param name="versionMinor">The minor product version the key grants.</param>
		/// <param name="licenseType">The kind of licence.</param>
		/// <param name="code">The code stored in the key.</param>
		/// <param name="platform">The platform the key grants.</param>
		/// <param name="remainingDays">The days a trial has left.</param>
		/// <param name="expiryDate">The expiry date.</param>
		/// <param name="flags">The flags stored in the key.</param>
		/// <returns>The new <see cref="QuaneniaLicense"/>.</returns>
		protected QuaneniaLicense CreateLicense(AssemblyInfo assemblyInfo, string licensee, string licenseKey, QuaneniaLicenseSourceLocation sourceLocation, int status,
			byte edition, byte versionMajor, byte versionMinor, AssemblyLicenseType licenseType, byte code, AssemblyPlatform platform,
			int remainingDays, DateTime expiryDate, byte flags) {
			return new QuaneniaLicense(assemblyInfo, licensee, licenseKey, sourceLocation, status, edition, versionMajor, versionMinor,
				licenseType, code, platform, remainingDays, expiryDate, flags);
		}

		/// <summary>
		/// Ensures that the type of an instance is licensed through the specified provider: where the type descriptor
		/// names no provider or another one for the type, the provider is added to the type's attributes.
		/// </summary>
		/// <param name="instance">The instance whose type is licensed.</param>
		/// <param name="providerType">The type of the <see cref="LicenseProvider"/>.</param>
		public static void EnsureLicenseProvider(object instance, Type providerType) {
			Type type = instance.GetType();
			LicenseProviderAttribute attribute = (LicenseProviderAttribute)TypeDescriptor.GetAttributes(type)[typeof(LicenseProviderAttribute)];
			if ((attribute == null) || (attribute.LicenseProvider != providerType))
				TypeDescriptor.AddAttributes(type, new LicenseProviderAttribute(providerType));
		}

	}

}
