#region Imports

using System.Collections;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a list of lexical states.
	/// </summary>
	public class LexicalStateCollection : CollectionBase {

		/// <summary>
		/// Adds a lexical state.
		/// </summary>
		/// <param name="lexicalState">The state to add.</param>
		/// <returns>The index of the state.</returns>
		public int Add(ILexicalState lexicalState) => this.List.Add(lexicalState);

		/// <summary>
		/// Returns whether the list holds a lexical state.
		/// </summary>
		/// <param name="lexicalState">The state to look for.</param>
		public bool Contains(ILexicalState lexicalState) => this.List.Contains(lexicalState);

		/// <summary>Gets the lexical state at the specified index.</summary>
		public ILexicalState this[int index] => (ILexicalState)this.List[index];

	}
}
