using System;
using System.Collections;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Holds the button commands whose links each <see cref="EditorView"/> shows on one side of its scroll bars.
	/// </summary>
	public class EditorViewButtonCommandCollection : CollectionBase, IDisposable {
		private SyntaxEditor syntaxEditor;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewButtonCommandCollection</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose views show the links.</param>
		/// <param name="side">The side of the scroll bars where the links appear.</param>
		internal EditorViewButtonCommandCollection(SyntaxEditor syntaxEditor, Sides side) {
			this.syntaxEditor = syntaxEditor;
		}

		/// <summary>
		/// Gets the command at an index.
		/// </summary>
		public EditorViewButtonCommand this[int index] {
			get { return (EditorViewButtonCommand)List[index]; }
		}

		/// <summary>
		/// Adds a command.
		/// </summary>
		/// <returns>The index of the command.</returns>
		public int Add(EditorViewButtonCommand command) {
			return List.Add(command);
		}

		/// <summary>
		/// Lays the links out again after a command was added.
		/// </summary>
		protected override void OnInsertComplete(int index, object value) {
			syntaxEditor.ApplyRefreshAction(RefreshFlags.Layout);
		}

		/// <summary>
		/// Lays the links out again after a command was removed.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value) {
			syntaxEditor.ApplyRefreshAction(RefreshFlags.Layout);
		}

		/// <summary>
		/// Lays the links out again after the commands were cleared.
		/// </summary>
		protected override void OnClearComplete() {
			syntaxEditor.ApplyRefreshAction(RefreshFlags.Layout);
		}

		/// <summary>
		/// Releases the collection.
		/// </summary>
		public void Dispose() {
			InnerList.Clear();
		}
	}
}
