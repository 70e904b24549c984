namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the ViewButtonLinkClicked event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public delegate void EditorViewButtonLinkEventHandler(object sender, EditorViewButtonLinkEventArgs e);

	/// <summary>
	/// Provides data for the ViewButtonLinkClicked event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class EditorViewButtonLinkEventArgs : EditorViewEventArgs {
		private EditorViewButtonLink link;

		/// <summary>
		/// Initializes a new instance of the <c>EditorViewButtonLinkEventArgs</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> that holds the link.</param>
		/// <param name="link">The <see cref="EditorViewButtonLink"/> that was clicked.</param>
		public EditorViewButtonLinkEventArgs(EditorView view, EditorViewButtonLink link) : base(view) {
			this.link = link;
		}

		/// <summary>
		/// Gets the <see cref="EditorViewButtonLink"/> that was clicked.
		/// </summary>
		public EditorViewButtonLink Link {
			get { return link; }
		}
	}
}
