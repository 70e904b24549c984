/*
 * Finds a license key and owner name for the editor and turns them into a license object.
 * GetLicense picks the source by build type and usage mode: a built-in key for beta and preview
 * builds, the registry at design time, and otherwise the entry assembly, then each loaded
 * assembly, then the registry. LicenseData parses the key, and any exception it throws becomes a
 * failure status. Trial keys read from the registry get their expiry date or remaining days
 * rewritten and stored back.
 */
using System;
using System.ComponentModel;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.Security.Cryptography;
using Microsoft.Win32;

/// <summary>
/// Provides licenses for the editor.
/// </summary>
internal class SyntaxEditorLicenseProvider : QuaneniaLicenseProvider {

	/// <summary>
	/// All three are set once by the static constructor and only read afterwards.
	/// </summary>
	private static string builtInLicenseKey;
	private static string keySeed;
	private static string defaultTrialKey;

	/// <summary>
	/// Initializes the static members of the <see cref="SyntaxEditorLicenseProvider"/> class.
	/// </summary>
	static SyntaxEditorLicenseProvider() {
		builtInLicenseKey = Module.DecryptString("", 4);
		keySeed = Module.DecryptString("", 4);
		defaultTrialKey = Module.DecryptString("", 4);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="SyntaxEditorLicenseProvider"/> class.
	/// </summary>
	public SyntaxEditorLicenseProvider() {
	}

	/// <summary>
	/// Gets the assembly information of the editor.
	/// </summary>
	/// <returns>The assembly information.</returns>
	protected override QuaneniaSoftware.Products.AssemblyInfo GetAssemblyInfo() {
		return QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance;
	}

	/// <summary>
	/// Gets a license for the specified type.
	/// </summary>
	/// <param name="context">The license context.</param>
	/// <param name="type">The type that requests the license.</param>
	/// <param name="instance">The instance that requests the license.</param>
	/// <returns>The license.</returns>
	protected override QuaneniaLicense GetLicense(LicenseContext context, Type type, object instance) {
		string licensee = null;
		string licenseKey = null;
		QuaneniaLicenseSourceLocation sourceLocation = 0;
		// Built from the assembly platform and the first three characters of its version string.
		string registryPath = Module.DecryptString("", 1) + AssemblyInfo.Platform + Module.DecryptString("", 1) + AssemblyInfo.Version.Substring(0, 3);

		// Sum of the seed string's character codes; for example, "AB" gives 65 + 66 = 131. The
		// same seed is used to read keys from assemblies and to encrypt the saved key.
		int seed = 0;
		for (int index = 0; index < keySeed.Length; index++) {
			seed += keySeed[index];
		}

		switch (AssemblyInfo.LicenseType) {
			case AssemblyLicenseType.Beta:
			case AssemblyLicenseType.Preview:
				// Use the built-in license
				licensee = Module.DecryptString("", 1);
				licenseKey = builtInLicenseKey;
				sourceLocation = QuaneniaLicenseSourceLocation.Assembly;
				break;
			default:
				if ((context != null) && (context.UsageMode == LicenseUsageMode.Designtime)) {
					// Look in the registry
					base.GetLicenseInfoFromRegistry(registryPath, out licensee, out licenseKey, out sourceLocation);
					if (licenseKey == null) {
						// The fallback path replaces the first eight characters of the first path
						// with another prefix.
						registryPath = Module.DecryptString("", 1) + registryPath.Substring(8);
						base.GetLicenseInfoFromRegistry(registryPath, out licensee, out licenseKey, out sourceLocation);
					}
				}
				else {
					// Look in the entry assembly and then in all loaded assemblies
					base.GetLicenseInfoFromAssemblyContext(context, type, System.Reflection.Assembly.GetEntryAssembly(), seed, out licensee, out licenseKey, out sourceLocation);
					if (licenseKey == null) {
						foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
							base.GetLicenseInfoFromAssemblyContext(context, type, assembly, seed, out licensee, out licenseKey, out sourceLocation);
							if (licenseKey != null) {
								break;
							}
						}
					}

					// Fall back to the registry
					if (licenseKey == null) {
						base.GetLicenseInfoFromRegistry(registryPath, out licensee, out licenseKey, out sourceLocation);
						if (licenseKey == null) {
							registryPath = Module.DecryptString("", 1) + registryPath.Substring(8);
							base.GetLicenseInfoFromRegistry(registryPath, out licensee, out licenseKey, out sourceLocation);
						}
					}
				}
				break;
		}

		// Nulls become empty strings, so LicenseData always gets non-null input; an empty key then
		// fails its length check and ends up as a status, not a null error.
		if (licensee == null) {
			licensee = string.Empty;
		}
		if (licenseKey == null) {
			licenseKey = string.Empty;
		}

		LicenseData licenseData = null;
		LicenseData.LicenseStatus status = LicenseData.LicenseStatus.Unlicensed;
		bool failed = false;
		QuaneniaLicense license = null;

		try {
			licenseData = new LicenseData(licensee, licenseKey);

			// Only trial licenses found in the registry are rewritten; the local licenseKey passed
			// to CreateLicense keeps the original string.
			if ((licenseData.GetLicenseType() == AssemblyLicenseType.Trial) && (sourceLocation == QuaneniaLicenseSourceLocation.Registry)) {
				if (licenseKey == defaultTrialKey) {
					// SetExpiryDate re-encodes the key, so the default trial key in the registry
					// is replaced by one expiring 21 days from today.
					licenseData.SetExpiryDate(DateTime.Today.AddDays(21));
				}
				else {
					ushort remainingDays = licenseData.GetRemainingDays();
					int days = Math.Max(0, licenseData.GetExpiryDate().Subtract(DateTime.Today).Days);
					// For example, with 10 remaining days, an expiry 7 days away stores 7; an
					// expiry 12 days away sets TrialExpired. That status is not thrown, so the
					// full license is still built.
					if (days <= remainingDays) {
						licenseData.SetRemainingDays((ushort)days);
					}
					else {
						status = LicenseData.LicenseStatus.TrialExpired;
					}
				}

				// Store the updated license key
				try {
					// If the subkey cannot be opened or written, the exception is ignored and the
					// license is still returned.
					RegistryKey key = Registry.LocalMachine.OpenSubKey(registryPath, true);
					key.SetValue(Module.DecryptString("", 1), licenseData.GetLicenseKey());
					key.Close();
				}
				catch {
				}
			}

			// LockedOut replaces any earlier status, but only at design time.
			if ((context != null) && (context.UsageMode == LicenseUsageMode.Designtime)) {
				if (licenseData.GetLockState() == LicenseData.LockState.Locked) {
					status = LicenseData.LicenseStatus.LockedOut;
				}
			}
		}
		catch (LicenseData.LicenseException exception) {
			// The exception's error code holds a LicenseStatus value, which is cast back here.
			status = (LicenseData.LicenseStatus)exception.GetErrorCode();
			failed = true;
		}
		catch {
			status = LicenseData.LicenseStatus.Failure;
			failed = true;
		}

		if (!failed) {
			license = base.CreateLicense(AssemblyInfo, licensee, licenseKey, sourceLocation, (int)status, (byte)licenseData.GetEdition(),
				licenseData.GetVersionMajor(), licenseData.GetVersionMinor(), licenseData.GetLicenseType(), licenseData.GetCode(),
				licenseData.GetPlatform(), (int)licenseData.GetRemainingDays(), licenseData.GetExpiryDate(), licenseData.GetFlags());
		}
		else {
			// After a failure, only the status is passed, because the decoded fields may never
			// have been read.
			license = base.CreateLicense(AssemblyInfo, licensee, licenseKey, sourceLocation, (int)status);
		}

		// Save a locked license key into the license context
		if ((context != null) && (licenseData != null) && (license.IsValid) && ((licenseData.GetFlags() & 128) != 128)) {
			licenseData.SetLockState(LicenseData.LockState.Locked);
			CryptoHelper cryptoHelper = new CryptoHelper();
			context.SetSavedLicenseKey(type, cryptoHelper.EncryptString(licenseData.GetLicenseKey() + Module.DecryptString("", 1) + licenseData.GetOwnerName(), seed));
		}

		return license;
	}

}
