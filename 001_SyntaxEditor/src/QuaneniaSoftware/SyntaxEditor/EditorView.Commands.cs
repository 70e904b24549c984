using System;
using System.Collections;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {
	public partial class EditorView {
		internal const string Brackets = "()[]{}";
		internal const DocumentModificationOptions EditOptions = DocumentModificationOptions.AddToUndoRedoHistory | DocumentModificationOptions.CheckReadOnly;

		private Stack codeBlockSelections = new Stack();
		internal Commands.IncrementalSearchCommand.Search incrementalSearch;

		#region Caret movement

		/// <summary>
		/// Gets the number of display lines the text area shows.
		/// </summary>
		internal int PageLineCount {
			get { return this.VisibleDisplayLineCount; }
		}

		/// <summary>
		/// Gets the index of the document line of the caret.
		/// </summary>
		internal int CaretLineIndex {
			get { return syntaxEditor.Document.Lines.IndexOf(selection.EndOffset); }
		}

		/// <summary>
		/// Moves the caret to an offset: with <paramref name="select"/> the anchor stays, otherwise the selection collapses there.
		/// </summary>
		internal void MoveCaretTo(int offset, bool select) {
			if (select)
				selection.SelectRange(selection.StartOffset, offset - selection.StartOffset);
			else
				selection.StartOffset = offset;
		}

		/// <summary>
		/// Moves the caret up or down by display lines, keeping its horizontal location.
		/// </summary>
		/// <param name="lines">The number of lines to move; negative moves up.</param>
		/// <param name="select">Whether the anchor stays.</param>
		internal void MoveCaretByLines(int lines, bool select) {
			int index = displayLines.IndexOf(selection.EndOffset);
			int x = (preferredX >= 0) ? preferredX : this.GetX(this.GetColumn(index, selection.EndOffset)) + horizontalScrollOffset;
			int target = Math.Max(0, Math.Min(displayLines.Count - 1, index + lines));
			int y = this.TextAreaBounds.Top + (target - firstVisibleDisplayLineIndex) * this.DisplayLineHeight;
			this.MoveCaretTo(this.LocationToOffset(new Point(x - horizontalScrollOffset, y), true), select);
			preferredX = x;
		}

		/// <summary>
		/// Scrolls by pages and moves the caret as many display lines.
		/// </summary>
		/// <param name="pages">The number of pages to move; negative moves up.</param>
		/// <param name="select">Whether the anchor stays.</param>
		internal void MoveCaretByPages(int pages, bool select) {
			int lines = pages * this.PageLineCount;
			this.FirstVisibleDisplayLineIndex += lines;
			this.MoveCaretByLines(lines, select);
		}

		/// <summary>
		/// Returns whether the caret may move one character left from an offset: not at the document start, and to the end
		/// of the line above only if <see cref="SyntaxEditor.MoveCaretToPreviousLineAtLineStart"/> is set.
		/// </summary>
		internal bool CanMoveCaretLeft(int offset) {
			return (offset > 0) && ((syntaxEditor.MoveCaretToPreviousLineAtLineStart) || (syntaxEditor.Document[offset - 1] != '\n'));
		}

		/// <summary>
		/// Returns whether the caret may move one character right from an offset: not at the document end, and to the start
		/// of the line below only if <see cref="SyntaxEditor.MoveCaretToNextLineAtLineEnd"/> is set.
		/// </summary>
		internal bool CanMoveCaretRight(int offset) {
			return (offset < syntaxEditor.Document.Length) && ((syntaxEditor.MoveCaretToNextLineAtLineEnd) || (syntaxEditor.Document[offset] != '\n'));
		}

		/// <summary>
		/// Returns the start of the word after an offset: past the end of the current word and the blanks that follow; at
		/// a line end, the start of the next line.
		/// </summary>
		internal static int FindNextWord(Document document, int offset) {
			if (offset >= document.Length)
				return offset;
			if (document[offset] == '\n')
				return offset + 1;
			offset = document.Language.WordBreakFinder.FindCurrentWordEnd(document, offset);
			return SkipBlanks(document, offset, document.Length);
		}

		/// <summary>
		/// Returns the first offset at or after an offset that holds neither a space nor a tab, or the limit if there is
		/// none before it.
		/// </summary>
		internal static int SkipBlanks(Document document, int offset, int limit) {
			while ((offset < limit) && ((document[offset] == ' ') || (document[offset] == '\t')))
				offset++;
			return offset;
		}

		/// <summary>
		/// Returns the start of the word before an offset, skipping blanks; at a line start, the end of the line above.
		/// </summary>
		internal static int FindPreviousWord(Document document, int offset) {
			if ((offset > 0) && (document[offset - 1] == '\n'))
				return offset - 1;
			while ((offset > 0) && ((document[offset - 1] == ' ') || (document[offset - 1] == '\t')))
				offset--;
			if ((offset > 0) && (document[offset - 1] != '\n'))
				offset = document.Language.WordBreakFinder.FindCurrentWordStart(document, offset);
			return offset;
		}

		/// <summary>
		/// Returns the offset of the bracket that matches the bracket at an offset, or -1, when the bracket is of a kind asked
		/// for. Only brackets of the same lexical state count, so that brackets in strings and comments do not pair with those
		/// in code.
		/// </summary>
		/// <param name="offset">The offset of the bracket.</param>
		/// <param name="opening">Whether an opening bracket at the offset counts.</param>
		/// <param name="closing">Whether a closing bracket at the offset counts.</param>
		internal int FindMatchingBracket(int offset, bool opening, bool closing) {
			Document document = syntaxEditor.Document;
			int kind = ((offset >= 0) && (offset < document.Length)) ? Brackets.IndexOf(document[offset]) : -1;
			if (kind < 0)
				return -1;
			bool forward = (kind % 2 == 0);
			if (!(forward ? opening : closing))
				return -1;
			char open = Brackets[kind & ~1];
			char close = Brackets[kind | 1];
			ILexicalState state = this.GetLexicalState(offset);
			int depth = 0;
			for (int index = offset; (index >= 0) && (index < document.Length); index += (forward ? 1 : -1)) {
				char character = document[index];
				if (((character != open) && (character != close)) || (this.GetLexicalState(index) != state))
					continue;
				depth += ((character == open) == forward) ? 1 : -1;
				if (depth == 0)
					return index;
			}
			return -1;
		}

		private ILexicalState GetLexicalState(int offset) {
			IToken token = syntaxEditor.Document.Tokens.GetTokenAtOffset(offset);
			return (token != null) ? token.LexicalState : null;
		}

		/// <summary>
		/// Finds the bracket next to the caret, after it first, and its match. Unless <paramref name="inclusive"/>, only an
		/// opening bracket after the caret or a closing bracket before it counts.
		/// </summary>
		/// <returns>Whether a bracket with a match was found.</returns>
		internal bool FindBracketPairAtCaret(bool inclusive, out int bracket, out int match) {
			bracket = selection.EndOffset;
			match = this.FindMatchingBracket(bracket, true, inclusive);
			if (match < 0)
				match = this.FindMatchingBracket(--bracket, inclusive, true);
			return (match >= 0);
		}

		#endregion

		#region Lines and blocks

		/// <summary>
		/// Gets the first and last document lines the selection touches; a selection that ends at the start of a line
		/// does not touch that line.
		/// </summary>
		internal void GetSelectedLines(out int firstLine, out int lastLine) {
			DocumentLineCollection lines = syntaxEditor.Document.Lines;
			firstLine = lines.IndexOf(selection.FirstOffset);
			lastLine = lines.IndexOf(selection.LastOffset);
			if ((lastLine > firstLine) && (selection.LastOffset == lines[lastLine].StartOffset))
				lastLine--;
		}

		/// <summary>
		/// Returns the range of whole document lines with the terminator of the last one; the last line of the document has
		/// none.
		/// </summary>
		internal TextRange GetLinesTextRange(int firstLine, int lastLine) {
			DocumentLineCollection lines = syntaxEditor.Document.Lines;
			int end = (lastLine + 1 < lines.Count) ? lines[lastLine + 1].StartOffset : lines[lastLine].EndOffset;
			return new TextRange(lines[firstLine].StartOffset, end);
		}

		/// <summary>
		/// Replaces a range of the document as one edit and then selects a range.
		/// </summary>
		/// <returns>Whether the document changed.</returns>
		internal bool ReplaceRange(int offset, int length, string text, int selectionStart, int selectionEnd) {
			if (!syntaxEditor.Document.ReplaceText(DocumentModificationType.Typing, offset, length, text, EditOptions, new WeakReference(this)))
				return false;
			selection.SelectRange(selectionStart, selectionEnd - selectionStart);
			return true;
		}

		/// <summary>
		/// Converts each of a range of document lines as one edit. A selection within one line keeps its place on the
		/// line; any other selection then holds the whole lines.
		/// </summary>
		/// <returns>Whether the document changed.</returns>
		internal bool EditLines(int firstLine, int lastLine, Converter<string, string> converter) {
			Document document = syntaxEditor.Document;
			int start = document.Lines[firstLine].StartOffset;
			int end = document.Lines[lastLine].EndOffset;
			string[] lines = document.GetSubstring(start, end - start, LineTerminator.Newline).Split('\n');
			for (int index = 0; index < lines.Length; index++)
				lines[index] = converter(lines[index]);
			string text = String.Join("\n", lines);
			if ((firstLine == lastLine) && (document.Lines.IndexOf(selection.LastOffset) == firstLine)) {
				int delta = text.Length - (end - start);
				return this.ReplaceRange(start, end - start, text, Math.Max(start, selection.StartOffset + delta), Math.Max(start, selection.EndOffset + delta));
			}
			return this.ReplaceRange(start, end - start, text, start, Math.Max(selection.LastOffset, end) + text.Length - (end - start));
		}

		/// <summary>
		/// Returns the offset at a column of a document line; inside a tab the offset after it; past the line end the end.
		/// </summary>
		internal static int GetOffsetAtColumn(Document document, DocumentLine line, int column) {
			int offset = line.StartOffset;
			int current = 0;
			while ((offset < line.EndOffset) && (current < column))
				current = GetNextColumn(document, document[offset++], current);
			return offset;
		}

		/// <summary>
		/// Moves the caret of a block selection to a column of a document line; a stream selection turns into a block
		/// that starts at the caret. Nothing happens when block selections are not enabled.
		/// </summary>
		internal void SelectBlockTo(int lineIndex, int column) {
			if (!syntaxEditor.IsSelectionModeEnabled(SelectionModes.Block))
				return;
			Document document = syntaxEditor.Document;
			DocumentLine line = document.Lines[Math.Max(0, Math.Min(document.Lines.Count - 1, lineIndex))];
			column = Math.Max(0, column);
			int anchor = (selection.Mode == SelectionModes.Block) ? selection.StartOffset : selection.EndOffset;
			selection.SelectBlock(anchor, GetOffsetAtColumn(document, line, column), column);
		}

		/// <summary>
		/// Returns the part of each line that a block selection covers.
		/// </summary>
		internal TextRange[] GetBlockTextRanges() {
			int firstLine, lastLine, left, right;
			selection.GetBlock(out firstLine, out lastLine, out left, out right);
			Document document = syntaxEditor.Document;
			TextRange[] ranges = new TextRange[lastLine - firstLine + 1];
			for (int index = firstLine; index <= lastLine; index++)
				ranges[index - firstLine] = new TextRange(GetOffsetAtColumn(document, document.Lines[index], left), GetOffsetAtColumn(document, document.Lines[index], right));
			return ranges;
		}

		/// <summary>
		/// Returns the text of a block selection, its lines joined by CR LF.
		/// </summary>
		internal string GetBlockText() {
			TextRange[] ranges = this.GetBlockTextRanges();
			string[] parts = new string[ranges.Length];
			for (int index = 0; index < ranges.Length; index++)
				parts[index] = syntaxEditor.Document.GetSubstring(ranges[index].FirstOffset, ranges[index].AbsoluteLength);
			return String.Join("\r\n", parts);
		}

		/// <summary>
		/// Replaces, as one edit, the part of each line that a block selection covers: with the converted part or, without
		/// a converter, with nothing, and inserts text before the first part. With a converter the block stays selected;
		/// otherwise the caret goes after the inserted text.
		/// </summary>
		/// <returns>Whether the document changed.</returns>
		internal bool ReplaceBlock(DocumentModificationType type, string text, Converter<string, string> converter, DocumentModificationOptions options) {
			Document document = syntaxEditor.Document;
			TextRange[] ranges = this.GetBlockTextRanges();
			int start = ranges[0].FirstOffset;
			int offset = start;
			StringBuilder result = new StringBuilder(text);
			foreach (TextRange range in ranges) {
				result.Append(document.GetSubstring(offset, range.FirstOffset - offset, LineTerminator.Newline));
				if (converter != null)
					result.Append(converter(document.GetSubstring(range.FirstOffset, range.AbsoluteLength, LineTerminator.Newline)));
				offset = range.LastOffset;
			}
			int anchor = selection.StartOffset;
			int caret = selection.EndOffset;
			int column = selection.CaretColumn;
			if (!document.ReplaceText(type, start, offset - start, result.ToString(), options, new WeakReference(this)))
				return false;
			if (converter != null)
				selection.SelectBlock(anchor, caret, column);
			else
				selection.StartOffset = start + text.Replace("\r\n", "\n").Length;
			return true;
		}

		/// <summary>
		/// Inserts text copied from a block selection as a block: each of its lines at the caret's column on successive
		/// lines, padding short lines with spaces and adding lines at the document end.
		/// </summary>
		/// <returns>Whether the document changed.</returns>
		internal bool InsertBlock(string text) {
			if ((!selection.IsZeroLength) && (!this.DeleteSelectedText(DocumentModificationType.Typing)))
				return false;
			Document document = syntaxEditor.Document;
			string[] parts = text.Replace("\r\n", "\n").Split('\n');
			int firstLine = this.CaretLineIndex;
			int column = selection.CaretColumn;
			int start = -1;
			int offset = 0;
			StringBuilder result = new StringBuilder();
			for (int index = 0; index < parts.Length; index++) {
				int insertAt = document.Length;
				string padding = "\n" + new string(' ', column);
				if (firstLine + index < document.Lines.Count) {
					DocumentLine line = document.Lines[firstLine + index];
					insertAt = GetOffsetAtColumn(document, line, column);
					padding = new string(' ', Math.Max(0, column - GetColumn(document, line.StartOffset, insertAt)));
				}
				if (start < 0)
					start = offset = insertAt;
				result.Append(document.GetSubstring(offset, insertAt - offset, LineTerminator.Newline)).Append(padding).Append(parts[index]);
				offset = insertAt;
			}
			return this.ReplaceRange(start, offset - start, result.ToString(), start + result.Length, start + result.Length);
		}

		private void PaintBlockSelection(Graphics g, ISyntaxEditorRenderer renderer, int index, int y, int lineHeight) {
			int firstLine, lastLine, left, right;
			selection.GetBlock(out firstLine, out lastLine, out left, out right);
			Document document = syntaxEditor.Document;
			int start = displayLines.GetStartOffset(index);
			int lineIndex = document.Lines.IndexOf(start);
			if ((lineIndex < firstLine) || (lineIndex > lastLine) || (right <= left))
				return;
			int offset = document.Lines[lineIndex].StartOffset;
			int shift = GetColumn(document, offset, start);
			using (SolidBrush brush = new SolidBrush(hasFocus ? renderer.SelectionBackColor : renderer.InactiveSelectionBackColor))
				g.FillRectangle(brush, this.GetX(left - shift), y, (int)((right - left) * this.CharacterWidth), lineHeight);
		}

		#endregion

		#region Code blocks

		/// <summary>
		/// Selects the smallest code block that holds the selection and is larger than it: the word at the caret, the
		/// inside of the brackets around it, those brackets with their inside, an outlining node, or the whole document.
		/// </summary>
		internal void ExpandCodeBlockSelection() {
			Document document = syntaxEditor.Document;
			TextRange current = new TextRange(selection.FirstOffset, selection.LastOffset);
			TextRange best = new TextRange(0, document.Length);
			if (current.AbsoluteLength == 0)
				best = Smaller(best, document.GetWordTextRange(current.FirstOffset), current);
			for (int offset = current.FirstOffset - 1; offset >= 0; offset--) {
				if ((Brackets.IndexOf(document[offset]) % 2 != 0))
					continue;
				int match = this.FindMatchingBracket(offset, true, true);
				if (match < current.LastOffset)
					continue;
				best = Smaller(best, new TextRange(offset + 1, match), current);
				best = Smaller(best, new TextRange(offset, match + 1), current);
				break;
			}
			for (OutliningNode node = document.Outlining.RootNode.FindNodeRecursive(current.FirstOffset); (node != null) && (!node.IsRoot); node = node.ParentNode)
				best = Smaller(best, new TextRange(node.StartOffset, node.EndOffset), current);
			if (best == current)
				return;
			codeBlockSelections.Push(current);
			selection.SelectRange(best.FirstOffset, best.AbsoluteLength);
		}

		private static TextRange Smaller(TextRange best, TextRange candidate, TextRange current) {
			bool holds = (candidate.FirstOffset <= current.FirstOffset) && (candidate.LastOffset >= current.LastOffset) && (candidate != current);
			return ((holds) && (candidate.AbsoluteLength < best.AbsoluteLength)) ? candidate : best;
		}

		/// <summary>
		/// Goes back to the selection before the last <see cref="ExpandCodeBlockSelection"/>, while the selection still
		/// holds it.
		/// </summary>
		internal void ContractCodeBlockSelection() {
			while (codeBlockSelections.Count > 0) {
				TextRange previous = (TextRange)codeBlockSelections.Pop();
				if ((previous.FirstOffset >= selection.FirstOffset) && (previous.LastOffset <= selection.LastOffset)) {
					selection.SelectRange(previous.FirstOffset, previous.AbsoluteLength);
					return;
				}
			}
		}

		#endregion
	}
}
