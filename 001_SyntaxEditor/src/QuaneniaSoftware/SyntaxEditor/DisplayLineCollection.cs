using System;
using System.Collections.Generic;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Holds the lines an <see cref="EditorView"/> shows, each a range of one document line. The views of one pane row
	/// share a collection. It is rebuilt from the document lines whenever the text, the outlining or the wrap width changes.
	/// </summary>
	public class DisplayLineCollection {
		private SyntaxEditor syntaxEditor;
		private List<int> startOffsets = new List<int>();
		private List<int> endOffsets = new List<int>();
		private int wrapWidth = int.MaxValue;
		private int maxColumnCount;
		private bool isValid;
		private Document document;

		/// <summary>
		/// Initializes a new instance of the <c>DisplayLineCollection</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose document is shown.</param>
		/// <param name="forPrinting">Whether the lines are laid out for printing rather than for a view.</param>
		internal DisplayLineCollection(SyntaxEditor syntaxEditor, bool forPrinting) {
			this.syntaxEditor = syntaxEditor;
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
		/// Gets whether the lines are up to date with the editor's document.
		/// </summary>
		internal bool IsValid {
			get { return (isValid) && (document == syntaxEditor.Document); }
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
		/// Lays the display lines out again from the document lines.
		/// </summary>
		internal void Rebuild() {
			document = syntaxEditor.Document;
			startOffsets.Clear();
			endOffsets.Clear();
			maxColumnCount = 0;
			foreach (DocumentLine line in document.Lines) {
				startOffsets.Add(line.StartOffset);
				endOffsets.Add(line.EndOffset);
				maxColumnCount = Math.Max(maxColumnCount, EditorView.GetColumn(document, line.StartOffset, line.EndOffset));
			}
			isValid = true;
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
