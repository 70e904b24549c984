using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Moves the caret to the start of the previous word (CTRL+LEFT).
	/// </summary>
	public class MoveToPreviousWordCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Moves the caret of a view back by a word.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(EditorView.FindPreviousWord(view.SyntaxEditor.Document, view.Selection.EndOffset), select);
		}
	}

	/// <summary>
	/// Moves the caret to the start of the next word (CTRL+RIGHT).
	/// </summary>
	public class MoveToNextWordCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Moves the caret of a view on by a word.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(EditorView.FindNextWord(view.SyntaxEditor.Document, view.Selection.EndOffset), select);
		}
	}

	/// <summary>
	/// Moves the caret to the first non-blank character of its display line or, when it is already there, to the start of
	/// the display line (HOME).
	/// </summary>
	public class MoveToLineStartCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Moves the caret of a view to the line start.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(GetLineStart(view), select);
		}

		/// <summary>
		/// Returns the offset the caret goes to.
		/// </summary>
		private static int GetLineStart(EditorView view) {
			Document document = view.SyntaxEditor.Document;
			int index = view.DisplayLines.IndexOf(view.Selection.EndOffset);
			int start = view.DisplayLines.GetStartOffset(index);
			int end = view.DisplayLines.GetEndOffset(index);
			int firstNonBlank = EditorView.SkipBlanks(document, start, end);
			return (view.Selection.EndOffset == firstNonBlank) ? start : firstNonBlank;
		}
	}

	/// <summary>
	/// Moves the caret to the end of its display line (END).
	/// </summary>
	public class MoveToLineEndCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Moves the caret of a view to the line end.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(view.DisplayLines.GetEndOffset(view.DisplayLines.IndexOf(view.Selection.EndOffset)), select);
		}
	}

	/// <summary>
	/// Moves the caret to the start of the document (CTRL+HOME).
	/// </summary>
	public class MoveToDocumentStartCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Moves the caret of a view to the document start.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(0, select);
		}
	}

	/// <summary>
	/// Moves the caret to the end of the document (CTRL+END).
	/// </summary>
	public class MoveToDocumentEndCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Moves the caret of a view to the document end.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(view.SyntaxEditor.Document.Length, select);
		}
	}

	/// <summary>
	/// Scrolls up by a page and moves the caret up as many lines (PAGE UP).
	/// </summary>
	public class MovePageUpCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Pages a view up.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByPages(-1, select);
		}
	}

	/// <summary>
	/// Scrolls down by a page and moves the caret down as many lines (PAGE DOWN).
	/// </summary>
	public class MovePageDownCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Pages a view down.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByPages(1, select);
		}
	}

	/// <summary>
	/// Moves the caret to the top line the view shows (CTRL+PAGE UP).
	/// </summary>
	public class MoveToVisibleTopCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Moves the caret of a view to its top line.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(view.FirstVisibleDisplayLineIndex - view.DisplayLines.IndexOf(view.Selection.EndOffset), select);
		}
	}

	/// <summary>
	/// Moves the caret to the bottom line the view shows (CTRL+PAGE DOWN).
	/// </summary>
	public class MoveToVisibleBottomCommand : EditCommand {
		// Set by the Select command derived from this one, to extend the selection
		internal bool select;

		/// <summary>
		/// Moves the caret of a view to its bottom line.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(GetLinesToBottom(view), select);
		}

		/// <summary>
		/// Returns the number of display lines from the caret to the bottom line the view shows.
		/// </summary>
		private static int GetLinesToBottom(EditorView view) {
			int bottom = Math.Min(view.DisplayLines.Count, view.FirstVisibleDisplayLineIndex + view.PageLineCount) - 1;
			return bottom - view.DisplayLines.IndexOf(view.Selection.EndOffset);
		}
	}

	/// <summary>
	/// Moves the caret to the bracket that matches the bracket next to it (CTRL+]): from before a bracket to before its
	/// match, from after a bracket to after its match.
	/// </summary>
	public class MoveToMatchingBracketCommand : EditCommand {
		/// <summary>
		/// Moves the caret of a view to the matching bracket.
		/// </summary>
		public override void Execute(EditorView view) {
			int bracket, match;
			if (view.FindBracketPairAtCaret(true, out bracket, out match))
				view.MoveCaretTo(match + view.Selection.EndOffset - bracket, false);
		}
	}

	/// <summary>
	/// Scrolls the view down by a line, keeping the caret in view (CTRL+DOWN).
	/// </summary>
	public class ScrollDownCommand : EditCommand {
		/// <summary>
		/// Scrolls a view down.
		/// </summary>
		public override void Execute(EditorView view) {
			view.FirstVisibleDisplayLineIndex++;
			if (view.DisplayLines.IndexOf(view.Selection.EndOffset) < view.FirstVisibleDisplayLineIndex)
				view.MoveCaretByLines(1, false);
		}
	}

	/// <summary>
	/// Scrolls the view up by a line, keeping the caret in view (CTRL+UP).
	/// </summary>
	public class ScrollUpCommand : EditCommand {
		/// <summary>
		/// Scrolls a view up.
		/// </summary>
		public override void Execute(EditorView view) {
			view.FirstVisibleDisplayLineIndex--;
			if (view.DisplayLines.IndexOf(view.Selection.EndOffset) >= view.FirstVisibleDisplayLineIndex + view.PageLineCount)
				view.MoveCaretByLines(-1, false);
		}
	}
}
