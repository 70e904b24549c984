#region Imports

using System.Collections;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the highlighting styles of a language.
	/// </summary>
	public class HighlightingStyleCollection : CollectionBase {

		/// <summary>
		/// Adds a highlighting style.
		/// </summary>
		/// <param name="style">The style to add.</param>
		/// <returns>The index of the style.</returns>
		public int Add(HighlightingStyle style) => this.List.Add(style);

		/// <summary>Gets the style at the specified index.</summary>
		public HighlightingStyle this[int index] => (HighlightingStyle)this.List[index];

		/// <summary>Gets the style with the specified key, or <c>null</c> if there is none.</summary>
		public HighlightingStyle this[string key] {
			get {
				foreach (HighlightingStyle style in this.List) {
					if (style.Key == key)
						return style;
				}
				return null;
			}
		}

	}
}
