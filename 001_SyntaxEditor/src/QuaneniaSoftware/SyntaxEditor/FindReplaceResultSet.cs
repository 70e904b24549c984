#region Imports

using System.Collections;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the results of a find all or a replace all.
	/// </summary>
	public class FindReplaceResultSet : CollectionBase {

		/// <summary>
		/// Adds a result.
		/// </summary>
		/// <param name="result">The result to add.</param>
		/// <returns>The index of the result.</returns>
		public int Add(FindReplaceResult result) => this.List.Add(result);

		/// <summary>
		/// Gets the result at an index.
		/// </summary>
		/// <param name="index">The index.</param>
		public FindReplaceResult this[int index] => (FindReplaceResult)this.List[index];

	}
}
