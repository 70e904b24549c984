using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Extends the selection one display line down (SHIFT+DOWN).
	/// </summary>
	public class SelectDownCommand : MoveDownCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectDownCommand</c> class.
		/// </summary>
		public SelectDownCommand() {
			this.select = true;
		}
	}

	/// <summary>
	/// Extends the selection one display line up (SHIFT+UP).
	/// </summary>
	public class SelectUpCommand : MoveUpCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectUpCommand</c> class.
		/// </summary>
		public SelectUpCommand() {
			this.select = true;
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
			if (view.CanMoveCaretLeft(offset))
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
			if (view.CanMoveCaretRight(offset))
				view.MoveCaretTo(offset + 1, true);
		}
	}

	/// <summary>
	/// Extends the selection to the start of the previous word (CTRL+SHIFT+LEFT).
	/// </summary>
	public class SelectToPreviousWordCommand : MoveToPreviousWordCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectToPreviousWordCommand</c> class.
		/// </summary>
		public SelectToPreviousWordCommand() {
			this.select = true;
		}
	}

	/// <summary>
	/// Extends the selection to the start of the next word (CTRL+SHIFT+RIGHT).
	/// </summary>
	public class SelectToNextWordCommand : MoveToNextWordCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectToNextWordCommand</c> class.
		/// </summary>
		public SelectToNextWordCommand() {
			this.select = true;
		}
	}

	/// <summary>
	/// Extends the selection to the first non-blank character or the start of the display line (SHIFT+HOME).
	/// </summary>
	public class SelectToLineStartCommand : MoveToLineStartCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectToLineStartCommand</c> class.
		/// </summary>
		public SelectToLineStartCommand() {
			this.select = true;
		}
	}

	/// <summary>
	/// Extends the selection to the end of the display line (SHIFT+END).
	/// </summary>
	public class SelectToLineEndCommand : MoveToLineEndCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectToLineEndCommand</c> class.
		/// </summary>
		public SelectToLineEndCommand() {
			this.select = true;
		}
	}

	/// <summary>
	/// Extends the selection to the start of the document (CTRL+SHIFT+HOME).
	/// </summary>
	public class SelectToDocumentStartCommand : MoveToDocumentStartCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectToDocumentStartCommand</c> class.
		/// </summary>
		public SelectToDocumentStartCommand() {
			this.select = true;
		}
	}

	/// <summary>
	/// Extends the selection to the end of the document (CTRL+SHIFT+END).
	/// </summary>
	public class SelectToDocumentEndCommand : MoveToDocumentEndCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectToDocumentEndCommand</c> class.
		/// </summary>
		public SelectToDocumentEndCommand() {
			this.select = true;
		}
	}

	/// <summary>
	/// Scrolls up by a page and extends the selection up as many lines (SHIFT+PAGE UP).
	/// </summary>
	public class SelectPageUpCommand : MovePageUpCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectPageUpCommand</c> class.
		/// </summary>
		public SelectPageUpCommand() {
			this.select = true;
		}
	}

	/// <summary>
	/// Scrolls down by a page and extends the selection down as many lines (SHIFT+PAGE DOWN).
	/// </summary>
	public class SelectPageDownCommand : MovePageDownCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectPageDownCommand</c> class.
		/// </summary>
		public SelectPageDownCommand() {
			this.select = true;
		}
	}

	/// <summary>
	/// Extends the selection to the top line the view shows (CTRL+SHIFT+PAGE UP).
	/// </summary>
	public class SelectToVisibleTopCommand : MoveToVisibleTopCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectToVisibleTopCommand</c> class.
		/// </summary>
		public SelectToVisibleTopCommand() {
			this.select = true;
		}
	}

	/// <summary>
	/// Extends the selection to the bottom line the view shows (CTRL+SHIFT+PAGE DOWN).
	/// </summary>
	public class SelectToVisibleBottomCommand : MoveToVisibleBottomCommand {
		/// <summary>
		/// Initializes a new instance of the <c>SelectToVisibleBottomCommand</c> class.
		/// </summary>
		public SelectToVisibleBottomCommand() {
			this.select = true;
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
			if (!view.FindBracketPairAtCaret(true, out bracket, out match))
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
