namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the bracket highlighting of an <see cref="EditorView"/>, which the editor turns on and off with
	/// <see cref="SyntaxEditor.BracketHighlightingVisible"/>: the bracket next to the caret and the bracket that matches it.
	/// </summary>
	public class BracketHighlighting {
		private EditorView view;
		private int bracketOffset = -1;
		private int matchOffset = -1;

		/// <summary>
		/// Initializes a new instance of the <c>BracketHighlighting</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> whose brackets are highlighted.</param>
		internal BracketHighlighting(EditorView view) {
			this.view = view;
		}

		/// <summary>
		/// Returns whether the character at an offset is one of the two highlighted brackets.
		/// </summary>
		internal bool IsHighlighted(int offset) {
			return (offset >= 0) && ((offset == bracketOffset) || (offset == matchOffset));
		}

		/// <summary>
		/// Starts the highlighting and repaints the view.
		/// </summary>
		internal void OnActive() {
			this.Update();
			view.InvalidateArea(view.Bounds);
		}

		/// <summary>
		/// Stops the highlighting and repaints the view.
		/// </summary>
		internal void OnInactive() {
			bracketOffset = matchOffset = -1;
			view.InvalidateArea(view.Bounds);
		}

		/// <summary>
		/// Finds the brackets to highlight after the caret moved or the text changed: an opening bracket after the caret or
		/// a closing bracket before it, and, with <see cref="SyntaxEditor.BracketHighlightingInclusive"/>, also a closing
		/// bracket after it or an opening one before it. The ViewBracketHighlightingUpdate event is raised first.
		/// </summary>
		internal void Update() {
			bracketOffset = matchOffset = -1;
			SyntaxEditor syntaxEditor = view.SyntaxEditor;
			if ((!syntaxEditor.BracketHighlightingVisible) || (!view.Selection.IsZeroLength) || (view.DisplayLines == null))
				return;
			syntaxEditor.HandleViewBracketHighlightingUpdate(new EditorViewBracketHighlightingEventArgs(view));
			int bracket, match;
			if (view.FindBracketPairAtCaret(syntaxEditor.BracketHighlightingInclusive, out bracket, out match)) {
				bracketOffset = bracket;
				matchOffset = match;
			}
		}
	}
}
