namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Copies the selected text, or the caret's line, to the clipboard (CTRL+C, CTRL+INSERT).
	/// </summary>
	public class CopyToClipboardCommand : EditCommand {
		/// <summary>
		/// Copies from a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.CopyToClipboard();
		}
	}

	/// <summary>
	/// Moves the selected text, or the caret's line, to the clipboard (CTRL+X, SHIFT+DELETE); read-only text stays.
	/// </summary>
	public class CutToClipboardCommand : EditCommand {
		/// <summary>
		/// Cuts from a view.
		/// </summary>
		public override void Execute(EditorView view) {
			if (!view.Selection.IsReadOnly)
				view.CutToClipboard();
		}
	}

	/// <summary>
	/// Moves the lines the selection touches, with their line terminators, to the clipboard (CTRL+L).
	/// </summary>
	public class CutLineToClipboardCommand : EditCommand {
		/// <summary>
		/// Cuts whole lines from a view.
		/// </summary>
		public override void Execute(EditorView view) {
			int firstLine, lastLine;
			view.GetSelectedLines(out firstLine, out lastLine);
			TextRange range = view.GetLinesTextRange(firstLine, lastLine);
			view.Selection.SelectRange(range.FirstOffset, range.AbsoluteLength);
			if ((!view.Selection.IsZeroLength) && (!view.Selection.IsReadOnly))
				view.CutToClipboard();
		}
	}

	/// <summary>
	/// Replaces the selection with the text on the clipboard (CTRL+V, SHIFT+INSERT); text copied from a block selection is
	/// pasted as a block.
	/// </summary>
	public class PasteFromClipboardCommand : EditCommand {
		/// <summary>
		/// Pastes into a view.
		/// </summary>
		public override void Execute(EditorView view) {
			view.PasteFromClipboard();
		}
	}

	/// <summary>
	/// Undoes the last step of the document's undo history (CTRL+Z), unless the document is read-only.
	/// </summary>
	public class UndoCommand : EditCommand {
		/// <summary>
		/// Undoes in the document of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			Document document = view.SyntaxEditor.Document;
			if (!document.ReadOnly)
				document.UndoRedo.Undo();
		}
	}

	/// <summary>
	/// Redoes the last undone step (CTRL+Y, CTRL+SHIFT+Z), unless the document is read-only.
	/// </summary>
	public class RedoCommand : EditCommand {
		/// <summary>
		/// Redoes in the document of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			Document document = view.SyntaxEditor.Document;
			if (!document.ReadOnly)
				document.UndoRedo.Redo();
		}
	}
}
