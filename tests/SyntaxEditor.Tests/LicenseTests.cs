using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.Security.Cryptography;
using QuaneniaSoftware.WinUICore.Commands;
using Xunit;
using EditorModifierKeys = QuaneniaSoftware.WinUICore.Input.ModifierKeys;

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

		private class NamedCommand : Command {
			public string Name;
			public NamedCommand(string name) {
				Name = name;
			}
		}

		// Each modifier combination is its own bit, None included: None | Shift answers Enter and Shift+Enter,
		// and a binding answers only its exact combinations.
		[Theory]
		[InlineData(Keys.Enter, "line break")]
		[InlineData(Keys.Enter | Keys.Shift, "line break")]
		[InlineData(Keys.Enter | Keys.Control, "open above")]
		[InlineData(Keys.Enter | Keys.Control | Keys.Shift, "open below")]
		[InlineData(Keys.Enter | Keys.Alt, null)]
		[InlineData(Keys.Back, null)]
		public void CommandLinksFindTheCommandBoundToKeyAndModifiers(Keys keyData, string expected) {
			CommandLinkCollection links = new CommandLinkCollection();
			links.AddRange(new CommandLink[] {
				new CommandLink(new NamedCommand("line break"), new KeyBinding(EditorModifierKeys.None | EditorModifierKeys.Shift, Keys.Enter)),
				new CommandLink(new NamedCommand("open above"), new KeyBinding(EditorModifierKeys.Control, Keys.Enter)),
				new CommandLink(new NamedCommand("open below"), new KeyBinding(EditorModifierKeys.ControlShift, Keys.Enter))
			});

			CommandLink[] applicable = links.GetApplicableCommandLinks(keyData);

			if (expected == null)
				Assert.Empty(applicable);
			else
				Assert.Equal(expected, ((NamedCommand)Assert.Single(applicable).Command).Name);
		}

	}

}
