#region Imports

using System.Collections;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the groups of a find match.
	/// </summary>
	public class FindReplaceGroupCollection : CollectionBase {

		/// <summary>
		/// Adds a group.
		/// </summary>
		/// <param name="group">The group to add.</param>
		/// <returns>The index of the group.</returns>
		public int Add(FindReplaceGroup group) => this.List.Add(group);

		/// <summary>
		/// Gets the group with a name, or <c>null</c> if the group did not match.
		/// </summary>
		/// <param name="name">The name of the group: "" for the whole match, else its number.</param>
		public FindReplaceGroup this[string name] {
			get {
				foreach (FindReplaceGroup group in this.List) {
					if (group.Name == name)
						return group;
				}
				return null;
			}
		}

	}
}
