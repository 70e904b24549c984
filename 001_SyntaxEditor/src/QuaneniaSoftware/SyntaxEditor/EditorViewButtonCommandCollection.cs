using System;
using System.Collections;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Holds the button commands whose links each <see cref="EditorView"/> shows on one side of its scroll bars.
	/// </summary>
	public class EditorViewButtonCommandCollection : CollectionBase, IDisposable {
		private SyntaxEditor syntaxEditor;
		private Sides side;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewButtonCommandCollection</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose views show the links.</param>
		/// <param name="side">The side of the scroll bars where the links appear.</param>
		internal EditorViewButtonCommandCollection(SyntaxEditor syntaxEditor, Sides side) {
			this.syntaxEditor = syntaxEditor;
			this.side = side;
		}

		/// <summary>
		/// Releases the collection.
		/// </summary>
		public void Dispose() {
			InnerList.Clear();
		}
	}
}
