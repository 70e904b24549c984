using System;

namespace QuaneniaSoftware.SyntaxEditor {
	public partial class Selection {
		private int blockCaretColumn;

		/// <summary>
		/// Selects a block (rectangle) from an anchor to a caret; the caret's column may lie past the end of its line.
		/// </summary>
		/// <param name="anchorOffset">The offset of the anchor.</param>
		/// <param name="caretOffset">The offset of the caret.</param>
		/// <param name="caretColumn">The column of the caret.</param>
		internal void SelectBlock(int anchorOffset, int caretOffset, int caretColumn) {
			bool columnChanged = (blockCaretColumn != caretColumn);
			blockCaretColumn = caretColumn;
			if ((anchorOffset == startOffset) && (caretOffset == endOffset) && (mode == SelectionModes.Block)) {
				if (columnChanged)
					this.OnChanged();
				return;
			}
			this.SetRange(anchorOffset, caretOffset, SelectionModes.Block);
		}

		/// <summary>
		/// Gets the column of the caret: past the end of its line only for a block selection whose caret was moved there.
		/// </summary>
		internal int CaretColumn {
			get {
				Document document = view.SyntaxEditor.Document;
				DocumentLine line = document.Lines[document.Lines.IndexOf(endOffset)];
				int column = EditorView.GetColumn(document, line.StartOffset, endOffset);
				return ((mode == SelectionModes.Block) && (endOffset == line.EndOffset)) ? Math.Max(column, blockCaretColumn) : column;
			}
		}

		/// <summary>
		/// Gets the lines and columns a block selection covers; the right column is not included.
		/// </summary>
		internal void GetBlock(out int firstLine, out int lastLine, out int leftColumn, out int rightColumn) {
			Document document = view.SyntaxEditor.Document;
			int anchorLine = document.Lines.IndexOf(startOffset);
			int caretLine = document.Lines.IndexOf(endOffset);
			int anchorColumn = EditorView.GetColumn(document, document.Lines[anchorLine].StartOffset, startOffset);
			int caretColumn = this.CaretColumn;
			firstLine = Math.Min(anchorLine, caretLine);
			lastLine = Math.Max(anchorLine, caretLine);
			leftColumn = Math.Min(anchorColumn, caretColumn);
			rightColumn = Math.Max(anchorColumn, caretColumn);
		}
	}
}
