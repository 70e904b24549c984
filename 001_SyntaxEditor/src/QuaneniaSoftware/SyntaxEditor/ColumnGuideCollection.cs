using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Holds the column guides a <see cref="SyntaxEditor"/> draws down its text areas.
	/// </summary>
	public class ColumnGuideCollection : CollectionBase, IDisposable {
		private SyntaxEditor syntaxEditor;

		/// <summary>
		/// Initializes a new instance of the <c>ColumnGuideCollection</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that draws the guides.</param>
		internal ColumnGuideCollection(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
		}

		/// <summary>
		/// Releases the collection.
		/// </summary>
		public void Dispose() {
			InnerList.Clear();
		}
	}
}
