using System;
using System.Collections.Generic;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Holds the lines an <see cref="EditorView"/> shows, each a range of one document line. The views of one pane row
	/// share a collection. It is rebuilt from the document lines whenever the text, the outlining or the wrap width or type changes.
	/// </summary>
	public class DisplayLineCollection {
		private SyntaxEditor syntaxEditor;
		private List<int> startOffsets = new List<int>();
		private List<int> endOffsets = new List<int>();
		private int wrapWidth = int.MaxValue;
		private int maxColumnCount;
		private bool isValid;
		private WordWrapType wrapType;
		private Document document;
		private bool forPrinting;

		/// <summary>
		/// Initializes a new instance of the <c>DisplayLineCollection</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose document is shown.</param>
		/// <param name="forPrinting">Whether the lines are laid out for printing rather than for a view.</param>
		internal DisplayLineCollection(SyntaxEditor syntaxEditor, bool forPrinting) {
			this.syntaxEditor = syntaxEditor;
			this.forPrinting = forPrinting;
		}

		/// <summary>
		/// Gets the number of display lines.
		/// </summary>
		public int Count {
			get {
				this.EnsureValid();
				return startOffsets.Count;
			}
		}

		/// <summary>
		/// Gets the column at which lines wrap, or -1 to wrap at the right side of the view.
		/// </summary>
		internal int WordWrapColumnIndex {
			get { return syntaxEditor.WordWrapColumnIndex; }
		}

		/// <summary>
		/// Gets whether the lines are up to date with the editor's document and word wrap type.
		/// </summary>
		internal bool IsValid {
			get { return (isValid) && (document == syntaxEditor.Document) && (wrapType == (forPrinting ? WordWrapType.Word : syntaxEditor.WordWrap)); }
		}

		/// <summary>
		/// Gets the number of columns of the widest display line.
		/// </summary>
		internal int MaxColumnCount {
			get {
				this.EnsureValid();
				return maxColumnCount;
			}
		}

		/// <summary>
		/// Returns the offset where a display line starts.
		/// </summary>
		internal int GetStartOffset(int index) {
			this.EnsureValid();
			return startOffsets[index];
		}

		/// <summary>
		/// Returns the offset where a display line ends, before any line terminator.
		/// </summary>
		internal int GetEndOffset(int index) {
			this.EnsureValid();
			return endOffsets[index];
		}

		/// <summary>
		/// Returns the index of the display line that shows an offset.
		/// </summary>
		internal int IndexOf(int offset) {
			this.EnsureValid();
			int index = startOffsets.BinarySearch(offset);
			return Math.Max(0, (index >= 0) ? index : ~index - 1);
		}

		/// <summary>
		/// Sets the width, in pixels, at which lines wrap; <c>int.MaxValue</c> less a character turns wrapping off.
		/// </summary>
		internal void SetWrapWidth(int width) {
			if (wrapWidth != width) {
				wrapWidth = width;
				isValid = false;
			}
		}

		/// <summary>
		/// Lays the display lines out again from the document lines: the lines inside collapsed outlining nodes are left out
		/// (except when printing), and with word wrap a line longer than the wrap width is broken into several display lines.
		/// </summary>
		internal void Rebuild() {
			document = syntaxEditor.Document;
			startOffsets.Clear();
			endOffsets.Clear();
			maxColumnCount = 0;
			DocumentLineCollection lines = document.Lines;
			List<int> hidden = new List<int>();
			if (!forPrinting)
				this.AddCollapsedLines(document.Outlining.RootNode, hidden);
			wrapType = forPrinting ? WordWrapType.Word : syntaxEditor.WordWrap;
			int characterWidth = syntaxEditor.RenderingCache.CharacterWidth;
			int maxColumns = (wrapType == WordWrapType.None) ? int.MaxValue : Math.Max(1, (int)Math.Ceiling((double)wrapWidth / characterWidth));
			int hiddenIndex = 0;
			for (int lineIndex = 0; lineIndex < lines.Count; lineIndex++) {
				while ((hiddenIndex < hidden.Count) && (hidden[hiddenIndex + 1] < lineIndex))
					hiddenIndex += 2;
				if ((hiddenIndex < hidden.Count) && (lineIndex >= hidden[hiddenIndex])) {
					lineIndex = hidden[hiddenIndex + 1];
					continue;
				}
				DocumentLine line = lines[lineIndex];
				int start = line.StartOffset;
				do {
					int columns;
					int end = this.FindLineBreak(start, line.EndOffset, maxColumns, wrapType, out columns);
					startOffsets.Add(start);
					endOffsets.Add(end);
					maxColumnCount = Math.Max(maxColumnCount, columns);
					start = end;
				} while (start < line.EndOffset);
			}
			isValid = true;
		}

		/// <summary>
		/// Adds the first and last index of the document lines that each collapsed node hides: those after the line where
		/// it starts, through the line of its last character.
		/// </summary>
		private void AddCollapsedLines(OutliningNode parentNode, List<int> hidden) {
			foreach (OutliningNode node in parentNode) {
				if (node.Expanded) {
					this.AddCollapsedLines(node, hidden);
					continue;
				}
				int first = document.Lines.IndexOf(node.StartOffset) + 1;
				int last = document.Lines.IndexOf(Math.Max(node.StartOffset, node.EndOffset - 1));
				if (last >= first) {
					hidden.Add(first);
					hidden.Add(last);
				}
			}
		}

		/// <summary>
		/// Returns where the display line that starts at an offset ends: at the line end, or before the first character that
		/// does not fit in the wrap width, moved back to the start of its word or token as the wrap type asks.
		/// </summary>
		/// <param name="columns">The number of columns of the display line.</param>
		private int FindLineBreak(int start, int lineEnd, int maxColumns, WordWrapType wrapType, out int columns) {
			System.Text.StringBuilder text = document.GetCoreTextBuffer();
			int column = 0;
			for (int offset = start; offset < lineEnd; offset++) {
				int next = EditorView.GetNextColumn(document, text[offset], column);
				if ((next <= maxColumns) || (offset == start)) {
					column = next;
					continue;
				}
				int breakOffset = offset;
				if (wrapType == WordWrapType.Word) {
					while ((breakOffset > start) && (!char.IsWhiteSpace(text[breakOffset - 1])))
						breakOffset--;
				}
				else if (wrapType == WordWrapType.Token) {
					IToken token = document.Tokens.GetTokenAtOffset(offset);
					breakOffset = (token != null) ? token.StartOffset : start;
				}
				if (breakOffset <= start)
					breakOffset = offset;
				// The columns reached so far end at the offset; a break moved back to a word or token start counts again
				columns = (breakOffset == offset) ? column : EditorView.GetColumn(document, start, breakOffset);
				return breakOffset;
			}
			columns = column;
			return lineEnd;
		}

		/// <summary>
		/// Returns whether a display line ends in a soft line break, so that the next display line continues its document line.
		/// </summary>
		internal bool EndsWithSoftBreak(int index) {
			return (index + 1 < this.Count) && (startOffsets[index + 1] == endOffsets[index]);
		}

		/// <summary>
		/// Returns whether a display line is the first of its document line.
		/// </summary>
		internal bool StartsDocumentLine(int index) {
			return (index == 0) || (!this.EndsWithSoftBreak(index - 1));
		}

		private void EnsureValid() {
			if (!this.IsValid)
				this.Rebuild();
		}

		/// <summary>
		/// Updates the display lines after outlining nodes in a range were collapsed or expanded.
		/// </summary>
		public void UpdateRange(TextRange textRange) {
			isValid = false;
		}

		/// <summary>
		/// Updates the display lines of a range whose text or styles changed.
		/// </summary>
		public void RefreshRange(TextRange textRange) {
			isValid = false;
		}

		/// <summary>
		/// Updates the display lines under a span indicator that changes the font.
		/// </summary>
		public void RefreshIndicator(SpanIndicator indicator) {
			this.RefreshRange(indicator.TextRange);
		}

		/// <summary>
		/// Updates the display lines after a document modification.
		/// </summary>
		public void ApplyModification(DocumentModificationEventArgs e) {
			isValid = false;
		}
	}
}
