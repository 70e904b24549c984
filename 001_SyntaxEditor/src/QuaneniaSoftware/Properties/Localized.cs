namespace QuaneniaSoftware.Properties {

	/// <summary>
	/// Provides the settings that depend on the user interface language.
	/// </summary>
	internal class Localized {

		/// <summary>
		/// Gets the font family the editor is reset to, which its font is also compared with to decide whether it is persisted.
		/// </summary>
		internal static string DefaultFontFamilyName {
			get { return "Courier New"; }
		}

	}

}
