#region Imports

using System.Collections;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a list of lexical scopes.
	/// </summary>
	public class LexicalScopeCollection : CollectionBase {

		/// <summary>
		/// Adds a lexical scope.
		/// </summary>
		/// <param name="lexicalScope">The scope to add.</param>
		/// <returns>The index of the scope.</returns>
		public int Add(ILexicalScope lexicalScope) => this.List.Add(lexicalScope);

		/// <summary>Gets the lexical scope at the specified index.</summary>
		public ILexicalScope this[int index] => (ILexicalScope)this.List[index];

	}
}
