using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>
	/// Opens a new line above the caret's line (CTRL+ENTER), with the same indentation unless the
	/// <see cref="SyntaxEditor.IndentType"/> is <c>None</c>, and moves the caret there.
	/// </summary>
	public class OpenLineAboveCommand : EditCommand {
		/// <summary>
		/// Opens a line above the caret of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			DocumentLine line = view.SyntaxEditor.Document.Lines[view.CaretLineIndex];
			string indent = GetIndent(view, line);
			int caret = line.StartOffset + indent.Length;
			view.ReplaceRange(line.StartOffset, 0, indent + "\n", caret, caret);
		}

		/// <summary>
		/// Returns the leading whitespace of a line, or nothing when the <see cref="SyntaxEditor.IndentType"/> is <c>None</c>.
		/// </summary>
		internal static string GetIndent(EditorView view, DocumentLine line) {
			if (view.SyntaxEditor.IndentType == IndentType.None)
				return string.Empty;
			Document document = view.SyntaxEditor.Document;
			int end = EditorView.SkipBlanks(document, line.StartOffset, line.EndOffset);
			return document.GetSubstring(line.StartOffset, end - line.StartOffset);
		}
	}

	/// <summary>
	/// Opens a new line below the caret's line (CTRL+SHIFT+ENTER), with the same indentation unless the
	/// <see cref="SyntaxEditor.IndentType"/> is <c>None</c>, and moves the caret there.
	/// </summary>
	public class OpenLineBelowCommand : EditCommand {
		/// <summary>
		/// Opens a line below the caret of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			DocumentLine line = view.SyntaxEditor.Document.Lines[view.CaretLineIndex];
			string text = "\n" + OpenLineAboveCommand.GetIndent(view, line);
			view.ReplaceRange(line.EndOffset, 0, text, line.EndOffset + text.Length, line.EndOffset + text.Length);
		}
	}

	/// <summary>
	/// Deletes the lines the selection touches, or the caret's line (CTRL+SHIFT+L).
	/// </summary>
	public class DeleteLineCommand : EditCommand {
		/// <summary>
		/// Deletes the selected lines of a view.
		/// </summary>
		public override void Execute(EditorView view) {
			DocumentLineCollection lines = view.SyntaxEditor.Document.Lines;
			int firstLine, lastLine;
			view.GetSelectedLines(out firstLine, out lastLine);
			TextRange range = view.GetLinesTextRange(firstLine, lastLine);
			// The last line of the document has no terminator, so the one of the line above goes with it
			if ((lastLine + 1 == lines.Count) && (firstLine > 0))
				range = new TextRange(lines[firstLine - 1].EndOffset, range.LastOffset);
			view.ReplaceRange(range.FirstOffset, range.AbsoluteLength, string.Empty, range.FirstOffset, range.FirstOffset);
		}
	}

	/// <summary>
	/// Deletes the selection or, with nothing selected, the text from the caret to the start of the next word (CTRL+DELETE).
	/// </summary>
	public class DeleteToNextWordCommand : EditCommand {
		/// <summary>
		/// Deletes forwards by a word in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			int caret = view.Selection.EndOffset;
			if (!view.Selection.IsZeroLength)
				view.DeleteSelectedText(DocumentModificationType.Typing);
			else
				view.ReplaceRange(caret, EditorView.FindNextWord(view.SyntaxEditor.Document, caret) - caret, string.Empty, caret, caret);
		}
	}

	/// <summary>
	/// Deletes the selection or, with nothing selected, the text from the start of the previous word to the caret
	/// (CTRL+BACKSPACE).
	/// </summary>
	public class BackspaceToPreviousWordCommand : EditCommand {
		/// <summary>
		/// Deletes backwards by a word in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			if (!view.Selection.IsZeroLength) {
				view.DeleteSelectedText(DocumentModificationType.Typing);
				return;
			}
			int caret = view.Selection.EndOffset;
			int start = EditorView.FindPreviousWord(view.SyntaxEditor.Document, caret);
			view.ReplaceRange(start, caret - start, string.Empty, start, start);
		}
	}

	/// <summary>
	/// Indents the lines the selection touches by a tab, or by a tab size of spaces when the document converts tabs to
	/// spaces (TAB). The TAB key reaches the editor only when <see cref="SyntaxEditor.AcceptsTab"/> is set.
	/// </summary>
	public class IndentCommand : EditCommand {
		private bool typeTabInLine;

		/// <summary>
		/// Initializes a new instance of the <c>IndentCommand</c> class.
		/// </summary>
		/// <param name="typeTabInLine">Whether a selection within one line is replaced by a tab, as typing it would, rather
		/// than the line being indented.</param>
		public IndentCommand(bool typeTabInLine) {
			this.typeTabInLine = typeTabInLine;
		}

		/// <summary>
		/// Indents in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			Document document = view.SyntaxEditor.Document;
			Selection selection = view.Selection;
			int firstLine, lastLine;
			view.GetSelectedLines(out firstLine, out lastLine);
			if ((typeTabInLine) && (firstLine == lastLine) && (selection.Mode != SelectionModes.Block)) {
				int column = EditorView.GetColumn(document, document.Lines[firstLine].StartOffset, selection.FirstOffset);
				string tab = document.AutoConvertTabsToSpaces ? new string(' ', document.TabSize - column % document.TabSize) : "\t";
				view.ReplaceSelectedText(DocumentModificationType.Typing, tab, EditorView.EditOptions);
				return;
			}
			string indent = document.AutoConvertTabsToSpaces ? new string(' ', document.TabSize) : "\t";
			view.EditLines(firstLine, lastLine, delegate(string line) { return (line.Length > 0) ? indent + line : line; });
		}
	}

	/// <summary>
	/// Takes one level of indentation (a tab, or up to a tab size of spaces) off the lines the selection touches
	/// (SHIFT+TAB).
	/// </summary>
	public class OutdentCommand : EditCommand {
		private bool typeTabInLine;

		/// <summary>
		/// Initializes a new instance of the <c>OutdentCommand</c> class.
		/// </summary>
		/// <param name="typeTabInLine">Whether, with the caret after blanks and nothing selected, the blanks back to the
		/// previous tab stop are removed, undoing a typed tab, rather than the line being outdented.</param>
		public OutdentCommand(bool typeTabInLine) {
			this.typeTabInLine = typeTabInLine;
		}

		/// <summary>
		/// Outdents in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			Document document = view.SyntaxEditor.Document;
			Selection selection = view.Selection;
			int tabSize = document.TabSize;
			int firstLine, lastLine;
			view.GetSelectedLines(out firstLine, out lastLine);
			if ((typeTabInLine) && (selection.IsZeroLength)) {
				int lineStart = document.Lines[firstLine].StartOffset;
				int caret = selection.EndOffset;
				int stop = Math.Max(0, (EditorView.GetColumn(document, lineStart, caret) - 1) / tabSize * tabSize);
				int start = caret;
				while ((start > lineStart) && ((document[start - 1] == ' ') || (document[start - 1] == '\t')) && (EditorView.GetColumn(document, lineStart, start - 1) >= stop))
					start--;
				if ((start < caret) && (start > lineStart)) {
					view.ReplaceRange(start, caret - start, string.Empty, start, start);
					return;
				}
			}
			view.EditLines(firstLine, lastLine, delegate(string line) {
				int count = 0;
				while ((count < line.Length) && (count < tabSize) && (line[count] == ' '))
					count++;
				if ((count < line.Length) && (count < tabSize) && (line[count] == '\t'))
					count++;
				return line.Substring(count);
			});
		}
	}

	/// <summary>
	/// Changes the selected text, or the character after the caret, to upper or lower case (CTRL+SHIFT+U, CTRL+U).
	/// </summary>
	public class ChangeCharacterCasingCommand : EditCommand {
		private CharacterCasing casing;

		/// <summary>
		/// Initializes a new instance of the <c>ChangeCharacterCasingCommand</c> class.
		/// </summary>
		/// <param name="casing">The <see cref="CharacterCasing"/> to change the text to.</param>
		public ChangeCharacterCasingCommand(CharacterCasing casing) {
			this.casing = casing;
		}

		/// <summary>
		/// Changes the casing in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			Document document = view.SyntaxEditor.Document;
			Selection selection = view.Selection;
			Converter<string, string> convert = delegate(string text) {
				return (casing == CharacterCasing.Upper) ? text.ToUpper() : ((casing == CharacterCasing.Lower) ? text.ToLower() : text);
			};
			if (selection.Mode == SelectionModes.Block)
				view.ReplaceBlock(DocumentModificationType.Typing, string.Empty, convert, EditorView.EditOptions);
			else if (!selection.IsZeroLength)
				view.ReplaceRange(selection.FirstOffset, selection.Length, convert(document.GetSubstring(selection.FirstOffset, selection.Length, LineTerminator.Newline)), selection.StartOffset, selection.EndOffset);
			else if ((selection.EndOffset < document.Length) && (document[selection.EndOffset] != '\n'))
				view.ReplaceRange(selection.EndOffset, 1, convert(document[selection.EndOffset].ToString()), selection.EndOffset + 1, selection.EndOffset + 1);
		}
	}

	/// <summary>
	/// Swaps the characters on each side of the caret, or the two before it at the end of a line, and moves the caret after
	/// them (CTRL+T).
	/// </summary>
	public class TransposeCharactersCommand : EditCommand {
		/// <summary>
		/// Transposes characters in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			Document document = view.SyntaxEditor.Document;
			DocumentLine line = document.Lines[view.CaretLineIndex];
			int offset = (view.Selection.EndOffset == line.EndOffset) ? line.EndOffset - 2 : view.Selection.EndOffset - 1;
			if (offset >= line.StartOffset)
				view.ReplaceRange(offset, 2, document[offset + 1].ToString() + document[offset], offset + 2, offset + 2);
		}
	}

	/// <summary>
	/// Swaps the word at or before the caret with the next word on the same line, and moves the caret after them
	/// (CTRL+SHIFT+T).
	/// </summary>
	public class TransposeWordsCommand : EditCommand {
		/// <summary>
		/// Transposes words in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			Document document = view.SyntaxEditor.Document;
			int offset = view.Selection.EndOffset;
			if ((offset >= document.Length) || (Char.IsWhiteSpace(document[offset])))
				offset = EditorView.FindPreviousWord(document, offset);
			TextRange first = document.GetWordTextRange(offset);
			TextRange second = document.GetWordTextRange(EditorView.FindNextWord(document, first.LastOffset));
			if ((first.AbsoluteLength == 0) || (second.AbsoluteLength == 0) || (second.FirstOffset <= first.FirstOffset) || (Char.IsWhiteSpace(document[second.FirstOffset])))
				return;
			string between = document.GetSubstring(first.LastOffset, second.FirstOffset - first.LastOffset, LineTerminator.Newline);
			if (between.IndexOf('\n') >= 0)
				return;
			string text = document.GetSubstring(second, LineTerminator.Newline) + between + document.GetSubstring(first, LineTerminator.Newline);
			view.ReplaceRange(first.FirstOffset, second.LastOffset - first.FirstOffset, text, second.LastOffset, second.LastOffset);
		}
	}

	/// <summary>
	/// Swaps the caret's line with the line below it, and moves the caret down with its line (ALT+SHIFT+CTRL+T).
	/// </summary>
	public class TransposeLinesCommand : EditCommand {
		/// <summary>
		/// Transposes lines in a view.
		/// </summary>
		public override void Execute(EditorView view) {
			Document document = view.SyntaxEditor.Document;
			int lineIndex = view.CaretLineIndex;
			if (lineIndex + 1 >= document.Lines.Count)
				return;
			DocumentLine line = document.Lines[lineIndex];
			DocumentLine next = document.Lines[lineIndex + 1];
			string text = next.Text + "\n" + line.Text;
			int caret = view.Selection.EndOffset + next.Length + 1;
			view.ReplaceRange(line.StartOffset, next.EndOffset - line.StartOffset, text, caret, caret);
		}
	}

	/// <summary>
	/// Switches between insert and overwrite mode (INSERT).
	/// </summary>
	public class ToggleOverwriteModeCommand : EditCommand {
		/// <summary>
		/// Toggles the overwrite mode of the view's editor.
		/// </summary>
		public override void Execute(EditorView view) {
			view.SyntaxEditor.OverwriteMode = !view.SyntaxEditor.OverwriteMode;
		}
	}
}
