using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Holds the <see cref="EditorView"/> objects of a <see cref="SyntaxEditor"/>; it is also the editor's list of child elements.
	/// </summary>
	public class EditorViewCollection : CollectionBase {
		/// <summary>
		/// Initializes a new instance of the <c>EditorViewCollection</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that owns the views.</param>
		internal EditorViewCollection(SyntaxEditor syntaxEditor) {}

		/// <summary>
		/// Gets the <see cref="EditorView"/> at an index.
		/// </summary>
		public EditorView this[int index] {
			get { return (EditorView)InnerList[index]; }
		}

		/// <summary>
		/// Returns the index of a view, or -1.
		/// </summary>
		public int IndexOf(EditorView view) {
			return InnerList.IndexOf(view);
		}

		/// <summary>
		/// Adds a view created by the editor.
		/// </summary>
		internal void AddInternal(EditorView view) {
			InnerList.Add(view);
		}

		/// <summary>
		/// Removes a view the editor no longer shows.
		/// </summary>
		internal void RemoveInternal(EditorView view) {
			InnerList.Remove(view);
		}
	}
}
