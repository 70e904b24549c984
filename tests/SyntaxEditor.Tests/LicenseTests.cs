using System;
using System.ComponentModel;
using System.Reflection;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.Security.Cryptography;
using Xunit;

namespace QuaneniaSoftware.SyntaxEditor.Tests {

	/// <summary>The tests that swap LicenseManager.CurrentContext run alone.</summary>
	[CollectionDefinition("LicenseContext", DisableParallelization = true)]
	public class LicenseContextCollection {
	}

	[Collection("LicenseContext")]
	public class LicenseTests {

		/// <summary>Decorated as the control is; the provider is internal to the library, so it is named by its type name.</summary>
		[LicenseProvider("SyntaxEditorLicenseProvider, QuaneniaSoftware.SyntaxEditor")]
		public class Licensed {
		}

		private class TestLicenseContext : LicenseContext {
			private LicenseUsageMode mode;
			private string savedKey;

			public TestLicenseContext(LicenseUsageMode mode, string savedKey) {
				this.mode = mode;
				this.savedKey = savedKey;
			}

			public override LicenseUsageMode UsageMode {
				get { return mode; }
			}

			public override string GetSavedLicenseKey(Type type, Assembly resourceAssembly) {
				return savedKey;
			}
		}

		private static License Validate(LicenseUsageMode mode, string savedKey, object instance) {
			LicenseContext previous = LicenseManager.CurrentContext;
			LicenseManager.CurrentContext = new TestLicenseContext(mode, savedKey);
			try {
				return LicenseManager.Validate(typeof(Licensed), instance);
			}
			finally {
				LicenseManager.CurrentContext = previous;
			}
		}

		// The application's saved key is the key then the licensee, encrypted with the provider's seed, the sum of
		// its blank key seed: 0. No key is found: InvalidLength (2); a key of the right length: InvalidSeparator (3).
		[Theory]
		[InlineData(null, "", 2)]
		[InlineData("6HC3QBW9K2FUL8XJ4P0TN5DE", "Owner", 3)]
		public void RunTimeGrantsTheLicenseWithItsFailedStatus(string key, string licensee, int status) {
			string savedKey = (key == null ? null : new CryptoHelper().EncryptString(key + licensee, 0));

			QuaneniaLicense license = Validate(LicenseUsageMode.Runtime, savedKey, new Licensed()) as QuaneniaLicense;

			Assert.NotNull(license);
			Assert.False(license.IsValid);
			Assert.Equal(status, license.Status);
			Assert.Equal(licensee, license.Licensee);
		}

		// A designer validates the type, with no instance.
		[Fact]
		public void DesignTimeRefusesAnInvalidLicense() {
			Assert.Throws<LicenseException>(() => Validate(LicenseUsageMode.Designtime, null, null));
		}

	}

}
