#region Imports

using System.Collections;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic {
	/// <summary>
	/// Represents the lexical pattern groups of a <see cref="DynamicLexicalState"/>.
	/// </summary>
	public class LexicalPatternGroupCollection : CollectionBase {

		private DynamicLexicalState lexicalState;

		/// <summary>
		/// Initializes a new instance of the <c>LexicalPatternGroupCollection</c> class.
		/// </summary>
		/// <param name="lexicalState">The state that owns the groups.</param>
		internal LexicalPatternGroupCollection(DynamicLexicalState lexicalState) {
			this.lexicalState = lexicalState;
		}

		/// <summary>
		/// Adds a group.
		/// </summary>
		/// <param name="group">The group to add.</param>
		/// <returns>The index of the group.</returns>
		public int Add(LexicalPatternGroup group) => this.List.Add(group);

		/// <summary>
		/// Gets the group at an index.
		/// </summary>
		/// <param name="index">The index.</param>
		public LexicalPatternGroup this[int index] => (LexicalPatternGroup)this.List[index];

		/// <summary>
		/// Makes the state the owner of an added group.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) => ((LexicalPatternGroup)value).LexicalState = lexicalState;

	}
}
