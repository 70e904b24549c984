namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the message texts of the syntax editor.
	/// </summary>
	internal class SyntaxEditorResources {

		/// <summary>
		/// Returns the text with the specified key.
		/// </summary>
		/// <param name="key">The key of the text.</param>
		/// <returns>The text; <c>null</c> if the key is unknown.</returns>
		public static string GetString(string key) {
			switch (key) {
				case "RuleNotFoundFormat":
					return "The rule '{0}' could not be found.";
				case "CantGenerateNodeFormat":
					return "Code cannot be generated for a node of the production '{0}'.";
				default:
					return null;
			}
		}
	}
}
