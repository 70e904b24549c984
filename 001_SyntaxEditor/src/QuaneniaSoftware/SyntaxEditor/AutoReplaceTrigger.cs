#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a trigger that looks for an auto-replace entry when one of its characters is typed.
	/// </summary>
	public class AutoReplaceTrigger : Trigger {

		private CharClass characters;
		private bool allowGlobalLookup = true;

		/// <summary>
		/// Initializes a new instance of the <c>AutoReplaceTrigger</c> class.
		/// </summary>
		/// <param name="key">The key of the trigger.</param>
		/// <param name="characters">The characters that perform the trigger.</param>
		public AutoReplaceTrigger(string key, CharClass characters) : base(key) {
			this.characters = characters;
		}

		/// <summary>Gets or sets whether the global auto-replace entries are used when the language has no match.</summary>
		public bool AllowGlobalLookup {
			get => allowGlobalLookup;
			set => allowGlobalLookup = value;
		}

		/// <summary>Gets the characters that perform the trigger.</summary>
		public CharClass Characters => characters;

		/// <summary>The data read from XML that is resolved once the language is loaded.</summary>
		internal StringListHolder XmlLoadInfo;

	}
}
