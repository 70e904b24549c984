namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a transition that a lexical scope makes into a child lexical state, which ends at a child scope.
	/// </summary>
	public class LexicalScopeLexicalStateTransition {

		private ILexicalState childLexicalState;
		private ILexicalScope childLexicalScope;

		/// <summary>
		/// Initializes a new instance of the <c>LexicalScopeLexicalStateTransition</c> class.
		/// </summary>
		/// <param name="childLexicalState">The state entered.</param>
		/// <param name="childLexicalScope">The scope that ends the state.</param>
		public LexicalScopeLexicalStateTransition(ILexicalState childLexicalState, ILexicalScope childLexicalScope) {
			this.childLexicalState = childLexicalState;
			this.childLexicalScope = childLexicalScope;
		}

		/// <summary>Gets the scope that ends the state.</summary>
		public ILexicalScope ChildLexicalScope => childLexicalScope;

		/// <summary>Gets the state entered.</summary>
		public ILexicalState ChildLexicalState => childLexicalState;

	}
}
