/*
 * Manages the editor's up to four split panes (views) and the parts around them: removing a pane,
 * sizing the splitters with the mouse, scroll bars, a screen reader caret, auto-replace while
 * typing, dragging selected text out, watching the host form for deactivation, and refresh
 * requests. A splitter drag runs in order BeginSplitterDrag, any number of UpdateSplitterPosition
 * calls, then EndSplitterDrag, and these three share the drag fields and the isResizingSplitter
 * flag. ApplyRefreshAction dispatches refresh requests, and UpdateViews and ReloadViewSettings
 * build their refresh sequences on it. The top and bottom display line sets, the rendering cache
 * and characterWidth are shared by the views and by these refresh paths.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using QuaneniaSoftware.Products.SyntaxEditor;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor
{

	public partial class SyntaxEditor : UIControl, ICommandTarget
	{
		/// <summary>
		/// Removes the pane at position. It clears that pane's field, moves the selection if
		/// needed, takes the view out of Views and disposes it. It does nothing when the position
		/// holds no view.
		/// </summary>
		private void ClearView(EditorViewDefaults position) 
		{
			if (! HasViewAt(position)) 
				return;

			// The view is fetched before its field is cleared, because it is still needed below to
			// hand on the selection, leave Views and be disposed.
			EditorView view = GetViewAt(position);
			switch (position) 
			{
				case EditorViewDefaults.TopLeft:
					topLeftView = null;
					break;
				case EditorViewDefaults.TopRight:
					topRightView = null;
					break;
				case EditorViewDefaults.BottomLeft:
					bottomLeftView = null;
					break;
				case EditorViewDefaults.BottomRight:
					bottomRightView = null;
					break;
				default:
					break;
			}

			// This runs while the view is still in Views. Only a selected view hands the selection
			// on, to the first view that stays; the last view leaves none selected.
			if ((view == selectedView) && (Views.Count == 1)) 
				selectedView = null;
			else if (view == selectedView)
				SetSelectedView(Views[(Views.IndexOf(view) == 0) ? 1 : 0]);

			Views.RemoveInternal(view);
			view.Dispose();
			view = null;
			// Each display line set is released once no view that uses it remains. bottomDisplayLines
			// serves the bottom views and topDisplayLines serves the top views, as in
			// ApplyRefreshAction.
			if (bottomDisplayLines != null && bottomLeftView == null && bottomRightView == null)
				bottomDisplayLines = null;
			if (topDisplayLines != null && topLeftView == null && topRightView == null)
				topDisplayLines = null;
		}

		/// <summary>
		/// Maps each of the four corner positions to its field. Any other value gives null.
		/// </summary>
		private EditorView GetViewAt(EditorViewDefaults position) 
		{
			switch (position) 
			{
				case EditorViewDefaults.BottomLeft:
					return this.bottomLeftView;
				case EditorViewDefaults.TopRight:
					return topRightView;
				case EditorViewDefaults.BottomRight:
					return this.bottomRightView;
				case EditorViewDefaults.TopLeft:
					return this.topLeftView;
				default:
					return null;
			}
		}

		/// <summary>
		/// True when at least one of the four pane fields is set.
		/// </summary>
		private bool HasViews 
		{ 
			get 
			{
				if (this.topLeftView == null && topRightView == null && bottomLeftView == null)
					return this.bottomRightView != null;
				else
					return true;
			} 
		}

		/// <summary>
		/// The splitter band is centred on horizontalSplitTop. With splitterSize 5 and a split at
		/// 200, it covers rows 198 to 202.
		/// </summary>
		private Rectangle HorizontalSplitterBounds 
		{ 
			get 
			{
				if (HasHorizontalSplit)
					return new Rectangle(ClientRectangle.Left, ClientRectangle.Top + horizontalSplitTop - this.splitterSize/2, ClientRectangle.Width, this.splitterSize);
				else
					return Rectangle.Empty;
			} 
		}

		/// <summary>
		/// Begins a splitter drag and returns whether it started. Offsets are measured in screen
		/// pixels from the press point. The low end keeps half the splitter inside the client area,
		/// and the high end leaves minimumPaneSize below or to the right. For example, with
		/// client top 100, press Y 300, splitterSize 5, bottom 500 and minimumPaneSize 40, the
		/// range is -197 to 160.
		/// </summary>
		internal bool BeginSplitterDrag(bool horizontal, bool vertical, int x, int y) 
		{
			this.isDraggingHorizontal = horizontal;
			this.dragAllowsVertical = vertical;
			this.dragOrigin = PointToScreen(new Point(x, y));
			this.dragOffset = 0;
			Rectangle bounds = RectangleToScreen(this.ClientRectangle);
			if (this.isDraggingHorizontal)
				this.horizontalDragRange = new QuaneniaSoftware.Drawing.Range(bounds.Top - this.dragOrigin.Y + (int)System.Math.Ceiling((double)this.splitterSize/2), bounds.Bottom - this.dragOrigin.Y - this.minimumPaneSize);
			// The low end rounds half the splitter up. With splitterSize 5 that is 3, which gives
			// the 3 in the example's -197 (100 - 300 + 3).
			if (this.dragAllowsVertical)
				this.verticalDragRange = new QuaneniaSoftware.Drawing.Range(bounds.Left - this.dragOrigin.X + (int)System.Math.Ceiling((double)this.splitterSize/2), bounds.Right - this.dragOrigin.X - this.minimumPaneSize);

			// A drag starts only when each allowed range is non-empty. A control too small to hold
			// a minimum pane gives an empty range.
			if ((!horizontal || horizontalDragRange.Min < this.horizontalDragRange.Max) && (!vertical || verticalDragRange.Min < verticalDragRange.Max))
				this.isResizingSplitter = true;
			// Min < Max is strict, so a range of zero width also refuses the drag.
			return this.isResizingSplitter;
		}

		/// <summary>
		/// Does nothing unless BeginSplitterDrag started a drag. The pointer's distance from the
		/// press point is clamped into the stored range and added to the press point in client
		/// coordinates. With the summary's numbers (press at client Y 200), y 350 gives offset 50
		/// and split 250, and y 600 gives offset 300, clamped to 160, and split 360.
		/// </summary>
		internal void UpdateSplitterPosition(int x, int y) 
		{
			if (this.isResizingSplitter) 
			{
				// Both split positions change while painting is suspended. The finally block
				// resumes painting even if a setter throws.
				SuspendPainting();
				try 
				{
					if (this.isDraggingHorizontal) 
					{
						this.dragOffset = System.Math.Max(this.horizontalDragRange.Min, System.Math.Min(this.horizontalDragRange.Max, y - this.dragOrigin.Y));
						HorizontalSplitPosition = PointToClient(new Point(0, this.dragOrigin.Y)).Y + this.dragOffset;
					}
					if (this.dragAllowsVertical) 
					{
						// Both axes share dragOffset, so in a two-way drag it ends up holding the
						// vertical offset.
						this.dragOffset = System.Math.Max(this.verticalDragRange.Min, System.Math.Min(this.verticalDragRange.Max, x - this.dragOrigin.X));
						VerticalSplitPosition = PointToClient(new Point(this.dragOrigin.X, 0)).X + this.dragOffset;
					}
				}
				finally
				{
					ResumePainting();
				}
				// Once painting resumes, Update repaints the control at once, and then each scroll
				// bar that has been created, so the panes follow the pointer during the drag.
				Update();
				if (this.topLeftHorizontalScrollBar != null)
					this.topLeftHorizontalScrollBar.Update();
				if (this.topRightHorizontalScrollBar != null)
					this.topRightHorizontalScrollBar.Update();
				if (bottomLeftHorizontalScrollBar != null)
					this.bottomLeftHorizontalScrollBar.Update();
				if (this.bottomRightHorizontalScrollBar != null)
					this.bottomRightHorizontalScrollBar.Update();
				if (this.topLeftVerticalScrollBar != null)
					this.topLeftVerticalScrollBar.Update();
				if (this.topRightVerticalScrollBar != null)
					this.topRightVerticalScrollBar.Update();
				if (this.bottomLeftVerticalScrollBar != null)
					this.bottomLeftVerticalScrollBar.Update();
				if (this.bottomRightVerticalScrollBar != null)
					this.bottomRightVerticalScrollBar.Update();
			}
		}


		/// <summary>
		/// Ends a drag started by BeginSplitterDrag. When no drag is active, nothing happens.
		/// </summary>
		internal void EndSplitterDrag(bool canceled) 
		{
			if (this.isResizingSplitter) 
			{
				this.isResizingSplitter = false;
				if (this.isDraggingHorizontal) 
				{
					// On release, a split closer to the edge than a sixth of minimumPaneSize
					// closes the pane. With minimumPaneSize 60, any position below 10 becomes 0.
					if (HorizontalSplitPosition < this.minimumPaneSize/6)
						HorizontalSplitPosition = 0;
				}
				if (this.dragAllowsVertical) 
				{
					// The vertical split uses the same rule. Because of integer division, a
					// minimumPaneSize below 6 gives a threshold of 0, and then no split is snapped
					// shut.
					if (VerticalSplitPosition < this.minimumPaneSize/6)
						VerticalSplitPosition = 0;
				}
			}
		}

		/// <summary>
		/// True from a BeginSplitterDrag that started a drag until the next EndSplitterDrag.
		/// </summary>
		internal bool SplitterResizing 
		{ 
			get 
			{
				return this.isResizingSplitter;
			} 
		}

		/// <summary>
		/// The vertical band is centred on leftPaneWidth. With splitterSize 5 and leftPaneWidth
		/// 300, it covers columns 298 to 302 from the client's left edge. It is Empty when there is
		/// no vertical split.
		/// </summary>
		private Rectangle VerticalSplitterBounds 
		{ 
			get 
			{
				if (HasVerticalSplit)
					return new Rectangle(ClientRectangle.Left + this.leftPaneWidth - this.splitterSize/2, ClientRectangle.Top, this.splitterSize, ClientRectangle.Height);
				else
					return Rectangle.Empty;
			} 
		}

		private bool HasViewAt(EditorViewDefaults position) 
		{
			return GetViewAt(position) != null;
		}

		/// <summary>
		/// Creates a system caret one pixel wide and one display line high for this window. This
		/// happens only when support is enabled, no caret exists yet, the control is not being
		/// disposed and a view is selected.
		/// </summary>
		private void CreateScreenReaderCaret() 
		{
			if (ScreenReaderSupportEnabled && !this.caretCreated && !isDisposing && this.selectedView != null)
			{
				GdiNative.CreateCaret(Handle, IntPtr.Zero, 1, this.selectedView.DisplayLineHeight);
				this.caretCreated = true;
			}
		}

		/// <summary>
		/// The flag is cleared before the native call, so a second call does nothing.
		/// </summary>
		private void DestroyScreenReaderCaret() 
		{
			if (this.caretCreated)
			{
				this.caretCreated = false;
				GdiNative.DestroyCaret();
			}
		}

		/// <summary>
		/// Always false, so CreateScreenReaderCaret never creates a caret and UpdateCaretPosition
		/// never moves one.
		/// </summary>
		private bool ScreenReaderSupportEnabled { get { return false; } }

		/// <summary>
		/// Moves the system caret to the top-left corner of the editor caret's bounds. This happens
		/// only once that caret has been created.
		/// </summary>
		internal void UpdateCaretPosition() 
		{
			if (this.caretCreated && this.caret != null) 
				GdiNative.SetCaretPos(this.caret.Bounds.X, this.caret.Bounds.Y);
		}

		/// <summary>
		/// Follows the document's Multiline setting, and reads currentDocument without a null
		/// check.
		/// </summary>
		[DefaultValue(true), Category("Behavior"), Description("Indicates if ENTER keypresses are accepted as input.")]
		internal bool AcceptsReturn { get { return this.currentDocument.Multiline; } }

		/// <summary>
		/// Returns whether the typed character's key press should be cancelled. The token at the
		/// selection's first offset decides the language and the lexical state. Each auto-replace
		/// trigger that lists the character and that lexical state looks for a match in the
		/// language's entries, and then in the global entries if the trigger allows it. A match
		/// raises the trigger and the performing event, replaces the matched range, then raises the
		/// performed event.
		/// </summary>
		private bool TryAutoReplace(char character) 
		{
			bool cancelKeyPress = false;
			if (this.autoReplaceEnabled && !currentDocument.ReadOnly)
			{
				int offset = SelectedView.Selection.FirstOffset;
				int tokenIndex = this.currentDocument.Tokens.IndexOf(offset);
				IToken token = currentDocument.Tokens[tokenIndex];
				// Nothing is replaced when the token's own text range is read-only.
				if (!currentDocument.IsTextRangeReadOnly(currentDocument.Tokens.GetTokenTextRange(tokenIndex))) 
				{
					// A token without its own language uses the document's language.
					SyntaxLanguage language = token.Language != null ? token.Language : currentDocument.Language;
					ILexicalState lexicalState = token.LexicalState;
					foreach (Trigger trigger in language.Triggers)
					{
						if (trigger is AutoReplaceTrigger)
						{
							AutoReplaceTrigger autoReplaceTrigger = (AutoReplaceTrigger)trigger;
							if (autoReplaceTrigger.Characters.Contains(character) && autoReplaceTrigger.ValidLexicalStates.Contains(lexicalState))
							{
								AutoReplaceEventArgs args = language.AutoReplace.FindMatch(currentDocument, language, offset, character);
								if (autoReplaceTrigger.AllowGlobalLookup && args == null)
									args = this.autoReplaceEntries.FindMatch(currentDocument, language, offset, character);

								if (args != null)
								{
									HandleTriggerActivated(new TriggerEventArgs(autoReplaceTrigger));
									this.OnAutoReplacePerforming(args);
									Selection selection = SelectedView.Selection;
									// Selection events stay suspended while the match is selected
									// and replaced, and the finally block resumes them even if the
									// replacement throws.
									try 
									{
										selection.SuspendEvents();
										SelectedView.Selection.SelectRange(args.Offset, args.Length);
										SelectedView.ReplaceSelectedText(DocumentModificationType.AutoReplace, args.AutoReplaceEntry.ReplaceText, DocumentModificationOptions.CheckReadOnly);
									}
									finally {selection.ResumeEvents();}
									this.OnAutoReplacePerformed(args);
									// The loop goes on after a match, so when several triggers
									// match, the last one's CancelKeyPress decides the result.
									cancelKeyPress = args.CancelKeyPress;
								}
							}
						}
					}
				}
			}
			return cancelKeyPress;
		}

		/// <summary>
		/// Registers this control with the shared renderer manager or unregisters it. The
		/// isRendererInitialized guard, checked under a lock, makes repeated calls in the same
		/// direction no-ops, so each usage count increment is paired with exactly one decrement.
		/// </summary>
		private void SetRendererRegistration(bool register) 
		{
			lock (this)
			{
				if (register)
				{
					if (isRendererInitialized)
						return;
					isRendererInitialized = true;
					UIRendererManager.IncrementUsageCount(typeof(ISyntaxEditorRenderer), new SyntaxEditorRendererFactory());
					UIRendererManager.RendererData data = UIRendererManager.GetRendererData(typeof(ISyntaxEditorRenderer));
					// A null result from GetRendererData skips the subscription, but the usage
					// count stays raised.
					if (data != null)
						data.RendererPropertyChanged += new EventHandler(this.HandleRendererPropertyChanged);
				}
				else
				{
					if (!isRendererInitialized)
						return;
					isRendererInitialized = false;
					UIRendererManager.RendererData data = UIRendererManager.GetRendererData(typeof(ISyntaxEditorRenderer));
					if (data != null)
						data.RendererPropertyChanged -= new EventHandler(this.HandleRendererPropertyChanged);
					UIRendererManager.DecrementUsageCount(typeof(ISyntaxEditorRenderer));
				}
			}
		}

		/// <summary>
		/// Builds the drag data from the source view's selection, raises OnCutCopyDrag, adds a
		/// DragDataObject to the DataObject in the event args, and runs the drag. A block selection
		/// carries only a marker and plain text. Other selections may also carry HTML and RTF.
		/// After the drop, a Move deletes the source text, a drop with no effect scrolls back to
		/// the caret, and a Copy changes nothing in the source.
		/// </summary>
		internal void StartCutCopyDrag(EditorView view) 
		{
			this.dragSourceView = view;
			// The edit range is captured before handlers of OnCutCopyDrag run. The text range for
			// DragDataObject is read after them.
			this.dragEditRange = dragSourceView.Selection.EditPositionRange.NormalizedEditPositionRange;
			IDataObject data = new DataObject();
			if (this.dragSourceView.Selection.Mode == SelectionModes.Block)
				data.SetData(typeof(BlockSelectionMarker).FullName, false, new BlockSelectionMarker(false, true));
			else
			{
				if (cutCopyDragWithHtml)
					data.SetData(DataFormats.Html, true, currentDocument.GetSubstringAsStyledHtml(dragSourceView.Selection.FirstOffset, dragSourceView.Selection.Length, view.SyntaxEditor.Font));
				if (cutCopyDragWithRtf)
					data.SetData(DataFormats.Rtf, true, currentDocument.GetSubstringAsRtf(Font, dragSourceView.Selection.FirstOffset, dragSourceView.Selection.Length, LineTerminator.CarriageReturnNewline));
			}
			data.SetData(DataFormats.UnicodeText, true, this.dragSourceView.SelectedText);
			data.SetData(DataFormats.Text, true, dragSourceView.SelectedText);
			CutCopyDragEventArgs args = new CutCopyDragEventArgs(CutCopyDragSource.Drag, data);
			OnCutCopyDrag(args);
			string guid = currentDocument.Guid;
			EditPositionRange editRange = this.dragEditRange;
			TextRange textRange = dragSourceView.Selection.TextRange;
			DragDataObject dragData = new DragDataObject(guid, editRange, textRange.NormalizedTextRange);
			args.DataObject.SetData(typeof(DragDataObject).FullName, false, dragData);
			// DoDragDrop runs a modal loop until the drop ends. Painting is resumed before it, so
			// the control can repaint while the drag is in progress.
			ResumePainting();
			DragDropEffects effect;
			// A read-only selection offers only Copy, so the Move case below can't arise for it.
			if (!this.dragSourceView.Selection.IsReadOnly)
				effect = DoDragDrop(args.DataObject, DragDropEffects.Copy | DragDropEffects.Move);
			else
				effect = DoDragDrop(args.DataObject, DragDropEffects.Copy);
			switch (effect)
			{
				case DragDropEffects.Move:
					this.dragSourceView.DeleteSelectedText(DocumentModificationType.DragAndDrop);
					break;
				case DragDropEffects.None:
					this.dragSourceView.ScrollToCaret();
					break;
			}
			// dragSourceView and dragEditRange hold values only while this method runs.
			this.dragSourceView = null;
			this.dragEditRange = EditPositionRange.Empty;
		}

		/// <summary>
		/// Adds a listener once, ignoring duplicates. The form's Deactivate event is hooked only
		/// once, and only by a listener whose ShouldCloseOnDeactivate returns true. A listener that
		/// declines leaves the hook for a later listener to set.
		/// </summary>
		internal void RegisterActivationListener(ISmartTagListener listener) 
		{
			if (activeListeners.Contains(listener))
				return;

			activeListeners.Add(listener);
			if (hookedActivation)
				return;
			if (!listener.ShouldCloseOnDeactivate())
				return;

			activationForm = FindForm();
			// Walks up through forms that are not top-level, using the parent control's form, and
			// stops when there is no parent.
			while (activationForm != null && !activationForm.TopLevel)
				if (activationForm.Parent != null)
					activationForm = activationForm.Parent.FindForm();
				else
					break;

			if (activationForm == null)
				return;

			// For an MDI child, the MDI parent's deactivation is watched instead of the child's.
			if (activationForm.IsMdiChild && activationForm.MdiParent != null)
				activationForm = activationForm.MdiParent;

			activationForm.Deactivate += new EventHandler(this.HandleFormDeactivate);
			hookedActivation = true;
		}

		/// <summary>
		/// Removes the listener. When none remain and the form was hooked, this unhooks Deactivate
		/// and forgets the form. Exceptions from unhooking are swallowed.
		/// </summary>
		internal void UnregisterActivationListener(ISmartTagListener listener) 
		{
			if (activeListeners.Contains(listener)) 
				activeListeners.Remove(listener);

			if (activeListeners.Count == 0 && hookedActivation)
			{
				hookedActivation = false;
				try
				{
					if (activationForm != null)
						activationForm.Deactivate -= new EventHandler(this.HandleFormDeactivate);
				}
				catch {}
				activationForm = null;
			}
		}

		/// <summary>
		/// For a single-line document only, sets Height to the font height plus 6; a font height of
		/// 15 gives 21. Returns false when it changed the height. Returns true otherwise, including
		/// for a multiline document or a null document.
		/// </summary>
		private bool UpdateHeightToFont() 
		{
			if (currentDocument != null && !currentDocument.Multiline)
			{
				int height = Font.Height + 6;
				if (Height != height)
				{
					Height = height;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// The first five cases match only when flags equals that value exactly. Any other value,
		/// including a mix of bits, goes to default, where each group is tested with a mask that
		/// needs all of its bits set.
		/// </summary>
		internal void ApplyRefreshAction(RefreshFlags flags) 
		{
			switch (flags)
			{
				case RefreshFlags.SuspendPainting:
					SuspendPainting();
					break;
				case RefreshFlags.ResumePainting:
					ResumePainting();
					break;
				case RefreshFlags.SuspendSelectionEvents:
					foreach (EditorView view in Views)
						view.Selection.SuspendEvents();
					break;
				case RefreshFlags.ResumeSelectionEvents:
					foreach (EditorView view in Views)
						view.Selection.ResumeEvents();
					break;
				case RefreshFlags.ActivateCaret:
					foreach (EditorView view in Views)
						view.Selection.UpdateCaret(true);
					break;
				default:
					if ((flags & RefreshFlags.InvalidateWordWrapFlags) == RefreshFlags.InvalidateWordWrapFlags)
						renderingCache.ClearCache();

					if ((flags & RefreshFlags.InvalidateRenderer) == RefreshFlags.InvalidateRenderer)
						Invalidate(QuaneniaSoftware.WinUICore.InvalidationLevels.Content | QuaneniaSoftware.WinUICore.InvalidationLevels.ChildControls, QuaneniaSoftware.WinUICore.InvalidationTypes.Content | QuaneniaSoftware.WinUICore.InvalidationTypes.Layout | QuaneniaSoftware.WinUICore.InvalidationTypes.Measure);

					if ((flags & RefreshFlags.ProcessWordWrap) == RefreshFlags.ProcessWordWrap) 
					{
						// Wrap width is the column count times characterWidth plus 1 when a wrap
						// column is set, otherwise the text area width. Without wrapping it is
						// int.MaxValue. The result is raised to at least five characters, then
						// reduced by one. With characterWidth 7 and column 80, this gives 561 - 7
						// = 554. A text area 20 wide gives 35 - 7 = 28. Only the left views are
						// checked, and each display line set is dereferenced whenever its left
						// view exists.
						if (topLeftView != null)
							this.topDisplayLines.SetWrapWidth(Math.Max(wordWrapType != WordWrapType.None ? topDisplayLines.WordWrapColumnIndex > 0 ? topDisplayLines.WordWrapColumnIndex * characterWidth + 1 : topLeftView.TextAreaBounds.Width : int.MaxValue, characterWidth * 5) - characterWidth);
						if (this.bottomLeftView != null)
							bottomDisplayLines.SetWrapWidth(Math.Max(wordWrapType != WordWrapType.None ? bottomDisplayLines.WordWrapColumnIndex > 0 ? bottomDisplayLines.WordWrapColumnIndex * characterWidth + 1 : this.bottomLeftView.TextAreaBounds.Width : int.MaxValue, characterWidth * 5) - characterWidth);
						// Rebuilds run after both wrap widths are set, and only for sets marked
						// invalid.
						if (bottomDisplayLines != null && !bottomDisplayLines.IsValid)
							bottomDisplayLines.Rebuild();
						if (topDisplayLines != null && !this.topDisplayLines.IsValid)
							this.topDisplayLines.Rebuild();
					}
					if ((flags & RefreshFlags.InvalidateViewLayout) == RefreshFlags.InvalidateViewLayout) 
					{
						// The views are placed again (at once, or when painting resumes), and as their display lines may
						// have changed, their scroll ranges and carets follow
						Invalidate(QuaneniaSoftware.WinUICore.InvalidationLevels.Content, QuaneniaSoftware.WinUICore.InvalidationTypes.Layout);
						foreach (EditorView view in Views)
						{
							view.UpdateScrollBars(true, true);
							view.Selection.UpdateCaret(false);
							view.InvalidateArea(view.Bounds);
						}
					}
					break;
			}
		}

		/// <summary>
		/// Built on first read from the font and the text area back color. ReloadViewSettings
		/// clears it, so the next read picks up a new font.
		/// </summary>
		internal HighlightingStyleResolver HighlightingStyleResolver 
		{
			get
			{
				if (highlightingResolver == null)
					highlightingResolver = new HighlightingStyleResolver(Font, this.RendererResolved.TextAreaBackColor);
				return highlightingResolver;
			}
		}

		/// <summary>
		/// Creates one scroll bar per corner and orientation on first request. It gets the resolved
		/// renderer and becomes a child control, and later calls return the same instance. Any
		/// orientation other than Horizontal takes the vertical branch. An unknown position returns
		/// null and creates nothing.
		/// </summary>
		internal QuaneniaSoftware.WinUICore.ScrollBar GetScrollBar(EditorViewDefaults position, System.Windows.Forms.Orientation orientation) 
		{
			if (orientation == System.Windows.Forms.Orientation.Horizontal)
			{
				switch (position)
				{
					case EditorViewDefaults.TopLeft:
						if (topLeftHorizontalScrollBar == null)
						{
							topLeftHorizontalScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();
							topLeftHorizontalScrollBar.Orientation = System.Windows.Forms.Orientation.Horizontal;
							topLeftHorizontalScrollBar.Renderer = (IScrollBarRenderer)this.RendererResolved;
							Controls.Add(this.topLeftHorizontalScrollBar);
						}
						return this.topLeftHorizontalScrollBar;
					case EditorViewDefaults.TopRight:
						if (topRightHorizontalScrollBar == null)
						{
							topRightHorizontalScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();
							topRightHorizontalScrollBar.Orientation = System.Windows.Forms.Orientation.Horizontal;
							topRightHorizontalScrollBar.Renderer = (IScrollBarRenderer)this.RendererResolved;
							Controls.Add(this.topRightHorizontalScrollBar);
						}
						return this.topRightHorizontalScrollBar;
					case EditorViewDefaults.BottomLeft:
						if (bottomLeftHorizontalScrollBar == null)
						{
							bottomLeftHorizontalScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();
							bottomLeftHorizontalScrollBar.Orientation = System.Windows.Forms.Orientation.Horizontal;
							bottomLeftHorizontalScrollBar.Renderer = (IScrollBarRenderer)this.RendererResolved;
							Controls.Add(this.bottomLeftHorizontalScrollBar);
						}
						return this.bottomLeftHorizontalScrollBar;
					case EditorViewDefaults.BottomRight:
						if (bottomRightHorizontalScrollBar == null)
						{
							bottomRightHorizontalScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();
							bottomRightHorizontalScrollBar.Orientation = System.Windows.Forms.Orientation.Horizontal;
							bottomRightHorizontalScrollBar.Renderer = (IScrollBarRenderer)this.RendererResolved;
							Controls.Add(this.bottomRightHorizontalScrollBar);
						}
						return this.bottomRightHorizontalScrollBar;
					default:
						return null;
				}
			}
			else
			{
				switch (position)
				{
					case EditorViewDefaults.TopLeft:
						if (topLeftVerticalScrollBar == null)
						{
							this.topLeftVerticalScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();
							this.topLeftVerticalScrollBar.Orientation = System.Windows.Forms.Orientation.Vertical;
							this.topLeftVerticalScrollBar.Renderer = (IScrollBarRenderer)this.RendererResolved;
							Controls.Add(this.topLeftVerticalScrollBar);
						}
						return this.topLeftVerticalScrollBar;
					case EditorViewDefaults.TopRight:
						if (topRightVerticalScrollBar == null)
						{
							this.topRightVerticalScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();
							this.topRightVerticalScrollBar.Orientation = System.Windows.Forms.Orientation.Vertical;
							this.topRightVerticalScrollBar.Renderer = (IScrollBarRenderer)this.RendererResolved;
							Controls.Add(this.topRightVerticalScrollBar);
						}
						return this.topRightVerticalScrollBar;
					case EditorViewDefaults.BottomLeft:
						if (bottomLeftVerticalScrollBar == null)
						{
							this.bottomLeftVerticalScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();
							this.bottomLeftVerticalScrollBar.Orientation = System.Windows.Forms.Orientation.Vertical;
							this.bottomLeftVerticalScrollBar.Renderer = (IScrollBarRenderer)this.RendererResolved;
							Controls.Add(this.bottomLeftVerticalScrollBar);
						}
						return this.bottomLeftVerticalScrollBar;
					case EditorViewDefaults.BottomRight:
						if (bottomRightVerticalScrollBar == null)
						{
							this.bottomRightVerticalScrollBar = new QuaneniaSoftware.WinUICore.ScrollBar();
							this.bottomRightVerticalScrollBar.Orientation = System.Windows.Forms.Orientation.Vertical;
							this.bottomRightVerticalScrollBar.Renderer = (IScrollBarRenderer)this.RendererResolved;
							Controls.Add(this.bottomRightVerticalScrollBar);
						}
						return this.bottomRightVerticalScrollBar;
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// Loaded from the assembly's resources on first use, then cached.
		/// </summary>
		internal System.Windows.Forms.Cursor IncrementalSearchBackwardCursor 
		{ 
			get 
			{
				if (this.backwardSearchCursor == null)
					this.backwardSearchCursor = AssemblyInfo.Instance.Resources.GetCursor(CursorResource.IncrementalSearchBackward);
				return this.backwardSearchCursor;
			} 
		}

		/// <summary>
		/// Loaded from the assembly's resources on first use, then cached.
		/// </summary>
		internal System.Windows.Forms.Cursor IncrementalSearchForwardCursor
		{ 
			get 
			{
				if (this.forwardSearchCursor == null)
					this.forwardSearchCursor = AssemblyInfo.Instance.Resources.GetCursor(CursorResource.IncrementalSearchForward);
				return this.forwardSearchCursor;
			} 
		}

		/// <summary>
		/// Re-applies view settings in order: scroll bar types, word wrap and rendering, then each
		/// view's selection and scroll bars, then layout, height and caret. A non-empty selection
		/// whose mode is no longer enabled is collapsed. When notifySelections is set, each
		/// selection gets an empty programmatic replacement at offset 0 as its modification notice.
		/// </summary>
		private void UpdateViews(bool invalidateWordWrap, bool notifySelections) 
		{
			foreach (EditorView view in Views)
				view.UpdateScrollBarType();

			// The literal 0 converts to RefreshFlags, and this combined value is handled by the
			// default branch of ApplyRefreshAction.
			ApplyRefreshAction((invalidateWordWrap ? RefreshFlags.InvalidateWordWrapFlags : 0) | RefreshFlags.InvalidateRenderer | RefreshFlags.ProcessWordWrap);
			foreach (EditorView view in Views)
			{
				if (!view.Selection.IsZeroLength && !IsSelectionModeEnabled(view.Selection.Mode))
					view.Selection.Collapse();
				view.UpdateScrollBars(true, true);
				if (notifySelections)
					view.Selection.ApplyModification(new DocumentModificationEventArgs(currentDocument, new DocumentModification(currentDocument, DocumentModificationType.Typing, 0, string.Empty, string.Empty, DocumentModificationFlags.TextReplacement | DocumentModificationFlags.ProgrammaticTextReplacement)));
			}

			// Layout is invalidated after the scroll bars are updated, which updates them again
			// along with the carets.
			ApplyRefreshAction(RefreshFlags.InvalidateViewLayout);
			UpdateHeightToFont();
			if (selectedView == null)
				return;

			selectedView.EnsureCaretVisibleNow();
		}

		/// <summary>
		/// The rendering cache is initialized first, so the characterWidth read next is the new
		/// one. Clearing highlightingResolver makes the next read rebuild it with the current font
		/// and back color.
		/// </summary>
		private void ReloadViewSettings() 
		{
			renderingCache.Initialize(true);
			characterWidth = this.renderingCache.CharacterWidth;
			highlightingResolver = null;
			ApplyRefreshAction(RefreshFlags.SyntaxEditorFontChanged);
			UpdateHeightToFont();
			GdiNative.SetCompositionFont(Handle, Font);
			if (this.selectedView != null)
				selectedView.ScrollToCaret();
		}

		/// <summary>
		/// Discards cached rendering for the range and refreshes it in each display line set that
		/// exists.
		/// </summary>
		internal void RefreshTextRange(TextRange range) 
		{
			this.renderingCache.InvalidateRange(range);
			if (bottomDisplayLines != null)
				this.bottomDisplayLines.RefreshRange(range);
			if (this.topDisplayLines != null)
				topDisplayLines.RefreshRange(range);
		}

		/// <summary>
		/// Built once: a bitmap the size of the NoMoveVert cursor, created with the resolution of a
		/// graphics object for this control, cleared to transparent, with the cursor drawn on it.
		/// Both graphics objects are disposed, and the bitmap is kept in panVerticalImage.
		/// </summary>
		internal Bitmap PanVerticalImage 
		{ 
			get 
			{
				if (this.panVerticalImage == null)
				{
					Graphics graphics = CreateGraphics();
					this.panVerticalImage = new Bitmap(Cursors.NoMoveVert.Size.Width, Cursors.NoMoveVert.Size.Height, graphics);
					graphics.Dispose();
					graphics = System.Drawing.Graphics.FromImage(this.panVerticalImage);
					graphics.Clear(Color.Transparent);
					Cursors.NoMoveVert.Draw(graphics, new Rectangle(0, 0, this.panVerticalImage.Width, this.panVerticalImage.Height));
					graphics.Dispose();
				}

				return this.panVerticalImage;
			} 
		}
	}
}
