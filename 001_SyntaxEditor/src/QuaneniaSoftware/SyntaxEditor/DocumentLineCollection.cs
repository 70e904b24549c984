#region Imports

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the lines of a <see cref="Document"/>, split at its newline characters.
	/// </summary>
	public class DocumentLineCollection : IEnumerable {

		/// <summary>The mark color of lines changed since the last save.</summary>
		internal static readonly Color UnsavedMarkColor = Color.Yellow;
		/// <summary>The mark color of lines changed before the last save.</summary>
		internal static readonly Color SavedMarkColor = Color.LimeGreen;

		private Document document;
		private List<DocumentLine> lines = new List<DocumentLine>();

		/// <summary>
		/// Initializes a new instance of the <c>DocumentLineCollection</c> class with one empty line.
		/// </summary>
		/// <param name="document">The document that owns the lines.</param>
		public DocumentLineCollection(Document document) {
			this.document = document;
			lines.Add(new DocumentLine(document));
		}

		/// <summary>Gets the number of lines.</summary>
		public int Count => lines.Count;

		/// <summary>Gets the line at the specified index.</summary>
		public DocumentLine this[int index] => lines[index];

		/// <summary>
		/// Returns an enumerator over the lines.
		/// </summary>
		public IEnumerator GetEnumerator() => lines.GetEnumerator();

		/// <summary>
		/// Returns the index of the line that contains the offset.
		/// </summary>
		/// <param name="offset">The text offset.</param>
		/// <returns>The index of the line containing the offset; the last line for offsets past the end.</returns>
		public int IndexOf(int offset) {
			int low = 0, high = lines.Count - 1;
			while (low < high) {
				int middle = (low + high + 1) / 2;
				if (lines[middle].startOffset <= offset)
					low = middle;
				else
					high = middle - 1;
			}
			return low;
		}

		/// <summary>
		/// Updates the lines after a modification was applied to the text buffer.  The lines that the modification
		/// touches are split again; a line indicator on a removed line moves to the first remaining line.
		/// </summary>
		/// <param name="modification">The modification that was applied.</param>
		/// <param name="markLines">Whether to mark the changed lines in the selection margin.</param>
		internal void ApplyModification(DocumentModification modification, bool markLines) {
			int offset = modification.StartOffset, delta = modification.LengthDelta;
			int first = this.IndexOf(offset), last = this.IndexOf(modification.DeletedEndOffset);
			int regionStart = lines[first].startOffset, regionEnd = lines[last].endOffset + delta;

			// Find the lines of the changed region
			StringBuilder buffer = document.GetCoreTextBuffer();
			List<int> starts = new List<int>();
			starts.Add(regionStart);
			for (int i = regionStart; i < regionEnd; i++) {
				if (buffer[i] == '\n')
					starts.Add(i + 1);
			}

			// The first line object is kept; text inserted at its start pushes it, with its indicators, down
			DocumentLine keptLine = lines[first];
			int keptIndex = ((modification.DeletedText.Length == 0) && (offset == regionStart)) ? starts.Count - 1 : 0;
			for (int i = first + 1; i <= last; i++) {
				if (lines[i].lineIndicators == null)
					continue;
				foreach (LineIndicator indicator in lines[i].lineIndicators)
					indicator.Line = keptLine;
				if (keptLine.lineIndicators == null)
					keptLine.lineIndicators = new List<LineIndicator>();
				keptLine.lineIndicators.AddRange(lines[i].lineIndicators);
			}
			List<DocumentLine> newLines = new List<DocumentLine>();
			for (int i = 0; i < starts.Count; i++) {
				DocumentLine line = (i == keptIndex) ? keptLine : new DocumentLine(document);
				line.startOffset = starts[i];
				line.endOffset = (i + 1 < starts.Count) ? starts[i + 1] - 1 : regionEnd;
				if (markLines)
					line.SelectionMarginMarkColor = UnsavedMarkColor;
				newLines.Add(line);
			}
			lines.RemoveRange(first, last - first + 1);
			lines.InsertRange(first, newLines);

			// Shift the following lines
			for (int i = first + newLines.Count; i < lines.Count; i++) {
				lines[i].startOffset += delta;
				lines[i].endOffset += delta;
			}
		}

	}
}
