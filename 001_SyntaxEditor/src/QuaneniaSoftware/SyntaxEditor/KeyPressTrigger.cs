#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a trigger that is performed when a character is typed.
	/// </summary>
	public class KeyPressTrigger : Trigger {

		private char character;

		/// <summary>
		/// Initializes a new instance of the <c>KeyPressTrigger</c> class.
		/// </summary>
		/// <param name="key">The key of the trigger.</param>
		/// <param name="allowInReadOnlyMode">Whether the trigger is performed while the document is read-only.</param>
		/// <param name="character">The character that performs the trigger.</param>
		public KeyPressTrigger(string key, bool allowInReadOnlyMode, char character) : base(key) {
			this.AllowInReadOnlyMode = allowInReadOnlyMode;
			this.character = character;
		}

		/// <summary>Gets the character that performs the trigger.</summary>
		public char Character => character;

	}
}
