namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the bracket highlighting of an <see cref="EditorView"/>, which the editor turns on and off with
	/// <see cref="SyntaxEditor.BracketHighlightingVisible"/>: the bracket next to the caret and the bracket that matches it.
	/// </summary>
	public class BracketHighlighting {
		private const string Brackets = "()[]{}";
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
			int caret = view.Selection.EndOffset;
			for (int offset = caret; offset >= caret - 1; offset--) {
				int kind = ((offset >= 0) && (offset < syntaxEditor.Document.Length)) ? Brackets.IndexOf(syntaxEditor.Document[offset]) : -1;
				if ((kind < 0) || (((kind % 2 == 0) != (offset == caret)) && (!syntaxEditor.BracketHighlightingInclusive)))
					continue;
				int match = this.FindMatch(offset, kind);
				if (match >= 0) {
					bracketOffset = offset;
					matchOffset = match;
					return;
				}
			}
		}

		/// <summary>
		/// Returns the offset of the bracket that matches a bracket, counting only brackets of its lexical state, or -1.
		/// </summary>
		private int FindMatch(int offset, int kind) {
			Document document = view.SyntaxEditor.Document;
			bool forward = (kind % 2 == 0);
			char open = Brackets[kind & ~1];
			char close = Brackets[kind | 1];
			ILexicalState state = GetLexicalState(document, offset);
			int depth = 0;
			for (int index = offset; (index >= 0) && (index < document.Length); index += (forward ? 1 : -1)) {
				char character = document[index];
				if (((character != open) && (character != close)) || (GetLexicalState(document, index) != state))
					continue;
				depth += ((character == open) == forward) ? 1 : -1;
				if (depth == 0)
					return index;
			}
			return -1;
		}

		private static ILexicalState GetLexicalState(Document document, int offset) {
			IToken token = document.Tokens.GetTokenAtOffset(offset);
			return (token != null) ? token.LexicalState : null;
		}
	}
}
