#region Imports


#endregion

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic {
	/// <summary>
	/// Represents a lexical state of a <see cref="DynamicSyntaxLanguage"/>: the pattern groups that are matched in it,
	/// the scopes that start it, and the child states that can start inside it.
	/// </summary>
	public class DynamicLexicalState : ILexicalState {

		private string key;
		private SyntaxLanguage language;
		private HighlightingStyle defaultHighlightingStyle;
		private string defaultTokenKey = "DefaultToken";
		private int defaultTokenID;
		private LexicalStateCollection childLexicalStates = new LexicalStateCollection();
		private LexicalScopeCollection lexicalScopes;
		private LexicalPatternGroupCollection lexicalPatternGroups;
		private ILexicalState lexicalStateTransitionLexicalState;

		/// <summary>
		/// Initializes a new instance of the <c>DynamicLexicalState</c> class.
		/// </summary>
		/// <param name="key">The key of the state.</param>
		public DynamicLexicalState(string key) {
			this.key = key;
			lexicalScopes = new OwnedLexicalScopeCollection(this);
			lexicalPatternGroups = new LexicalPatternGroupCollection(this);
		}

		/// <summary>Gets the states whose scopes can start inside this state.</summary>
		public LexicalStateCollection ChildLexicalStates => childLexicalStates;

		/// <summary>Gets or sets the style of the tokens that no pattern group matched.</summary>
		public HighlightingStyle DefaultHighlightingStyle {
			get => defaultHighlightingStyle;
			set => defaultHighlightingStyle = value;
		}

		/// <summary>Gets or sets the ID of the tokens that no pattern group matched.</summary>
		public int DefaultTokenID {
			get => defaultTokenID;
			set => defaultTokenID = value;
		}

		/// <summary>Gets or sets the key of the tokens that no pattern group matched.</summary>
		public string DefaultTokenKey {
			get => defaultTokenKey;
			set => defaultTokenKey = value;
		}

		/// <summary>Gets the key of the state.</summary>
		public string Key => key;

		/// <summary>Gets the language that contains the state.</summary>
		public SyntaxLanguage Language {
			get => language;
			internal set => language = value;
		}

		/// <summary>Gets the pattern groups that are matched in the state.</summary>
		public LexicalPatternGroupCollection LexicalPatternGroups => lexicalPatternGroups;

		/// <summary>Gets the scopes that start and end the state.</summary>
		public LexicalScopeCollection LexicalScopes => lexicalScopes;

		/// <summary>Gets or sets the state that is entered directly when a scope of this state starts, or <c>null</c>.</summary>
		public ILexicalState LexicalStateTransitionLexicalState {
			get => lexicalStateTransitionLexicalState;
			set => lexicalStateTransitionLexicalState = value;
		}

		/// <summary>The data read from XML that is resolved once the language is loaded.</summary>
		internal LexicalStateLoadInfo XmlLoadInfo;

		/// <summary>
		/// Makes the state the owner of each scope added.
		/// </summary>
		private class OwnedLexicalScopeCollection : LexicalScopeCollection {

			private DynamicLexicalState lexicalState;

			internal OwnedLexicalScopeCollection(DynamicLexicalState lexicalState) {
				this.lexicalState = lexicalState;
			}

			protected override void OnInsertComplete(int index, object value) => ((DynamicLexicalScope)value).LexicalState = lexicalState;

		}

	}
}
