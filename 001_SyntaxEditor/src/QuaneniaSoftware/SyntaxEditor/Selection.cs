using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the selection of an <see cref="EditorView"/>: an anchor (the start) and the caret (the end), which may lie
	/// before the anchor.
	/// </summary>
	public partial class Selection {
		private EditorView view;
		private int startOffset;
		private int endOffset;
		private SelectionModes mode = SelectionModes.ContinuousStream;
		private int suspendLevel;
		private bool changedWhileSuspended;

		/// <summary>
		/// Initializes a new instance of the <c>Selection</c> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> that owns the selection.</param>
		internal Selection(EditorView view) {
			this.view = view;
		}

		/// <summary>
		/// Gets the <see cref="EditorView"/> that owns the selection.
		/// </summary>
		public EditorView View {
			get { return view; }
		}

		/// <summary>
		/// Gets the offset of the anchor; setting it moves the caret there and collapses the selection.
		/// </summary>
		public int StartOffset {
			get { return startOffset; }
			set { this.SelectRange(value, 0); }
		}

		/// <summary>
		/// Gets the offset of the caret.
		/// </summary>
		public int EndOffset {
			get { return endOffset; }
		}

		/// <summary>
		/// Gets the lower of the anchor and caret offsets.
		/// </summary>
		public int FirstOffset {
			get { return Math.Min(startOffset, endOffset); }
		}

		/// <summary>
		/// Gets the higher of the anchor and caret offsets.
		/// </summary>
		public int LastOffset {
			get { return Math.Max(startOffset, endOffset); }
		}

		/// <summary>
		/// Gets the number of characters selected.
		/// </summary>
		public int Length {
			get { return Math.Abs(endOffset - startOffset); }
		}

		/// <summary>
		/// Gets whether nothing is selected.
		/// </summary>
		public bool IsZeroLength {
			get { return startOffset == endOffset; }
		}

		/// <summary>
		/// Gets whether the selected text, or the caret position, may not be edited.
		/// </summary>
		public bool IsReadOnly {
			get {
				Document document = view.SyntaxEditor.Document;
				return document.ReadOnly || document.IsTextRangeReadOnly(new TextRange(this.FirstOffset, this.LastOffset));
			}
		}

		/// <summary>
		/// Gets the <see cref="SelectionModes"/> value the selection was made in.
		/// </summary>
		public SelectionModes Mode {
			get { return mode; }
		}

		/// <summary>
		/// Gets the selection as a <see cref="TextRange"/> from the anchor to the caret.
		/// </summary>
		public TextRange TextRange {
			get { return new TextRange(startOffset, endOffset); }
		}

		/// <summary>
		/// Gets the position of the anchor; setting it moves the caret there and collapses the selection.
		/// </summary>
		public EditPosition StartEditPosition {
			get { return view.OffsetToPosition(startOffset); }
			set { this.SelectRange(value, value, SelectionModes.ContinuousStream); }
		}

		/// <summary>
		/// Gets the position of the caret, which may lie in virtual space.
		/// </summary>
		public EditPosition EndEditPosition {
			get { return view.VirtualCaretPosition.IsEmpty ? view.OffsetToPosition(endOffset) : view.VirtualCaretPosition; }
		}

		/// <summary>
		/// Gets the selection as an <see cref="EditPositionRange"/> from the anchor to the caret.
		/// </summary>
		public EditPositionRange EditPositionRange {
			get { return new EditPositionRange(this.StartEditPosition, this.EndEditPosition); }
		}

		/// <summary>
		/// Selects a range of text; the caret goes to its end.
		/// </summary>
		/// <param name="offset">The offset of the anchor.</param>
		/// <param name="length">The number of characters to select; a negative length selects backwards.</param>
		public void SelectRange(int offset, int length) {
			this.SetRange(offset, offset + length, SelectionModes.ContinuousStream);
		}

		/// <summary>
		/// Selects the range between two positions in a selection mode.
		/// </summary>
		/// <param name="startEditPosition">The position of the anchor.</param>
		/// <param name="endEditPosition">The position of the caret.</param>
		/// <param name="mode">The <see cref="SelectionModes"/> value of the selection.</param>
		public void SelectRange(EditPosition startEditPosition, EditPosition endEditPosition, SelectionModes mode) {
			this.SetRange(view.PositionToOffset(startEditPosition), view.PositionToOffset(endEditPosition), mode);
		}

		/// <summary>
		/// Selects the whole document, and scrolls to the caret if <see cref="SyntaxEditor.ScrollToCaretOnSelectAll"/> is set.
		/// </summary>
		public void SelectAll() {
			this.SelectRange(0, view.SyntaxEditor.Document.Length);
			if (view.SyntaxEditor.ScrollToCaretOnSelectAll)
				view.ScrollToCaret();
		}

		/// <summary>
		/// Collapses the selection to the caret, or to the anchor if <see cref="SyntaxEditor.SelectionCollapsesToAnchor"/> is set.
		/// </summary>
		public void Collapse() {
			this.SelectRange(view.SyntaxEditor.SelectionCollapsesToAnchor ? startOffset : endOffset, 0);
		}

		/// <summary>
		/// Suspends the SelectionChanged event until <see cref="ResumeEvents"/> is called as often.
		/// </summary>
		public void SuspendEvents() {
			suspendLevel++;
		}

		/// <summary>
		/// Resumes the SelectionChanged event, raising it once if the selection changed meanwhile.
		/// </summary>
		public void ResumeEvents() {
			if ((suspendLevel > 0) && (--suspendLevel == 0) && (changedWhileSuspended))
				this.OnChanged();
		}

		/// <summary>
		/// Moves the selection with a document modification: offsets after the changed text shift with it, offsets inside
		/// deleted text go to its start, and the caret of the view that made the change goes after the inserted text. An undo
		/// or redo places the caret of the selected view after the text it brings back, or where the text it removes was.
		/// </summary>
		/// <param name="e">The modification data.</param>
		public void ApplyModification(DocumentModificationEventArgs e) {
			DocumentModification modification = e.Modification;
			int start = modification.MoveOffset(startOffset, true);
			int end = modification.MoveOffset(endOffset, true);
			if ((modification.Source != null) && (modification.Source.Target == view) && (!modification.HasFlag(DocumentModificationFlags.RetainSelection)))
				start = end = modification.InsertedEndOffset;
			if ((!modification.SelectionRange.IsDeleted) && (view == view.SyntaxEditor.SelectedView)) {
				start = modification.SelectionRange.StartOffset;
				end = modification.SelectionRange.EndOffset;
			}
			this.SetRange(start, end, mode);
		}

		/// <summary>
		/// Places the caret at the end of the selection, and optionally scrolls it into view.
		/// </summary>
		/// <param name="scrollToCaret">Whether to scroll the caret into view.</param>
		internal void UpdateCaret(bool scrollToCaret) {
			view.UpdateCaretBounds(this.EndEditPosition);
			if (scrollToCaret)
				view.ScrollToCaret();
		}

		private void SetRange(int start, int end, SelectionModes mode) {
			int length = view.SyntaxEditor.Document.Length;
			start = Math.Max(0, Math.Min(length, start));
			end = Math.Max(0, Math.Min(length, end));
			if ((start == startOffset) && (end == endOffset) && (mode == this.mode))
				return;
			startOffset = start;
			endOffset = end;
			this.mode = mode;
			this.OnChanged();
		}

		private void OnChanged() {
			if (suspendLevel > 0) {
				changedWhileSuspended = true;
				return;
			}
			changedWhileSuspended = false;
			view.OnSelectionChanged();
			view.SyntaxEditor.HandleSelectionChanged(new SelectionEventArgs(this));
		}
	}
}
