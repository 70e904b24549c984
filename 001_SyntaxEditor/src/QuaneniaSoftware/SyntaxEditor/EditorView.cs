using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor.Commands;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents one pane of a <see cref="SyntaxEditor"/>. It paints the document with its margins, scrolls with its scroll
	/// bars, holds a <see cref="Selection"/>, and turns mouse input and edit commands into changes of the document.
	/// </summary>
	/// <remarks>
	/// From left to right a view shows the indicator, line number, user and selection margins, then the text area, with the
	/// vertical scroll bar on the right and the horizontal one below. Text is laid out in columns of the editor's character
	/// width, with tabs up to the next tab stop of the document.
	/// </remarks>
	public partial class EditorView : IUIElement, IDisposable {
		private const int TextPadding = 2;

		private SyntaxEditor syntaxEditor;
		private DisplayLineCollection displayLines;
		private Selection selection;
		private BracketHighlighting bracketHighlighting;
		private ScrollBarBlockElement scrollBarBlock;
		private QuaneniaSoftware.WinUICore.ScrollBar horizontalScrollBar;
		private QuaneniaSoftware.WinUICore.ScrollBar verticalScrollBar;
		private bool showHorizontalScrollBar;
		private bool showVerticalScrollBar;
		private bool updatingScrollBars;
		private Rectangle bounds;
		private int firstVisibleDisplayLineIndex;
		private int horizontalScrollOffset;
		private int preferredX = -1;
		private bool hasFocus;
		private bool isDropSite;
		private bool isSelecting;
		private bool isDragPending;
		private Point mouseDownLocation;

		/// <summary>
		/// Initializes a new instance of the <c>EditorView</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> that owns the view.</param>
		/// <param name="position">The pane the view occupies.</param>
		public EditorView(SyntaxEditor syntaxEditor, EditorViewDefaults position) {
			this.syntaxEditor = syntaxEditor;
			selection = new Selection(this);
			bracketHighlighting = new BracketHighlighting(this);
			scrollBarBlock = new ScrollBarBlockElement(this);
			horizontalScrollBar = syntaxEditor.GetScrollBar(position, Orientation.Horizontal);
			verticalScrollBar = syntaxEditor.GetScrollBar(position, Orientation.Vertical);
			horizontalScrollBar.ValueChanged += new EventHandler(this.OnScrollBarValueChanged);
			verticalScrollBar.ValueChanged += new EventHandler(this.OnScrollBarValueChanged);
			verticalScrollBar.Scroll += new ScrollEventHandler(this.OnVerticalScrollBarScroll);
		}

		#region Properties

		/// <summary>
		/// Gets the <see cref="SyntaxEditor"/> that owns the view.
		/// </summary>
		public SyntaxEditor SyntaxEditor {
			get { return syntaxEditor; }
		}

		/// <summary>
		/// Gets the selection of the view.
		/// </summary>
		public Selection Selection {
			get { return selection; }
		}

		/// <summary>
		/// Gets the bracket highlighting of the view.
		/// </summary>
		public BracketHighlighting BracketHighlighting {
			get { return bracketHighlighting; }
		}

		/// <summary>
		/// Gets the bounds of the view, in client coordinates of the editor.
		/// </summary>
		public Rectangle Bounds {
			get { return bounds; }
		}

		/// <summary>
		/// Gets the lines the view shows.
		/// </summary>
		public DisplayLineCollection DisplayLines {
			get { return displayLines; }
		}

		/// <summary>
		/// Gets the height of a display line, in pixels.
		/// </summary>
		public int DisplayLineHeight {
			get { return Math.Max(syntaxEditor.MinimumDisplayLineHeight, syntaxEditor.RenderingCache.LineHeight); }
		}

		/// <summary>
		/// Gets or sets the index of the display line at the top of the view.
		/// </summary>
		public int FirstVisibleDisplayLineIndex {
			get { return firstVisibleDisplayLineIndex; }
			set {
				value = Math.Max(0, Math.Min(this.VerticalScrollBarMaximum, value));
				if (firstVisibleDisplayLineIndex == value)
					return;
				firstVisibleDisplayLineIndex = value;
				this.UpdateScrollBars(false, true);
				this.InvalidateArea(bounds);
				selection.UpdateCaret(false);
				syntaxEditor.HandleViewVerticalScroll(new EditorViewEventArgs(this));
			}
		}

		/// <summary>
		/// Gets the highest index the top display line may take.
		/// </summary>
		public int VerticalScrollBarMaximum {
			get { return Math.Max(0, displayLines.Count - (syntaxEditor.ScrollPastDocumentEnd ? 1 : this.VisibleDisplayLineCount)); }
		}

		/// <summary>
		/// Gets whether the view has the focus.
		/// </summary>
		public bool HasFocus {
			get { return hasFocus; }
		}

		/// <summary>
		/// Sets whether text is being dragged over the view, which shows the caret at the drop position.
		/// </summary>
		public bool IsDropSite {
			set {
				isDropSite = value;
				this.InvalidateArea(syntaxEditor.Caret.Bounds);
			}
		}

		/// <summary>
		/// Gets the selected text, with CR LF line terminators.
		/// </summary>
		public string SelectedText {
			get { return (selection.Mode == SelectionModes.Block) ? this.GetBlockText() : syntaxEditor.Document.GetSubstring(selection.FirstOffset, selection.Length); }
		}

		/// <summary>
		/// Gets whether the clipboard holds text that may be pasted at the selection.
		/// </summary>
		public bool CanPaste {
			get { return (!selection.IsReadOnly) && (Clipboard.ContainsText()); }
		}

		/// <summary>
		/// Gets whether the selection, or the character after the caret, may be deleted.
		/// </summary>
		public bool CanDelete {
			get { return (!selection.IsReadOnly) && ((!selection.IsZeroLength) || (selection.EndOffset < syntaxEditor.Document.Length)); }
		}

		/// <summary>
		/// Gets the bounds of the indicator margin.
		/// </summary>
		public Rectangle IndicatorMarginBounds {
			get { return this.GetAreaBounds(0); }
		}

		/// <summary>
		/// Gets the bounds of the line number margin.
		/// </summary>
		public Rectangle LineNumberMarginBounds {
			get { return this.GetAreaBounds(1); }
		}

		/// <summary>
		/// Gets the bounds of the user margin.
		/// </summary>
		public Rectangle UserMarginBounds {
			get { return this.GetAreaBounds(2); }
		}

		/// <summary>
		/// Gets the bounds of the selection margin.
		/// </summary>
		public Rectangle SelectionMarginBounds {
			get { return this.GetAreaBounds(3); }
		}

		/// <summary>
		/// Gets the bounds of the text area.
		/// </summary>
		public Rectangle TextAreaBounds {
			get { return this.GetAreaBounds(4); }
		}

		private Rectangle ContentBounds {
			get {
				return new Rectangle(bounds.Left, bounds.Top,
					Math.Max(0, bounds.Width - (showVerticalScrollBar ? SystemInformation.VerticalScrollBarWidth : 0)),
					Math.Max(0, bounds.Height - (showHorizontalScrollBar ? SystemInformation.HorizontalScrollBarHeight : 0)));
			}
		}

		private int VisibleDisplayLineCount {
			get { return Math.Max(1, this.TextAreaBounds.Height / this.DisplayLineHeight); }
		}

		private float CharacterWidth {
			get { return syntaxEditor.RenderingCache.ExactCharacterWidth; }
		}

		private int TextLeft {
			get { return this.TextAreaBounds.Left + TextPadding - horizontalScrollOffset; }
		}

		#endregion

		#region Layout and scrolling

		/// <summary>
		/// Places the view, with its scroll bars, at new bounds.
		/// </summary>
		public void Arrange(Rectangle bounds) {
			this.bounds = bounds;
			this.UpdateScrollBars(true, true);
			this.InvalidateArea(bounds);
		}

		/// <summary>
		/// Sets the display lines the view shows.
		/// </summary>
		public void SetDisplayLines(DisplayLineCollection displayLines) {
			this.displayLines = displayLines;
		}

		/// <summary>
		/// Shows or hides the scroll bars as the editor's <see cref="SyntaxEditor.ScrollBarType"/> asks.
		/// </summary>
		public void UpdateScrollBarType() {
			this.UpdateScrollBars(true, true);
		}

		/// <summary>
		/// Shows, places and sets the ranges of the scroll bars.
		/// </summary>
		/// <param name="horizontal">Whether to set the range of the horizontal scroll bar.</param>
		/// <param name="vertical">Whether to set the range of the vertical scroll bar.</param>
		public void UpdateScrollBars(bool horizontal, bool vertical) {
			if (updatingScrollBars)
				return;
			updatingScrollBars = true;
			try {
				int textWidth = (int)(displayLines.MaxColumnCount * this.CharacterWidth) + 2 * TextPadding;
				showVerticalScrollBar = this.IsScrollBarShown(Orientation.Vertical, displayLines.Count > this.VisibleDisplayLineCount);
				showHorizontalScrollBar = this.IsScrollBarShown(Orientation.Horizontal, textWidth > this.TextAreaBounds.Width);
				Rectangle content = this.ContentBounds;
				verticalScrollBar.Bounds = this.ArrangeButtonLinks(new Rectangle(content.Right, content.Top, bounds.Right - content.Right, content.Height), Orientation.Vertical);
				verticalScrollBar.Visible = showVerticalScrollBar;
				horizontalScrollBar.Bounds = this.ArrangeButtonLinks(new Rectangle(content.Left, content.Bottom, content.Width, bounds.Bottom - content.Bottom), Orientation.Horizontal);
				horizontalScrollBar.Visible = showHorizontalScrollBar;
				if (vertical) {
					// A document that shrank may leave the top line past the last one the view can scroll to
					firstVisibleDisplayLineIndex = Math.Min(firstVisibleDisplayLineIndex, this.VerticalScrollBarMaximum);
					int visible = this.VisibleDisplayLineCount;
					verticalScrollBar.LargeChange = visible;
					verticalScrollBar.Maximum = this.VerticalScrollBarMaximum + visible - 1;
					verticalScrollBar.Value = firstVisibleDisplayLineIndex;
				}
				if (horizontal) {
					int columnWidth = Math.Max(1, (int)this.CharacterWidth);
					int visible = Math.Max(1, this.TextAreaBounds.Width / columnWidth);
					horizontalScrollBar.LargeChange = visible;
					horizontalScrollBar.Maximum = Math.Max(visible - 1, textWidth / columnWidth);
					horizontalScrollBar.Value = horizontalScrollOffset / columnWidth;
				}
			}
			finally {
				updatingScrollBars = false;
			}
		}

		private bool IsScrollBarShown(Orientation orientation, bool needed) {
			switch (syntaxEditor.ScrollBarType) {
				case ScrollBarType.ForcedBoth:
					return true;
				case ScrollBarType.Both:
					return needed;
				case ScrollBarType.ForcedHorizontal:
					return (orientation == Orientation.Horizontal);
				case ScrollBarType.ForcedVertical:
					return (orientation == Orientation.Vertical);
				case ScrollBarType.Horizontal:
					return (orientation == Orientation.Horizontal) && needed;
				case ScrollBarType.Vertical:
					return (orientation == Orientation.Vertical) && needed;
				default:
					return false;
			}
		}

		private void OnScrollBarValueChanged(object sender, EventArgs e) {
			if (updatingScrollBars)
				return;
			if (sender == verticalScrollBar)
				this.FirstVisibleDisplayLineIndex = verticalScrollBar.Value;
			else
				this.SetHorizontalScrollOffset(horizontalScrollBar.Value * Math.Max(1, (int)this.CharacterWidth));
		}

		private void SetHorizontalScrollOffset(int offset) {
			offset = Math.Max(0, offset);
			if (horizontalScrollOffset == offset)
				return;
			horizontalScrollOffset = offset;
			this.UpdateScrollBars(true, false);
			this.InvalidateArea(bounds);
			selection.UpdateCaret(false);
			syntaxEditor.HandleViewHorizontalScroll(new EditorViewEventArgs(this));
		}

		/// <summary>
		/// Scrolls the view so that the caret is visible.
		/// </summary>
		public void ScrollToCaret() {
			int index = displayLines.IndexOf(selection.EndOffset);
			int visible = this.VisibleDisplayLineCount;
			if (index < firstVisibleDisplayLineIndex)
				this.FirstVisibleDisplayLineIndex = index;
			else if (index >= firstVisibleDisplayLineIndex + visible)
				this.FirstVisibleDisplayLineIndex = index - visible + 1;

			int x = (int)(this.GetColumn(index, selection.EndOffset) * this.CharacterWidth);
			int width = this.TextAreaBounds.Width - 2 * TextPadding;
			if (x < horizontalScrollOffset)
				this.SetHorizontalScrollOffset(x - width / 4);
			else if (x + this.CharacterWidth > horizontalScrollOffset + width)
				this.SetHorizontalScrollOffset(x + (int)this.CharacterWidth - width + width / 4);
		}

		/// <summary>
		/// Places the caret again, as the lines may have moved, and scrolls it into view at once.
		/// </summary>
		public void EnsureCaretVisibleNow() {
			selection.UpdateCaret(true);
		}

		/// <summary>
		/// Scrolls by a line when text is dragged near an edge of the text area.
		/// </summary>
		/// <param name="location">The drag location, in client coordinates.</param>
		public void HandleDragScroll(Point location) {
			Rectangle textArea = this.TextAreaBounds;
			if (location.Y < textArea.Top + this.DisplayLineHeight)
				this.FirstVisibleDisplayLineIndex--;
			else if (location.Y > textArea.Bottom - this.DisplayLineHeight)
				this.FirstVisibleDisplayLineIndex++;
		}

		/// <summary>
		/// Repaints an area of the view.
		/// </summary>
		public void InvalidateArea(Rectangle area) {
			area.Intersect(bounds);
			if (!area.IsEmpty)
				syntaxEditor.Invalidate(area);
		}

		/// <summary>
		/// Paints the areas the view has marked for repainting at once.
		/// </summary>
		public void FlushPendingRepaint() {
			syntaxEditor.Update();
		}

		private Rectangle GetAreaBounds(int area) {
			Rectangle content = this.ContentBounds;
			int left = content.Left;
			for (int index = 0; index < area; index++)
				left += this.GetMarginWidth(index);
			left = Math.Min(left, content.Right);
			Rectangle wordWrapMargin = (area == 4) ? this.WordWrapMarginBounds : Rectangle.Empty;
			int right = (!wordWrapMargin.IsEmpty) ? wordWrapMargin.Left : content.Right;
			int width = (area < 4) ? Math.Min(this.GetMarginWidth(area), content.Right - left) : right - left;
			return new Rectangle(left, content.Top, width, content.Height);
		}

		private int GetMarginWidth(int area) {
			switch (area) {
				case 0:
					return syntaxEditor.IndicatorMarginVisible ? syntaxEditor.IndicatorMarginWidth : 0;
				case 1:
					if (!syntaxEditor.LineNumberMarginVisible)
						return 0;
					Document document = syntaxEditor.Document;
					int digits = (document.AutoLineNumberingBase + document.Lines.Count - 1).ToString().Length;
					return Math.Max(syntaxEditor.LineNumberMarginWidth, (int)(digits * syntaxEditor.RenderingCache.GetDigitWidth(syntaxEditor.LineNumberMarginFont)) + 2 * TextPadding + 4);
				case 2:
					return syntaxEditor.UserMarginVisible ? syntaxEditor.UserMarginWidth : 0;
				default:
					return syntaxEditor.SelectionMarginWidth;
			}
		}

		#endregion

		#region Positions

		/// <summary>
		/// Returns the column of an offset within its display line, with tabs taken to their tab stops.
		/// </summary>
		internal static int GetColumn(Document document, int lineStartOffset, int offset) {
			StringBuilder text = document.GetCoreTextBuffer();
			int column = 0;
			for (int index = lineStartOffset; index < offset; index++)
				column = GetNextColumn(document, text[index], column);
			return column;
		}

		/// <summary>
		/// Returns the column after a character that stands at a column: a tab reaches the next tab stop.
		/// </summary>
		internal static int GetNextColumn(Document document, char character, int column) {
			return (character == '\t') ? (column / document.TabSize + 1) * document.TabSize : column + 1;
		}

		private int GetColumn(int displayLineIndex, int offset) {
			return GetColumn(syntaxEditor.Document, displayLines.GetStartOffset(displayLineIndex), offset);
		}

		/// <summary>
		/// Returns the position of an offset.
		/// </summary>
		internal EditPosition OffsetToPosition(int offset) {
			DocumentLineCollection lines = syntaxEditor.Document.Lines;
			int line = lines.IndexOf(offset);
			return new EditPosition(line, offset - lines[line].StartOffset);
		}

		/// <summary>
		/// Returns the offset of a position; a position past the end of its line gives the end of the line.
		/// </summary>
		internal int PositionToOffset(EditPosition position) {
			DocumentLineCollection lines = syntaxEditor.Document.Lines;
			DocumentLine line = lines[Math.Max(0, Math.Min(lines.Count - 1, position.Line))];
			return line.StartOffset + Math.Max(0, Math.Min(line.Length, position.Character));
		}

		/// <summary>
		/// Returns whether a position lies in virtual space: past the end of its line or, with <paramref name="documentEnd"/>,
		/// past the last line.
		/// </summary>
		public bool IsEditPositionVirtual(EditPosition position, bool documentEnd) {
			DocumentLineCollection lines = syntaxEditor.Document.Lines;
			if (documentEnd)
				return position.Line >= lines.Count;
			return (position.Line < lines.Count) && (position.Character > lines[position.Line].Length);
		}

		/// <summary>
		/// Returns the position under a location of the view.
		/// </summary>
		/// <param name="location">The location, in client coordinates.</param>
		/// <param name="algorithm">With <c>BestFit</c>, the nearest character boundary; otherwise the character under the location.</param>
		public EditPosition LocationToPosition(Point location, LocationToPositionAlgorithm algorithm) {
			return this.OffsetToPosition(this.LocationToOffset(location, algorithm == LocationToPositionAlgorithm.BestFit));
		}

		private int LocationToOffset(Point location, bool bestFit) {
			int index = firstVisibleDisplayLineIndex + (int)Math.Floor((double)(location.Y - this.TextAreaBounds.Top) / this.DisplayLineHeight);
			index = Math.Max(0, Math.Min(displayLines.Count - 1, index));
			float column = (location.X - this.TextLeft) / this.CharacterWidth;
			Document document = syntaxEditor.Document;
			StringBuilder text = document.GetCoreTextBuffer();
			int startColumn = 0;
			int end = displayLines.GetEndOffset(index);
			for (int offset = displayLines.GetStartOffset(index); offset < end; offset++) {
				int endColumn = GetNextColumn(document, text[offset], startColumn);
				if (column < (bestFit ? (startColumn + endColumn) / 2f : endColumn))
					return offset;
				startColumn = endColumn;
			}
			return end;
		}

		/// <summary>
		/// Returns the bounds of the character at a position, in client coordinates.
		/// </summary>
		public Rectangle GetCharacterBounds(EditPosition position) {
			int offset = this.PositionToOffset(position);
			int index = displayLines.IndexOf(offset);
			Size extent = this.GetVirtualExtent(position, index, offset);
			return new Rectangle(this.GetX(this.GetColumn(index, offset) + extent.Width), this.TextAreaBounds.Top + (index + extent.Height - firstVisibleDisplayLineIndex) * this.DisplayLineHeight,
				(int)Math.Ceiling(this.CharacterWidth), this.DisplayLineHeight);
		}

		/// <summary>
		/// Moves the caret to a position of this view: a bar before the character, or an underscore below it in overwrite mode.
		/// </summary>
		public void UpdateCaretBounds(EditPosition position) {
			Rectangle rectangle = this.GetCharacterBounds(position);
			if (syntaxEditor.Caret.OverwriteMode)
				syntaxEditor.Caret.SetBounds(new Rectangle(rectangle.Left, rectangle.Bottom - 3, rectangle.Width, 3));
			else
				syntaxEditor.Caret.SetBounds(new Rectangle(rectangle.Left, rectangle.Top, 2, rectangle.Height));
		}

		private int GetX(int column) {
			return this.TextLeft + (int)(column * this.CharacterWidth);
		}

		#endregion

		#region Editing

		/// <summary>
		/// Returns the language of the token at the caret, which may be a nested language, or the document language.
		/// </summary>
		public SyntaxLanguage GetCurrentLanguageForContext() {
			Document document = syntaxEditor.Document;
			IToken token = document.Tokens.GetTokenAtOffset(selection.EndOffset);
			return ((token != null) && (token.Language != null)) ? token.Language : document.Language;
		}

		/// <summary>
		/// Runs an edit command on this view and scrolls the caret into view.
		/// </summary>
		/// <param name="command">The <see cref="EditCommand"/> to run.</param>
		/// <param name="fromKeyboard">Whether the command comes from a typed key.</param>
		/// <returns>Whether a command ran.</returns>
		public bool ExecuteEditCommand(EditCommand command, bool fromKeyboard) {
			if (command == null)
				return false;
			command.Execute(this);
			this.ScrollToCaret();
			return true;
		}

		/// <summary>
		/// Runs an edit command raised through <see cref="SyntaxEditor.RaiseCommand"/>.
		/// </summary>
		public void RaiseEditCommand(EditCommand command) {
			this.ExecuteEditCommand(command, false);
		}

		/// <summary>
		/// Replaces the selected text, or inserts at the caret, and leaves the caret after the new text.
		/// </summary>
		/// <returns>Whether the document changed.</returns>
		public bool ReplaceSelectedText(DocumentModificationType type, string text, DocumentModificationOptions options) {
			if (selection.Mode == SelectionModes.Block)
				return this.ReplaceBlock(type, text, null, options);
			return syntaxEditor.Document.ReplaceText(type, selection.FirstOffset, selection.Length, text, options, new WeakReference(this));
		}

		/// <summary>
		/// Deletes the selected text, unless it is read-only.
		/// </summary>
		public bool DeleteSelectedText(DocumentModificationType type) {
			return this.ReplaceSelectedText(type, string.Empty, EditOptions);
		}

		/// <summary>
		/// Deletes the selected text or, with nothing selected, the character after the caret.
		/// </summary>
		public void Delete() {
			if (!selection.IsZeroLength)
				this.DeleteSelectedText(DocumentModificationType.Typing);
			else if (selection.EndOffset < syntaxEditor.Document.Length)
				syntaxEditor.Document.DeleteText(DocumentModificationType.Typing, selection.EndOffset, 1,
					EditOptions, new WeakReference(this));
		}

		/// <summary>
		/// Copies the selected text to the clipboard or, with nothing selected, the caret's line.
		/// </summary>
		public void CopyToClipboard() {
			this.CopyToClipboard(CutCopyDragSource.Copy);
			if (syntaxEditor.SelectionCollapsesOnCopy)
				selection.Collapse();
		}

		/// <summary>
		/// Moves the selected text or, with nothing selected, the caret's line to the clipboard.
		/// </summary>
		public void CutToClipboard() {
			if (this.CopyToClipboard(CutCopyDragSource.Cut))
				this.DeleteSelectedText(DocumentModificationType.Typing);
		}

		private bool CopyToClipboard(CutCopyDragSource source) {
			Document document = syntaxEditor.Document;
			if (selection.IsZeroLength) {
				DocumentLine line = document.Lines[document.Lines.IndexOf(selection.EndOffset)];
				if ((line.Length == 0) && (!syntaxEditor.CutCopyBlankLineWhenNoSelection))
					return false;
				int end = (line.EndOffset < document.Length) ? line.EndOffset + 1 : line.EndOffset;
				selection.SelectRange(line.StartOffset, end - line.StartOffset);
			}
			DataObject data = new DataObject();
			if (syntaxEditor.CutCopyDragWithHtml)
				data.SetData(DataFormats.Html, true, document.GetSubstringAsStyledHtml(selection.FirstOffset, selection.Length, syntaxEditor.Font));
			if (syntaxEditor.CutCopyDragWithRtf)
				data.SetData(DataFormats.Rtf, true, document.GetSubstringAsRtf(syntaxEditor.Font, selection.FirstOffset, selection.Length, LineTerminator.CarriageReturnNewline));
			if (selection.Mode == SelectionModes.Block)
				data.SetData(typeof(BlockSelectionMarker).FullName, false, new BlockSelectionMarker(false, true));
			data.SetData(DataFormats.UnicodeText, true, this.SelectedText);
			data.SetData(DataFormats.Text, true, this.SelectedText);
			CutCopyDragEventArgs e = new CutCopyDragEventArgs(source, data);
			syntaxEditor.OnCutCopyDrag(e);
			Clipboard.SetDataObject(e.DataObject, true);
			return true;
		}

		/// <summary>
		/// Replaces the selection with the text on the clipboard, after the PasteDragDrop event has had the chance to change it.
		/// </summary>
		public void PasteFromClipboard() {
			if (!Clipboard.ContainsText())
				return;
			PasteDragDropEventArgs e = new PasteDragDropEventArgs(PasteDragDropSource.Paste, null, Clipboard.GetText());
			syntaxEditor.OnPasteDragDrop(e);
			if ((e.Text != null) && (Clipboard.GetDataObject().GetDataPresent(typeof(BlockSelectionMarker).FullName)))
				this.InsertBlock(e.Text);
			else if (e.Text != null)
				this.ReplaceSelectedText(DocumentModificationType.Typing, e.Text, EditOptions);
		}

		/// <summary>
		/// Drops dragged text of this document at a position of this view.
		/// </summary>
		/// <param name="sourceView">The view the text was dragged from, or <c>null</c>.</param>
		/// <param name="textRange">The dragged range of the document.</param>
		/// <param name="position">The drop position.</param>
		/// <param name="move">Whether the text moves rather than being copied.</param>
		/// <param name="block">Whether the text comes from a block selection.</param>
		/// <param name="reselect">Whether the dropped text is selected afterwards.</param>
		public void DropTextAt(EditorView sourceView, TextRange textRange, EditPosition position, bool move, bool block, bool reselect) {
			Document document = syntaxEditor.Document;
			TextRange range = textRange.NormalizedTextRange;
			string text = document.GetSubstring(range.FirstOffset, range.AbsoluteLength, LineTerminator.Newline);
			int offset = this.PositionToOffset(position);
			bool done;
			if ((block) && (sourceView != null) && (sourceView.Selection.Mode == SelectionModes.Block)) {
				// A block goes in as a block at the drop position's column, after a move has taken it out of its lines
				text = sourceView.GetBlockText();
				if ((move) && (!sourceView.ReplaceBlock(DocumentModificationType.DragAndDrop, string.Empty, null, EditOptions)))
					return;
				selection.StartEditPosition = position;
				this.InsertBlock(text);
				return;
			}
			if (move) {
				// Text moved into itself stays where it is
				if ((offset > range.FirstOffset) && (offset < range.LastOffset))
					return;
				// A move is one edit of the text from the drop position to the far end of the dragged text, so one undo step
				int start = Math.Min(offset, range.FirstOffset);
				int end = Math.Max(offset, range.LastOffset);
				string moved = (offset < range.FirstOffset) ? text + document.GetSubstring(offset, range.FirstOffset - offset, LineTerminator.Newline)
					: document.GetSubstring(range.LastOffset, offset - range.LastOffset, LineTerminator.Newline) + text;
				done = document.ReplaceText(DocumentModificationType.DragAndDrop, start, end - start, moved, EditOptions);
				if (offset >= range.LastOffset)
					offset -= range.AbsoluteLength;
			}
			else
				done = document.InsertText(DocumentModificationType.DragAndDrop, offset, text, EditOptions);
			if (done)
				selection.SelectRange(reselect ? offset : offset + text.Length, reselect ? text.Length : 0);
		}

		/// <summary>
		/// Repaints the view after the document text changed.
		/// </summary>
		public void OnDocumentModified(DocumentModificationEventArgs e) {
			bracketHighlighting.Update();
			this.InvalidateArea(bounds);
			selection.UpdateCaret(false);
		}

		/// <summary>
		/// Repaints the view and moves the caret after the selection changed.
		/// </summary>
		internal void OnSelectionChanged() {
			preferredX = -1;
			virtualCaret = EditPosition.Empty;
			bracketHighlighting.Update();
			this.InvalidateArea(bounds);
			selection.UpdateCaret(false);
			if (this == syntaxEditor.SelectedView)
				syntaxEditor.Caret.Reset();
		}

		#endregion

		#region Focus

		/// <summary>
		/// Makes this the selected view of the editor.
		/// </summary>
		public void Focus() {
			syntaxEditor.SetSelectedView(this);
		}

		/// <summary>
		/// Marks the view as having the focus and places the caret in it.
		/// </summary>
		public void BeginFocus() {
			hasFocus = true;
			selection.UpdateCaret(false);
			this.InvalidateArea(bounds);
		}

		/// <summary>
		/// Marks the view as not having the focus.
		/// </summary>
		public void EndFocus() {
			hasFocus = false;
			this.InvalidateArea(bounds);
		}

		#endregion

		#region Painting

		void IUIElement.Render(PaintEventArgs e) {
			Graphics g = e.Graphics;
			ISyntaxEditorRenderer renderer = syntaxEditor.RendererResolved;
			Document document = syntaxEditor.Document;
			Rectangle textArea = this.TextAreaBounds;
			Color textBackColor = ((syntaxEditor.UseDisabledRenderingForReadOnlyMode) && (document.ReadOnly)) ? SystemColors.Control : renderer.TextAreaBackColor;

			using (SolidBrush brush = new SolidBrush(textBackColor))
				g.FillRectangle(brush, this.ContentBounds);
			using (SolidBrush brush = new SolidBrush(renderer.IndicatorMarginBackColor))
				g.FillRectangle(brush, this.IndicatorMarginBounds);
			if ((showHorizontalScrollBar) && (showVerticalScrollBar))
				((IUIElement)scrollBarBlock).Render(e);

			// The margins of each visible line, then its text, clipped to the text area
			int lineHeight = this.DisplayLineHeight;
			int lastIndex = Math.Min(displayLines.Count, firstVisibleDisplayLineIndex + (textArea.Height + lineHeight - 1) / lineHeight);
			for (int index = firstVisibleDisplayLineIndex; index < lastIndex; index++) {
				this.PaintMargins(g, renderer, index, textArea.Top + (index - firstVisibleDisplayLineIndex) * lineHeight, lineHeight);
				this.PaintMarginAdornments(e, index, textArea.Top + (index - firstVisibleDisplayLineIndex) * lineHeight, lineHeight);
			}
			GraphicsState state = g.Save();
			g.IntersectClip(textArea);
			int caretIndex = displayLines.IndexOf(selection.EndOffset);
			for (int index = firstVisibleDisplayLineIndex; index < lastIndex; index++) {
				int y = textArea.Top + (index - firstVisibleDisplayLineIndex) * lineHeight;
				if ((y + lineHeight > e.ClipRectangle.Top) && (y < e.ClipRectangle.Bottom)) {
					this.PaintLineBackground(g, index, caretIndex, y, lineHeight);
					this.PaintLine(g, renderer, textBackColor, index, y, lineHeight);
					this.PaintLineAdornments(g, index, y, lineHeight);
				}
			}

			Caret caret = syntaxEditor.Caret;
			if ((caret.IsPainted) && ((this == syntaxEditor.SelectedView) || (isDropSite)))
				g.FillRectangle(SystemBrushes.WindowText, caret.Bounds);
			g.Restore(state);
			this.PaintViewAdornments(e);
		}

		private void PaintMargins(Graphics g, ISyntaxEditorRenderer renderer, int index, int y, int lineHeight) {
			Document document = syntaxEditor.Document;
			int start = displayLines.GetStartOffset(index);
			int lineIndex = document.Lines.IndexOf(start);
			DocumentLine line = document.Lines[lineIndex];

			Rectangle margin = this.LineNumberMarginBounds;
			if ((margin.Width > 0) && (start == line.StartOffset)) {
				using (SolidBrush brush = new SolidBrush(renderer.LineNumberMarginForeColor))
				using (StringFormat format = new StringFormat(StringFormat.GenericTypographic)) {
					format.Alignment = StringAlignment.Far;
					format.LineAlignment = StringAlignment.Center;
					g.DrawString((document.AutoLineNumberingBase + lineIndex).ToString(), syntaxEditor.LineNumberMarginFont, brush,
						new RectangleF(margin.Left, y, margin.Width - TextPadding - 2, lineHeight), format);
				}
			}

			margin = this.UserMarginBounds;
			if (margin.Width > 0)
				syntaxEditor.OnUserMarginPaint(new UserMarginPaintEventArgs(g, new Rectangle(margin.Left, y, margin.Width, lineHeight), index, lineIndex));

			margin = this.SelectionMarginBounds;
			if ((margin.Width > 0) && (!line.SelectionMarginMarkColor.IsEmpty)) {
				using (SolidBrush brush = new SolidBrush(line.SelectionMarginMarkColor))
					g.FillRectangle(brush, margin.Left, y, 3, lineHeight);
			}
		}

		private void PaintLine(Graphics g, ISyntaxEditorRenderer renderer, Color textBackColor, int index, int y, int lineHeight) {
			Document document = syntaxEditor.Document;
			int start = displayLines.GetStartOffset(index);
			int end = displayLines.GetEndOffset(index);
			StringBuilder text = document.GetCoreTextBuffer();

			// The selection, with one more character when it runs on past the line end
			if ((selection.Mode == SelectionModes.Block) && ((hasFocus) || (!syntaxEditor.HideSelection)))
				this.PaintBlockSelection(g, renderer, index, y, lineHeight);
			else if ((!selection.IsZeroLength) && ((hasFocus) || (!syntaxEditor.HideSelection)) && (selection.FirstOffset <= end) && (selection.LastOffset > start)) {
				int first = Math.Max(start, selection.FirstOffset);
				int right = this.GetX(this.GetColumn(index, Math.Min(end, selection.LastOffset))) + ((selection.LastOffset > end) ? (int)this.CharacterWidth : 0);
				int left = this.GetX(this.GetColumn(index, first));
				using (SolidBrush brush = new SolidBrush(hasFocus ? renderer.SelectionBackColor : renderer.InactiveSelectionBackColor))
					g.FillRectangle(brush, left, y, right - left, lineHeight);
			}

			// The text, token by token, in the colors of each token's highlighting style
			HighlightingStyleResolver resolver = syntaxEditor.HighlightingStyleResolver;
			TokenCollection tokens = document.Tokens;
			int tokenIndex = tokens.IndexOf(start);
			int column = 0;
			for (int offset = start; offset < end; ) {
				int runEnd = end;
				HighlightingStyle style = null;
				if ((tokenIndex >= 0) && (tokenIndex < tokens.Count)) {
					IToken token = tokens[tokenIndex];
					if (token.StartOffset <= offset) {
						runEnd = Math.Min(end, token.StartOffset + token.Length);
						style = ((token.Language != null) ? token.Language : document.Language).GetHighlightingStyle(token);
						tokenIndex++;
					}
					else
						runEnd = Math.Min(end, token.StartOffset);
				}
				if (runEnd > offset)
					column = this.PaintIndicatedRun(g, resolver, style, textBackColor, text, offset, runEnd, column, y, lineHeight);
				offset = Math.Max(offset, runEnd);
			}
		}

		private int PaintRun(Graphics g, HighlightingStyleResolver resolver, Color textBackColor, StringBuilder text, int start, int end, int column, int y, int lineHeight) {
			Document document = syntaxEditor.Document;
			int endColumn = column;
			for (int offset = start; offset < end; offset++)
				endColumn = GetNextColumn(document, text[offset], endColumn);

			int left = this.GetX(column);
			int right = this.GetX(endColumn);
			if (resolver.BackColor != textBackColor) {
				using (SolidBrush brush = new SolidBrush(resolver.BackColor))
					g.FillRectangle(brush, left, y, right - left, lineHeight);
			}

			Font font = resolver.Font;
			int textTop = y + (lineHeight - font.Height) / 2;
			using (SolidBrush brush = new SolidBrush(resolver.ForeColor)) {
				// A run is drawn in pieces between tabs when the font allows; otherwise each character goes to its own column
				bool whole = syntaxEditor.RenderingCache.DrawsWholeRuns;
				int pieceStart = start;
				int pieceColumn = column;
				for (int offset = start; offset < end; offset++) {
					if ((text[offset] != '\t') && (whole))
						continue;
					this.DrawPiece(g, text, pieceStart, offset, pieceColumn, textTop, font, brush);
					pieceColumn += offset - pieceStart;
					pieceStart = offset;
					if (text[offset] == '\t') {
						pieceColumn = GetNextColumn(document, '\t', pieceColumn);
						pieceStart++;
					}
				}
				this.DrawPiece(g, text, pieceStart, end, pieceColumn, textTop, font, brush);
			}

			// A solid underline is a line; a wave underline zigzags along the bottom of the line
			int bottom = y + lineHeight - 2;
			using (Pen pen = new Pen(resolver.UnderlineColor)) {
				if (resolver.UnderlineStyle == HighlightingStyleLineStyle.Solid)
					g.DrawLine(pen, left, bottom, right, bottom);
				else if ((resolver.UnderlineStyle == HighlightingStyleLineStyle.Wave) && (right - left >= 2)) {
					Point[] points = new Point[(right - left) / 2 + 1];
					for (int index = 0; index < points.Length; index++)
						points[index] = new Point(left + index * 2, bottom - (index % 2) * 2);
					g.DrawLines(pen, points);
				}
			}
			return endColumn;
		}

		private void DrawPiece(Graphics g, StringBuilder text, int start, int end, int column, int y, Font font, Brush brush) {
			if (end > start)
				g.DrawString(text.ToString(start, end - start), font, brush, this.GetX(column), y, StringFormat.GenericTypographic);
		}

		#endregion

		#region Mouse

		/// <summary>
		/// Returns the cursor over a location of the view.
		/// </summary>
		public Cursor GetCursor(Point location) {
			if (this.TextAreaBounds.Contains(location))
				return ((syntaxEditor.AllowDrag) && (this.IsInSelection(location))) ? Cursors.Arrow : Cursors.IBeam;
			if (this.SelectionMarginBounds.Contains(location))
				return syntaxEditor.ReverseArrowCursor;
			return Cursors.Arrow;
		}

		private bool IsInSelection(Point location) {
			int offset = this.LocationToOffset(location, false);
			return (!selection.IsZeroLength) && (offset >= selection.FirstOffset) && (offset < selection.LastOffset);
		}

		PointHitTestResult IUIElement.HitTest(PointHitTestParameters hitTestParameters) {
			if (((IUIElement)scrollBarBlock).Bounds.Contains(hitTestParameters.Point))
				return new PointHitTestResult(scrollBarBlock);
			EditorViewButtonLink link = this.GetButtonLinkAt(hitTestParameters.Point);
			if (link != null)
				return new PointHitTestResult(link);
			return new PointHitTestResult(bounds.Contains(hitTestParameters.Point) ? this : null);
		}

		void IUIElement.OnMouseDown(MouseEventArgs e) {
			syntaxEditor.SetSelectedView(this);
			syntaxEditor.HandleViewMouseDown(new EditorViewMouseEventArgs(this, e));
			mouseDownLocation = e.Location;
			if (this.HandleFeatureMouseDown(e))
				return;
			bool inText = this.TextAreaBounds.Contains(e.Location);
			bool inMargin = (this.SelectionMarginBounds.Contains(e.Location)) || (this.LineNumberMarginBounds.Contains(e.Location));
			if ((!inText) && (!inMargin))
				return;

			int offset = this.LocationToOffset(e.Location, true);
			if (e.Button == MouseButtons.Right) {
				if ((syntaxEditor.SelectionMovesOnRightClick) && (inText) && (!this.IsInSelection(e.Location)))
					selection.StartOffset = offset;
				return;
			}
			if (e.Button != MouseButtons.Left)
				return;

			if (inMargin) {
				// A press in the selection or line number margin selects the whole line
				int lineIndex = syntaxEditor.Document.Lines.IndexOf(offset);
				TextRange range = this.GetLinesTextRange(lineIndex, lineIndex);
				selection.SelectRange(range.FirstOffset, range.AbsoluteLength);
			}
			else if (e.Clicks == 2) {
				TextRange word = syntaxEditor.Document.GetWordTextRange(offset);
				selection.SelectRange(word.FirstOffset, word.AbsoluteLength);
				return;
			}
			else if ((syntaxEditor.AllowDrag) && (this.IsInSelection(e.Location))) {
				isDragPending = true;
				return;
			}
			else if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
				selection.SelectRange(selection.StartOffset, offset - selection.StartOffset);
			else
				selection.StartOffset = offset;
			isSelecting = true;
		}

		void IUIElement.OnMouseMove(MouseEventArgs e) {
			if (isDragPending) {
				if ((Math.Abs(e.X - mouseDownLocation.X) > SystemInformation.DragSize.Width / 2) || (Math.Abs(e.Y - mouseDownLocation.Y) > SystemInformation.DragSize.Height / 2)) {
					isDragPending = false;
					syntaxEditor.StartCutCopyDrag(this);
				}
			}
			else if ((isSelecting) && (e.Button == MouseButtons.Left)) {
				selection.SelectRange(selection.StartOffset, this.LocationToOffset(e.Location, true) - selection.StartOffset);
				this.ScrollToCaret();
			}
			else if (e.Button == MouseButtons.None)
				syntaxEditor.UpdateCursor();
		}

		void IUIElement.OnMouseUp(MouseEventArgs e) {
			// A click on selected text that did not start a drag places the caret there
			if (isDragPending)
				selection.StartOffset = this.LocationToOffset(e.Location, true);
			isDragPending = false;
			isSelecting = false;
		}

		void IUIElement.OnMouseLeave(EventArgs e) {}

		#endregion

		/// <summary>
		/// Releases the view: its scroll bars are hidden and kept by the editor for a later view in the same pane.
		/// </summary>
		public void Dispose() {
			horizontalScrollBar.ValueChanged -= new EventHandler(this.OnScrollBarValueChanged);
			verticalScrollBar.ValueChanged -= new EventHandler(this.OnScrollBarValueChanged);
			verticalScrollBar.Scroll -= new ScrollEventHandler(this.OnVerticalScrollBarScroll);
			if (scrollBarHint != null)
				scrollBarHint.Dispose();
			horizontalScrollBar.Visible = false;
			verticalScrollBar.Visible = false;
		}
	}
}
