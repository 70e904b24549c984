using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// The view features painted over and beside the text: word wrap, whitespace marks, guides, current-line and bracket
	/// highlighting, content dividers, outlining, indicators, scroll bar button links and the scroll bar hint.
	/// </summary>
	public partial class EditorView {
		private const int OutliningBoxSize = 9;
		private static readonly Color CurrentLineBackColor = Color.FromArgb(236, 243, 252);
		private static readonly Color GuideColor = Color.FromArgb(160, 160, 160);
		private static readonly Color OutliningColor = Color.Gray;

		private ArrayList verticalButtonLinks = new ArrayList();
		private ArrayList horizontalButtonLinks = new ArrayList();
		private ToolTip scrollBarHint;
		private EditPosition virtualCaret = EditPosition.Empty;

		#region Bounds

		/// <summary>
		/// Gets the bounds of the word wrap margin: with word wrap at a <see cref="SyntaxEditor.WordWrapColumnIndex"/>, the part
		/// of the view right of that column, where the glyphs of soft line breaks are drawn.
		/// </summary>
		public Rectangle WordWrapMarginBounds {
			get {
				if ((syntaxEditor.WordWrap == WordWrapType.None) || (syntaxEditor.WordWrapColumnIndex <= 0))
					return Rectangle.Empty;
				Rectangle content = this.ContentBounds;
				int textLeft = this.GetAreaBounds(3).Right;
				int left = Math.Max(textLeft, textLeft + TextPadding - horizontalScrollOffset + (int)(syntaxEditor.WordWrapColumnIndex * this.CharacterWidth));
				return (left < content.Right) ? Rectangle.FromLTRB(left, content.Top, content.Right, content.Bottom) : Rectangle.Empty;
			}
		}

		/// <summary>
		/// Places the links of the scroll bar button collections at the ends of a scroll bar's strip: the top and bottom
		/// buttons above and below the vertical scroll bar, the left and right buttons beside the horizontal one.
		/// </summary>
		/// <returns>The bounds left for the scroll bar.</returns>
		private Rectangle ArrangeButtonLinks(Rectangle strip, Orientation orientation) {
			bool vertical = (orientation == Orientation.Vertical);
			ArrayList links = vertical ? verticalButtonLinks : horizontalButtonLinks;
			links.Clear();
			int size = vertical ? strip.Width : strip.Height;
			if (size <= 0)
				return strip;
			foreach (EditorViewButtonCommand command in (vertical ? syntaxEditor.ScrollBarTopButtons : syntaxEditor.ScrollBarLeftButtons)) {
				links.Add(new EditorViewButtonLink(command, new Rectangle(strip.Location, new Size(size, size))));
				strip = vertical ? Rectangle.FromLTRB(strip.Left, strip.Top + size, strip.Right, strip.Bottom) : Rectangle.FromLTRB(strip.Left + size, strip.Top, strip.Right, strip.Bottom);
			}
			foreach (EditorViewButtonCommand command in (vertical ? syntaxEditor.ScrollBarBottomButtons : syntaxEditor.ScrollBarRightButtons)) {
				strip = vertical ? Rectangle.FromLTRB(strip.Left, strip.Top, strip.Right, strip.Bottom - size) : Rectangle.FromLTRB(strip.Left, strip.Top, strip.Right - size, strip.Bottom);
				links.Add(new EditorViewButtonLink(command, vertical ? new Rectangle(strip.Left, strip.Bottom, size, size) : new Rectangle(strip.Right, strip.Top, size, size)));
			}
			return strip;
		}

		/// <summary>
		/// Returns the scroll bar button link at a point, or <c>null</c>.
		/// </summary>
		internal EditorViewButtonLink GetButtonLinkAt(Point point) {
			foreach (EditorViewButtonLink link in verticalButtonLinks) {
				if (link.Bounds.Contains(point))
					return link;
			}
			foreach (EditorViewButtonLink link in horizontalButtonLinks) {
				if (link.Bounds.Contains(point))
					return link;
			}
			return null;
		}

		/// <summary>
		/// Returns the outlining node whose expand/collapse box in the selection margin is at a point, or <c>null</c>.
		/// </summary>
		internal OutliningNode GetOutliningNodeAt(Point point) {
			Rectangle margin = this.SelectionMarginBounds;
			if ((!margin.Contains(point)) || (displayLines.Count == 0))
				return null;
			int index = firstVisibleDisplayLineIndex + (point.Y - margin.Top) / this.DisplayLineHeight;
			if ((index >= displayLines.Count) || (!displayLines.StartsDocumentLine(index)))
				return null;
			Rectangle box = this.GetOutliningBoxBounds(margin, margin.Top + (index - firstVisibleDisplayLineIndex) * this.DisplayLineHeight);
			box.Inflate(2, 2);
			if (!box.Contains(point))
				return null;
			Document document = syntaxEditor.Document;
			return this.FindNodeStartingOnLine(document.Outlining.RootNode, document.Lines[document.Lines.IndexOf(displayLines.GetStartOffset(index))]);
		}

		/// <summary>
		/// Returns the bounds of the expand/collapse box of a display line at a y coordinate, in the middle of the selection margin.
		/// </summary>
		private Rectangle GetOutliningBoxBounds(Rectangle margin, int y) {
			return new Rectangle(margin.Left + (margin.Width - OutliningBoxSize) / 2, y + (this.DisplayLineHeight - OutliningBoxSize) / 2, OutliningBoxSize, OutliningBoxSize);
		}

		/// <summary>
		/// Returns the outermost node below a node that starts on a document line and ends on a later line.
		/// </summary>
		private OutliningNode FindNodeStartingOnLine(OutliningNode parentNode, DocumentLine line) {
			foreach (OutliningNode node in parentNode) {
				if (node.StartOffset > line.EndOffset)
					break;
				if ((node.StartOffset >= line.StartOffset) && (node.EndOffset - 1 > line.EndOffset))
					return node;
				if (node.EndOffset > line.StartOffset) {
					OutliningNode childNode = this.FindNodeStartingOnLine(node, line);
					if (childNode != null)
						return childNode;
				}
			}
			return null;
		}

		#endregion

		#region Painting

		/// <summary>
		/// Paints the back of a display line: the current line of the selected view when current-line highlighting is on.
		/// </summary>
		/// <param name="caretIndex">The index of the display line that holds the caret.</param>
		private void PaintLineBackground(Graphics g, int index, int caretIndex, int y, int lineHeight) {
			if ((syntaxEditor.CurrentLineHighlightingVisible) && (this == syntaxEditor.SelectedView) && (index == caretIndex)) {
				using (SolidBrush brush = new SolidBrush(CurrentLineBackColor))
					g.FillRectangle(brush, this.TextAreaBounds.Left, y, this.TextAreaBounds.Width, lineHeight);
			}
		}

		/// <summary>
		/// Paints a run of text that has one highlighting style, in pieces that the span indicators over it split it into; each
		/// piece takes the colors, font and adornments of the indicators over it, the layer of highest priority last.
		/// </summary>
		/// <returns>The column after the run.</returns>
		private int PaintIndicatedRun(Graphics g, HighlightingStyleResolver resolver, HighlightingStyle style, Color textBackColor, StringBuilder text, int start, int end, int column, int y, int lineHeight) {
			for (int offset = start; offset < end; ) {
				int pieceEnd = end;
				resolver.Reset(style);
				foreach (SpanIndicatorLayer layer in syntaxEditor.Document.SpanIndicatorLayers) {
					for (int index = 0; index < layer.Count; index++) {
						TextRange range = layer[index].TextRange;
						if (range.FirstOffset >= pieceEnd)
							break;
						if (range.FirstOffset > offset)
							pieceEnd = range.FirstOffset;
						else if (range.LastOffset > offset) {
							pieceEnd = Math.Min(pieceEnd, range.LastOffset);
							layer[index].ApplyHighlightingStyleColors(resolver);
							layer[index].ApplyHighlightingStyleFont(resolver);
							layer[index].ApplyHighlightingStyleAdornments(resolver);
						}
					}
				}
				column = this.PaintRun(g, resolver, textBackColor, text, offset, pieceEnd, column, y, lineHeight);
				offset = pieceEnd;
			}
			return column;
		}

		/// <summary>
		/// Paints what goes over the text of a display line: whitespace marks, indentation guides, highlighted brackets,
		/// content dividers and the box that stands for the text of a collapsed outlining node.
		/// </summary>
		private void PaintLineAdornments(Graphics g, int index, int y, int lineHeight) {
			Document document = syntaxEditor.Document;
			StringBuilder text = document.GetCoreTextBuffer();
			int start = displayLines.GetStartOffset(index);
			int end = displayLines.GetEndOffset(index);
			int width = (int)this.CharacterWidth;
			int middle = y + lineHeight / 2;
			using (Pen pen = new Pen(GuideColor))
			using (SolidBrush brush = new SolidBrush(GuideColor)) {
				int column = 0;
				int indent = -1;
				for (int offset = start; offset < end; offset++) {
					int next = GetNextColumn(document, text[offset], column);
					if ((text[offset] == ' ') && (syntaxEditor.WhitespaceSpacesVisible))
						g.FillRectangle(brush, this.GetX(column) + width / 2 - 1, middle - 1, 2, 2);
					else if ((text[offset] == '\t') && (syntaxEditor.WhitespaceTabsVisible)) {
						g.DrawLine(pen, this.GetX(column) + 2, middle, this.GetX(next) - 2, middle);
						g.DrawLines(pen, new Point[] { new Point(this.GetX(next) - 5, middle - 3), new Point(this.GetX(next) - 2, middle), new Point(this.GetX(next) - 5, middle + 3) });
					}
					if (bracketHighlighting.IsHighlighted(offset)) {
						using (SolidBrush back = new SolidBrush(Color.FromArgb(64, Color.Gray)))
							g.FillRectangle(back, this.GetX(column), y, this.GetX(next) - this.GetX(column), lineHeight - 1);
						g.DrawRectangle(pen, this.GetX(column), y, this.GetX(next) - this.GetX(column) - 1, lineHeight - 1);
					}
					if ((indent < 0) && (!char.IsWhiteSpace(text[offset])))
						indent = column;
					column = next;
				}

				// A line end mark: the soft one where the line wraps, the hard one where a document line ends
				bool softBreak = displayLines.EndsWithSoftBreak(index);
				if ((syntaxEditor.WhitespaceLineEndsVisible) && ((softBreak) || (end < document.Length)))
					g.DrawString((softBreak ? syntaxEditor.WhitespaceSoftLineEndCharacter : syntaxEditor.WhitespaceHardLineEndCharacter).ToString(), syntaxEditor.Font, brush, this.GetX(column), y + (lineHeight - syntaxEditor.Font.Height) / 2, StringFormat.GenericTypographic);

				// Indentation guides at the tab stops within the leading whitespace of a line's first display line
				if ((syntaxEditor.IndentationGuidesVisible) && (indent > 0) && (displayLines.StartsDocumentLine(index))) {
					using (Pen dotted = new Pen(GuideColor)) {
						dotted.DashStyle = DashStyle.Dot;
						for (int guide = document.TabSize; guide < indent; guide += document.TabSize)
							g.DrawLine(dotted, this.GetX(guide), y, this.GetX(guide), y + lineHeight - 1);
					}
				}

				// Content dividers above a token that divides before it and below one that divides after it
				if (syntaxEditor.ContentDividersVisible) {
					TokenCollection tokens = document.Tokens;
					for (int tokenIndex = Math.Max(0, tokens.IndexOf(start)); (tokenIndex < tokens.Count) && (tokens[tokenIndex].StartOffset < Math.Max(end, start + 1)); tokenIndex++) {
						TokenContentDividerType type = tokens[tokenIndex].ContentDividerTypeResolved;
						if ((type == TokenContentDividerType.Before) && (tokens[tokenIndex].StartOffset >= start))
							g.DrawLine(pen, this.TextAreaBounds.Left, y, this.TextAreaBounds.Right, y);
						else if ((type == TokenContentDividerType.After) && (tokens[tokenIndex].StartOffset + tokens[tokenIndex].Length <= end))
							g.DrawLine(pen, this.TextAreaBounds.Left, y + lineHeight - 1, this.TextAreaBounds.Right, y + lineHeight - 1);
					}
				}

				// A collapsed node that starts on this line is shown as a box after the line's text
				if (!softBreak) {
					OutliningNode node = this.FindCollapsedNodeOnLine(index);
					if (node != null) {
						Rectangle box = new Rectangle(this.GetX(column) + width, y + 1, 3 * width + 2, lineHeight - 3);
						g.DrawRectangle(pen, box);
						g.DrawString("...", syntaxEditor.Font, brush, box.Left + 1, y + (lineHeight - syntaxEditor.Font.Height) / 2, StringFormat.GenericTypographic);
					}
				}
			}
		}

		/// <summary>
		/// Returns the collapsed node that ends the document line of a display line, hiding the lines after it, or <c>null</c>.
		/// </summary>
		private OutliningNode FindCollapsedNodeOnLine(int index) {
			int end = displayLines.GetEndOffset(index);
			if ((index + 1 < displayLines.Count) && (displayLines.GetStartOffset(index + 1) <= end + 1))
				return null;
			OutliningNode node = syntaxEditor.Document.Outlining.RootNode;
			int lineStart = syntaxEditor.Document.Lines[syntaxEditor.Document.Lines.IndexOf(end)].StartOffset;
			while (node != null) {
				OutliningNode childNode = null;
				foreach (OutliningNode candidate in node) {
					if ((candidate.StartOffset <= end) && (candidate.EndOffset > end)) {
						if ((!candidate.Expanded) && (candidate.StartOffset >= lineStart))
							return candidate;
						childNode = candidate;
						break;
					}
				}
				node = childNode;
			}
			return null;
		}

		/// <summary>
		/// Paints what goes in the margins beside a display line: the glyphs of line indicators and of the span indicators that
		/// start on its document line, the outlining lines and expand/collapse boxes, and the word wrap glyph.
		/// </summary>
		private void PaintMarginAdornments(PaintEventArgs e, int index, int y, int lineHeight) {
			Graphics g = e.Graphics;
			Document document = syntaxEditor.Document;
			int start = displayLines.GetStartOffset(index);
			DocumentLine line = document.Lines[document.Lines.IndexOf(start)];
			bool first = displayLines.StartsDocumentLine(index);

			Rectangle margin = this.IndicatorMarginBounds;
			if ((margin.Width > 0) && (first)) {
				Rectangle glyph = new Rectangle(margin.Left, y, margin.Width, lineHeight);
				foreach (LineIndicator indicator in line.LineIndicators) {
					if (indicator.HasGlyph)
						indicator.DrawGlyph(e, glyph);
				}
				// A layer is in order of start offsets, so those that start on the line follow the last that starts before it
				foreach (SpanIndicatorLayer layer in document.SpanIndicatorLayers) {
					for (int indicatorIndex = layer.GetPreviousIndicatorIndex(line.StartOffset - 1) + 1; indicatorIndex < layer.Count; indicatorIndex++) {
						SpanIndicator indicator = layer[indicatorIndex];
						if (indicator.TextRange.FirstOffset > line.EndOffset)
							break;
						if (indicator.HasGlyph)
							indicator.DrawGlyph(e, glyph);
					}
				}
			}

			margin = this.SelectionMarginBounds;
			if (margin.Width > 0) {
				int x = margin.Left + margin.Width / 2;
				Rectangle box = this.GetOutliningBoxBounds(margin, y);
				OutliningNode node = first ? this.FindNodeStartingOnLine(document.Outlining.RootNode, line) : null;
				OutliningNode inner = document.Outlining.RootNode.FindNodeRecursive(line.StartOffset);
				while ((!inner.IsRoot) && (inner.StartOffset >= line.StartOffset))
					inner = inner.ParentNode;
				using (Pen pen = new Pen(OutliningColor)) {
					if ((!inner.IsRoot) && (node == null)) {
						bool last = (!displayLines.EndsWithSoftBreak(index)) && (inner.EndOffset - 1 <= line.EndOffset);
						g.DrawLine(pen, x, y, x, last ? y + lineHeight / 2 : y + lineHeight);
						if (last)
							g.DrawLine(pen, x, y + lineHeight / 2, margin.Right - 2, y + lineHeight / 2);
					}
					else if (node != null) {
						if (!inner.IsRoot)
							g.DrawLine(pen, x, y, x, box.Top);
						if (node.Expanded)
							g.DrawLine(pen, x, box.Bottom, x, y + lineHeight);
						g.FillRectangle(SystemBrushes.Window, box);
						g.DrawRectangle(pen, box);
						g.DrawLine(Pens.Black, box.Left + 2, box.Top + box.Height / 2, box.Right - 2, box.Top + box.Height / 2);
						if (!node.Expanded)
							g.DrawLine(Pens.Black, box.Left + box.Width / 2, box.Top + 2, box.Left + box.Width / 2, box.Bottom - 2);
					}
				}
			}

			// The word wrap glyph, a hooked arrow, in the word wrap margin or else at the right of the text area
			if ((syntaxEditor.WordWrapGlyphVisible) && (displayLines.EndsWithSoftBreak(index))) {
				Rectangle wrapMargin = this.WordWrapMarginBounds;
				int left = wrapMargin.IsEmpty ? this.TextAreaBounds.Right - (int)this.CharacterWidth : wrapMargin.Left + 1;
				int right = left + Math.Max(6, (int)this.CharacterWidth - 2);
				int middle = y + lineHeight / 2;
				using (Pen pen = new Pen(GuideColor)) {
					g.DrawLines(pen, new Point[] { new Point(left, y + 3), new Point(right, y + 3), new Point(right, middle + 2), new Point(left, middle + 2) });
					g.DrawLines(pen, new Point[] { new Point(left + 3, middle - 1), new Point(left, middle + 2), new Point(left + 3, middle + 5) });
				}
			}
		}

		/// <summary>
		/// Paints what goes over the whole view: the column guides down the text area, and the scroll bar button links.
		/// </summary>
		private void PaintViewAdornments(PaintEventArgs e) {
			Rectangle textArea = this.TextAreaBounds;
			foreach (ColumnGuide guide in syntaxEditor.ColumnGuides) {
				int x = this.GetX(guide.Column);
				if ((x >= textArea.Left) && (x < textArea.Right)) {
					using (Pen pen = new Pen(guide.Color))
						e.Graphics.DrawLine(pen, x, textArea.Top, x, textArea.Bottom - 1);
				}
			}
			foreach (IUIElement link in verticalButtonLinks)
				link.Render(e);
			foreach (IUIElement link in horizontalButtonLinks)
				link.Render(e);
		}

		#endregion

		#region Mouse

		/// <summary>
		/// Handles a press on a scroll bar button link, which raises the ViewButtonLinkClicked event, or on an outlining box,
		/// which expands or collapses its node.
		/// </summary>
		/// <returns>Whether the press was handled.</returns>
		private bool HandleFeatureMouseDown(MouseEventArgs e) {
			if (e.Button != MouseButtons.Left)
				return false;
			EditorViewButtonLink link = this.GetButtonLinkAt(e.Location);
			if (link != null) {
				syntaxEditor.OnViewButtonLinkClicked(new EditorViewButtonLinkEventArgs(this, link));
				return true;
			}
			OutliningNode node = this.GetOutliningNodeAt(e.Location);
			if (node != null) {
				node.Expanded = !node.Expanded;
				return true;
			}
			EditPosition position = this.GetVirtualPositionAt(e.Location);
			if ((position.IsEmpty) || (e.Clicks != 1) || ((Control.ModifierKeys & Keys.Shift) == Keys.Shift))
				return false;
			selection.StartOffset = (position.Line >= syntaxEditor.Document.Lines.Count) ? syntaxEditor.Document.Length : this.PositionToOffset(position);
			virtualCaret = position;
			selection.UpdateCaret(false);
			return true;
		}

		#endregion

		#region Virtual space

		/// <summary>
		/// Gets the position of the caret when it lies in virtual space, past the end of its line or below the last line, or
		/// <see cref="EditPosition.Empty"/>.
		/// </summary>
		internal EditPosition VirtualCaretPosition {
			get {
				if ((!virtualCaret.IsEmpty) && (virtualCaret.Line >= syntaxEditor.Document.Lines.Count ? syntaxEditor.VirtualSpaceAtDocumentEndEnabled : syntaxEditor.VirtualSpaceAtLineEndEnabled))
					return virtualCaret;
				return EditPosition.Empty;
			}
		}

		/// <summary>
		/// Returns the virtual space position under a location of the text area, past the end of a line when virtual space at
		/// line ends is on, or below the last line when virtual space at the document end is on; otherwise
		/// <see cref="EditPosition.Empty"/>.
		/// </summary>
		private EditPosition GetVirtualPositionAt(Point location) {
			Rectangle textArea = this.TextAreaBounds;
			if (!textArea.Contains(location))
				return EditPosition.Empty;
			int index = firstVisibleDisplayLineIndex + (location.Y - textArea.Top) / this.DisplayLineHeight;
			int column = Math.Max(0, (int)Math.Round((location.X - this.TextLeft) / this.CharacterWidth));
			DocumentLineCollection lines = syntaxEditor.Document.Lines;
			if (index >= displayLines.Count) {
				if (!syntaxEditor.VirtualSpaceAtDocumentEndEnabled)
					return EditPosition.Empty;
				return new EditPosition(lines.Count - 1 + index - displayLines.Count + 1, syntaxEditor.VirtualSpaceAtLineEndEnabled ? column : 0);
			}
			int end = displayLines.GetEndOffset(index);
			int endColumn = this.GetColumn(index, end);
			if ((!syntaxEditor.VirtualSpaceAtLineEndEnabled) || (displayLines.EndsWithSoftBreak(index)) || (column <= endColumn))
				return EditPosition.Empty;
			EditPosition position = this.OffsetToPosition(end);
			return new EditPosition(position.Line, position.Character + column - endColumn);
		}

		/// <summary>
		/// Returns how far a position lies in virtual space from the offset it is taken to: the columns past its line end, and
		/// the lines past the document end.
		/// </summary>
		private Size GetVirtualExtent(EditPosition position, int index, int offset) {
			DocumentLineCollection lines = syntaxEditor.Document.Lines;
			if (position.Line >= lines.Count)
				return new Size(position.Character - this.GetColumn(index, offset), position.Line - lines.Count + 1);
			return new Size(Math.Max(0, position.Character - (offset - lines[Math.Max(0, position.Line)].StartOffset)), 0);
		}

		/// <summary>
		/// Returns the text that fills the virtual space before the caret, so that text typed there lands where the caret is:
		/// line breaks down to its line and spaces out to its column.
		/// </summary>
		internal string GetVirtualSpaceFill() {
			EditPosition position = this.VirtualCaretPosition;
			if ((position.IsEmpty) || (!selection.IsZeroLength))
				return string.Empty;
			DocumentLineCollection lines = syntaxEditor.Document.Lines;
			if (position.Line >= lines.Count)
				return new string('\n', position.Line - lines.Count + 1) + new string(' ', position.Character);
			return new string(' ', Math.Max(0, position.Character - lines[position.Line].Length));
		}

		/// <summary>
		/// Shows the vertical scroll bar hint, the line at the top of the view, while the thumb is dragged, and hides it after.
		/// </summary>
		private void OnVerticalScrollBarScroll(object sender, ScrollEventArgs e) {
			if (!syntaxEditor.VerticalScrollBarHintEnabled)
				return;
			if (scrollBarHint == null)
				scrollBarHint = new ToolTip();
			if ((e.Type == ScrollEventType.ThumbTrack) && (e.NewValue < displayLines.Count)) {
				Document document = syntaxEditor.Document;
				string text = string.Format(syntaxEditor.VerticalScrollBarHintDefaultText, document.AutoLineNumberingBase + document.Lines.IndexOf(displayLines.GetStartOffset(e.NewValue)), document.Lines.Count);
				text = Regex.Replace(text, "<[^>]*>", string.Empty);
				Point location = syntaxEditor.PointToClient(Control.MousePosition);
				scrollBarHint.Show(text, syntaxEditor, verticalScrollBar.Left - TextRenderer.MeasureText(text, SystemFonts.DefaultFont).Width - 8, location.Y);
			}
			else if (e.Type == ScrollEventType.EndScroll)
				scrollBarHint.Hide(syntaxEditor);
		}

		#endregion
	}
}
