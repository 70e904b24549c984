using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
	/// <summary>
	/// Represents a list of <see cref="Production"/> objects.
	/// </summary>
	internal class ProductionList : ArrayList {

		/// <summary>
		/// Returns the index of the production with the specified ID.
		/// </summary>
		/// <param name="id">The ID to find.</param>
		/// <returns>The index of the production; <c>-1</c> if not found.</returns>
		public int IndexOfName(string id) {
			for (int i = 0; i < Count; i++) {
				if (((Production)this[i]).Identifier == id)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Returns whether a production with the specified ID is in the list.
		/// </summary>
		/// <param name="id">The ID to find.</param>
		/// <returns><c>true</c> if the production is found.</returns>
		public bool Contains(string id) {
			return (IndexOfName(id) != -1);
		}

		/// <summary>
		/// Returns the production with the specified ID.
		/// </summary>
		/// <param name="id">The ID to find.</param>
		/// <returns>The production; <c>null</c> if not found.</returns>
		public Production GetProduction(string id) {
			int index = IndexOfName(id);
			return (index == -1 ? null : (Production)this[index]);
		}
	}
}
