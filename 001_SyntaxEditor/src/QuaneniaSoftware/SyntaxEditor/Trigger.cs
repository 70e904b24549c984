#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the base of the triggers that a <see cref="SyntaxLanguage"/> performs while text is typed.
	/// </summary>
	public abstract class Trigger {

		private string key;
		private bool allowInReadOnlyMode;
		private LexicalStateCollection validLexicalStates = new LexicalStateCollection();

		/// <summary>
		/// Initializes a new instance of the <c>Trigger</c> class.
		/// </summary>
		/// <param name="key">The key of the trigger.</param>
		protected Trigger(string key) {
			this.key = key;
		}

		/// <summary>Gets or sets whether the trigger is performed while the document is read-only.</summary>
		public bool AllowInReadOnlyMode {
			get => allowInReadOnlyMode;
			set => allowInReadOnlyMode = value;
		}

		/// <summary>Gets the key of the trigger.</summary>
		public string Key => key;

		/// <summary>Gets the lexical states in which the trigger is performed.</summary>
		public LexicalStateCollection ValidLexicalStates => validLexicalStates;

	}
}
