using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Extends the selection one display line down (SHIFT+DOWN).
	/// </summary>
	public class SelectDownCommand : EditCommand {
		/// <summary>
		/// Selects down in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(1, true);
		}
	}

	/// <summary>
	/// Extends the selection one display line up (SHIFT+UP).
	/// </summary>
	public class SelectUpCommand : EditCommand {
		/// <summary>
		/// Selects up in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(-1, true);
		}
	}

	/// <summary>
	/// Extends the selection one character left (SHIFT+LEFT), to the line above only if
	/// <see cref="SyntaxEditor.MoveCaretToPreviousLineAtLineStart"/> is set.
	/// </summary>
	public class SelectLeftCommand : EditCommand {
		/// <summary>
		/// Selects left in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			int offset = view.Selection.EndOffset;
			if ((offset > 0) && ((view.SyntaxEditor.MoveCaretToPreviousLineAtLineStart) || (view.SyntaxEditor.Document[offset - 1] != '\n')))
				view.MoveCaretTo(offset - 1, true);
		}
	}

	/// <summary>
	/// Extends the selection one character right (SHIFT+RIGHT), to the line below only if
	/// <see cref="SyntaxEditor.MoveCaretToNextLineAtLineEnd"/> is set.
	/// </summary>
	public class SelectRightCommand : EditCommand {
		/// <summary>
		/// Selects right in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			int offset = view.Selection.EndOffset;
			Document document = view.SyntaxEditor.Document;
			if ((offset < document.Length) && ((view.SyntaxEditor.MoveCaretToNextLineAtLineEnd) || (document[offset] != '\n')))
				view.MoveCaretTo(offset + 1, true);
		}
	}

	/// <summary>
	/// Extends the selection to the start of the previous word (CTRL+SHIFT+LEFT).
	/// </summary>
	public class SelectToPreviousWordCommand : EditCommand {
		/// <summary>
		/// Selects back by a word in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(EditorView.FindPreviousWord(view.SyntaxEditor.Document, view.Selection.EndOffset), true);
		}
	}

	/// <summary>
	/// Extends the selection to the start of the next word (CTRL+SHIFT+RIGHT).
	/// </summary>
	public class SelectToNextWordCommand : EditCommand {
		/// <summary>
		/// Selects on by a word in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(EditorView.FindNextWord(view.SyntaxEditor.Document, view.Selection.EndOffset), true);
		}
	}

	/// <summary>
	/// Extends the selection to the first non-blank character or the start of the display line (SHIFT+HOME).
	/// </summary>
	public class SelectToLineStartCommand : EditCommand {
		/// <summary>
		/// Selects to the line start in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(MoveToLineStartCommand.GetLineStart(view), true);
		}
	}

	/// <summary>
	/// Extends the selection to the end of the display line (SHIFT+END).
	/// </summary>
	public class SelectToLineEndCommand : EditCommand {
		/// <summary>
		/// Selects to the line end in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(view.DisplayLines.GetEndOffset(view.DisplayLines.IndexOf(view.Selection.EndOffset)), true);
		}
	}

	/// <summary>
	/// Extends the selection to the start of the document (CTRL+SHIFT+HOME).
	/// </summary>
	public class SelectToDocumentStartCommand : EditCommand {
		/// <summary>
		/// Selects to the document start in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(0, true);
		}
	}

	/// <summary>
	/// Extends the selection to the end of the document (CTRL+SHIFT+END).
	/// </summary>
	public class SelectToDocumentEndCommand : EditCommand {
		/// <summary>
		/// Selects to the document end in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretTo(view.SyntaxEditor.Document.Length, true);
		}
	}

	/// <summary>
	/// Scrolls up by a page and extends the selection up as many lines (SHIFT+PAGE UP).
	/// </summary>
	public class SelectPageUpCommand : EditCommand {
		/// <summary>
		/// Selects a page up in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			MovePageDownCommand.MovePage(view, -1, true);
		}
	}

	/// <summary>
	/// Scrolls down by a page and extends the selection down as many lines (SHIFT+PAGE DOWN).
	/// </summary>
	public class SelectPageDownCommand : EditCommand {
		/// <summary>
		/// Selects a page down in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			MovePageDownCommand.MovePage(view, 1, true);
		}
	}

	/// <summary>
	/// Extends the selection to the top line the view shows (CTRL+SHIFT+PAGE UP).
	/// </summary>
	public class SelectToVisibleTopCommand : EditCommand {
		/// <summary>
		/// Selects to the top line of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(view.FirstVisibleDisplayLineIndex - view.DisplayLines.IndexOf(view.Selection.EndOffset), true);
		}
	}

	/// <summary>
	/// Extends the selection to the bottom line the view shows (CTRL+SHIFT+PAGE DOWN).
	/// </summary>
	public class SelectToVisibleBottomCommand : EditCommand {
		/// <summary>
		/// Selects to the bottom line of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.MoveCaretByLines(MoveToVisibleBottomCommand.GetLinesToBottom(view), true);
		}
	}

	/// <summary>
	/// Selects the whole document (CTRL+A).
	/// </summary>
	public class SelectAllCommand : EditCommand {
		/// <summary>
		/// Selects all in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.Selection.SelectAll();
		}
	}

	/// <summary>
	/// Selects the word at the caret (CTRL+SHIFT+W).
	/// </summary>
	public class SelectWordCommand : EditCommand {
		/// <summary>
		/// Selects the word at the caret of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			TextRange word = view.SyntaxEditor.Document.GetWordTextRange(view.Selection.EndOffset);
			view.Selection.SelectRange(word.FirstOffset, word.AbsoluteLength);
		}
	}

	/// <summary>
	/// Extends the selection over the bracket next to the caret and its match (CTRL+SHIFT+]).
	/// </summary>
	public class SelectToMatchingBracketCommand : EditCommand {
		/// <summary>
		/// Selects to the matching bracket in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			int bracket, match;
			if (!view.FindBracketPairAtCaret(out bracket, out match))
				return;
			if (view.Selection.IsZeroLength)
				view.Selection.StartOffset = (match > bracket) ? bracket : bracket + 1;
			view.MoveCaretTo((match > bracket) ? match + 1 : match, true);
		}
	}

	/// <summary>
	/// Extends a block selection one line down (ALT+SHIFT+DOWN).
	/// </summary>
	public class SelectBlockDownCommand : EditCommand {
		/// <summary>
		/// Selects a block down in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.SelectBlockTo(view.CaretLineIndex + 1, view.Selection.CaretColumn);
		}
	}

	/// <summary>
	/// Extends a block selection one line up (ALT+SHIFT+UP).
	/// </summary>
	public class SelectBlockUpCommand : EditCommand {
		/// <summary>
		/// Selects a block up in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.SelectBlockTo(view.CaretLineIndex - 1, view.Selection.CaretColumn);
		}
	}

	/// <summary>
	/// Extends a block selection one column left (ALT+SHIFT+LEFT).
	/// </summary>
	public class SelectBlockLeftCommand : EditCommand {
		/// <summary>
		/// Selects a block left in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.SelectBlockTo(view.CaretLineIndex, view.Selection.CaretColumn - 1);
		}
	}

	/// <summary>
	/// Extends a block selection one column right, past the end of the line if need be (ALT+SHIFT+RIGHT).
	/// </summary>
	public class SelectBlockRightCommand : EditCommand {
		/// <summary>
		/// Selects a block right in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.SelectBlockTo(view.CaretLineIndex, view.Selection.CaretColumn + 1);
		}
	}

	/// <summary>
	/// Extends a block selection to the start of the previous word (CTRL+ALT+SHIFT+LEFT).
	/// </summary>
	public class SelectBlockToPreviousWordCommand : EditCommand {
		/// <summary>
		/// Selects a block back by a word in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			SelectBlockToNextWordCommand.SelectBlockTo(view, EditorView.FindPreviousWord(view.SyntaxEditor.Document, view.Selection.EndOffset));
		}
	}

	/// <summary>
	/// Extends a block selection to the start of the next word (CTRL+ALT+SHIFT+RIGHT).
	/// </summary>
	public class SelectBlockToNextWordCommand : EditCommand {
		/// <summary>
		/// Selects a block on by a word in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			SelectBlockTo(view, EditorView.FindNextWord(view.SyntaxEditor.Document, view.Selection.EndOffset));
		}

		/// <summary>
		/// Moves the caret of a block selection to an offset.
		/// </summary>
		internal static void SelectBlockTo(EditorView view, int offset) {
			Document document = view.SyntaxEditor.Document;
			int lineIndex = document.Lines.IndexOf(offset);
			view.SelectBlockTo(lineIndex, EditorView.GetColumn(document, document.Lines[lineIndex].StartOffset, offset));
		}
	}

	/// <summary>
	/// Collapses the selection (ESCAPE).
	/// </summary>
	public class CollapseSelectionCommand : EditCommand {
		/// <summary>
		/// Collapses the selection of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.Selection.Collapse();
		}
	}

	/// <summary>
	/// Goes back to the selection before the last code block expansion (CTRL+NUMPAD -).
	/// </summary>
	public class CodeBlockSelectionContractCommand : EditCommand {
		/// <summary>
		/// Contracts the selection of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.ContractCodeBlockSelection();
		}
	}

	/// <summary>
	/// Selects the next larger code block around the selection: word, bracket inside, brackets, outlining node, document
	/// (CTRL+NUMPAD +).
	/// </summary>
	public class CodeBlockSelectionExpandCommand : EditCommand {
		/// <summary>
		/// Expands the selection of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.ExpandCodeBlockSelection();
		}
	}
}
