using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles an event of an <see cref="EditorView"/>.
	/// </summary>
	public delegate void EditorViewEventHandler(object sender, EditorViewEventArgs e);

	/// <summary>
	/// Provides data for an event of an <see cref="EditorView"/>.
	/// </summary>
	public class EditorViewEventArgs : EventArgs {
		private EditorView view;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewEventArgs</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> the event concerns.</param>
		public EditorViewEventArgs(EditorView view) {
			this.view = view;
		}

		/// <summary>
		/// Gets the <see cref="EditorView"/> the event concerns.
		/// </summary>
		public EditorView View {
			get { return view; }
		}
	}
}
