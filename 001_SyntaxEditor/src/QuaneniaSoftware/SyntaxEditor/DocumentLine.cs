#region Imports

using System;
using System.Collections.Generic;
using System.Drawing;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a line of a <see cref="Document"/>.
	/// </summary>
	public class DocumentLine {

		private static readonly LineIndicator[] noIndicators = new LineIndicator[0];

		private Document document;
		internal int startOffset;
		internal int endOffset;
		internal List<LineIndicator> lineIndicators;
		private Color selectionMarginMarkColor = Color.Empty;

		/// <summary>
		/// Initializes a new instance of the <c>DocumentLine</c> class.
		/// </summary>
		/// <param name="document">The document that owns the line.</param>
		internal DocumentLine(Document document) {
			this.document = document;
		}

		/// <summary>
		/// Determines whether the line contains the offset; the offset of the line end counts as within the line.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns><c>true</c> if the offset is within the line; otherwise, <c>false</c>.</returns>
		public bool Contains(int offset) => (offset >= startOffset) && (offset <= endOffset);

		/// <summary>Gets the offset of the end of the line, before its line terminator.</summary>
		public int EndOffset => endOffset;

		/// <summary>Gets the number of characters in the line, without its line terminator.</summary>
		public int Length => endOffset - startOffset;

		/// <summary>Gets the line indicators on the line.</summary>
		public IList<LineIndicator> LineIndicators => (lineIndicators != null) ? (IList<LineIndicator>)lineIndicators.AsReadOnly() : noIndicators;

		/// <summary>Gets or sets the color of the mark in the selection margin; <see cref="Color.Empty"/> for none.</summary>
		public Color SelectionMarginMarkColor {
			get => selectionMarginMarkColor;
			set => selectionMarginMarkColor = value;
		}

		/// <summary>Gets the offset of the start of the line.</summary>
		public int StartOffset => startOffset;

		/// <summary>Gets the text of the line, without its line terminator.</summary>
		public string Text => document.GetSubstring(startOffset, this.Length, LineTerminator.Newline);

	}
}
