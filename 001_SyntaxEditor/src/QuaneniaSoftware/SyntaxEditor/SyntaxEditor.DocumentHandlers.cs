/*
 * Sets up the editor control's default state and connects it to its document, its views and a
 * small timer-based refresh scheduler. Document handlers keep the rendering cache, the two
 * display-line collections (one for the top views, one for the bottom views), selections and
 * scroll bars in step with text edits. Handlers that the document may raise on another thread
 * forward their work to the UI thread and skip it if the control is already disposed. Deferred
 * work runs through seven scheduler slots that share one WinForms timer. ScheduleRefreshWithDelay
 * arms a slot, and ProcessRefreshQueue runs every expired callback and sets the timer for the slot
 * due soonest.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor {
	
	/// <summary>
	/// Provides a powerful syntax highlighting editor.
	/// </summary>
	public partial class SyntaxEditor: UIControl, ICommandTarget {

		// Events
		/// <summary>
		/// Occurs after a trigger is activated.
		/// </summary>
		[Category("Action"), Description("Occurs after a trigger is activated.")]
		public event TriggerEventHandler TriggerActivated {
			// Event handlers are added and removed under a lock on the control, so subscriptions
			// made from other threads do not lose each other's updates.
			add { lock (this) { triggerActivatedHandler += value; } }
			remove { lock (this) { triggerActivatedHandler -= value; } }
		}

		/// <summary>
		/// Occurs after a delay following the raising of the DocumentTextChanged and DocumentSemanticParseDataChanged events, allowing for updating of user interface controls external to SyntaxEditor.
		/// </summary>
		[Category("Action"), Description("Occurs after a delay following the raising of the DocumentTextChanged and DocumentSemanticParseDataChanged events, allowing for updating of user interface controls external to SyntaxEditor.")]
		public event System.EventHandler UserInterfaceUpdate {
			add { lock (this) { userInterfaceUpdateHandler += value; } }
			remove { lock (this) { userInterfaceUpdateHandler -= value; } }
		}

		/// <summary>
		/// Occurs when a user margin display line needs painting.
		/// </summary>
		[Category("Action"), Description("Occurs when a user margin display line needs painting.")]
		public event UserMarginPaintEventHandler UserMarginPaint {
			add { lock (this) { userMarginPaintHandler += value; } }
			remove { lock (this) { userMarginPaintHandler -= value; } }
		}

		/// <summary>
		/// Occurs when an EditorView is about to update its BracketHighlighting tokens.
		/// </summary>
		[Category("Action"), Description("Occurs when an EditorView is about to update its BracketHighlighting tokens.")]
		public event EditorViewBracketHighlightingEventHandler ViewBracketHighlightingUpdate {
			add { lock (this) { viewBracketHighlightingUpdateHandler += value; } }
			remove { lock (this) { viewBracketHighlightingUpdateHandler -= value; } }
		}

		/// <summary>
		/// Occurs when an EditorView is scrolled horizontally.
		/// </summary>
		[Category("Action"), Description("Occurs when an EditorView is scrolled horizontally.")]
		public event EditorViewEventHandler ViewHorizontalScroll {
			add { lock (this) { viewHorizontalScrollHandler += value; } }
			remove { lock (this) { viewHorizontalScrollHandler -= value; } }
		}

		/// <summary>
		/// Occurs when a mouse button is pressed over an EditorView.
		/// </summary>
		[Category("Action"), Description("Occurs when a mouse button is pressed over an EditorView.")]
		public event EditorViewMouseEventHandler ViewMouseDown {
			add { lock (this) { viewMouseDownHandler += value; } }
			remove { lock (this) { viewMouseDownHandler -= value; } }
		}

		/// <summary>
		/// Occurs when the mouse is hovered over an EditorView.
		/// </summary>
		[Category("Action"), Description("Occurs when the mouse is hovered over an EditorView.")]
		public event EditorViewMouseEventHandler ViewMouseHover {
			add { lock (this) { viewMouseHoverHandler += value; } }
			remove { lock (this) { viewMouseHoverHandler -= value; } }
		}

		/// <summary>
		/// Occurs when a view split is added.
		/// </summary>
		[Category("Action"), Description("Occurs when a view split is added.")]
		public event SyntaxEditorSplitEventHandler ViewSplitAdded {
			add { lock (this) { viewSplitAddedHandler += value; } }
			remove { lock (this) { viewSplitAddedHandler -= value; } }
		}

		/// <summary>
		/// Occurs when a view split is moved.
		/// </summary>
		[Category("Action"), Description("Occurs when a view split is moved.")]
		public event SyntaxEditorSplitEventHandler ViewSplitMoved {
			add { lock (this) { viewSplitMovedHandler += value; } }
			remove { lock (this) { viewSplitMovedHandler -= value; } }
		}

		/// <summary>
		/// Occurs when a view split is removed.
		/// </summary>
		[Category("Action"), Description("Occurs when a view split is removed.")]
		public event SyntaxEditorSplitEventHandler ViewSplitRemoved {
			add { lock (this) { viewSplitRemovedHandler += value; } }
			remove { lock (this) { viewSplitRemovedHandler -= value; } }
		}

		/// <summary>
		/// Occurs when an EditorView is scrolled vertically.
		/// </summary>
		[Category("Action"), Description("Occurs when an EditorView is scrolled vertically.")]
		public event EditorViewEventHandler ViewVerticalScroll {
			add { lock (this) { viewVerticalScrollHandler += value; } }
			remove { lock (this) { viewVerticalScrollHandler -= value; } }
		}

		/// <summary>
		/// Occurs when the WordWrap property is changed.
		/// </summary>
		[Category("Action"), Description("Occurs when the WordWrap property is changed.")]
		public event EventHandler WordWrapChanged {
			add { lock (this) { wordWrapChangedHandler += value; } }
			remove { lock (this) { wordWrapChangedHandler -= value; } }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxEditor"/> class.
		/// </summary>
		public SyntaxEditor(): base() {
			// Initialize the default field values
			acceptsTab = true;
			allowDrag = true;
			// Text dragged from this or another view is dropped through the OnDrag* overrides, which run only for a drop target
			AllowDrop = true;
			autoReplaceEnabled = true;
			bracketHighlightingInclusive = false;
			bracketHighlightingVisible = false;
			characterWidth = 12;
			commandLinks = new CommandLinkCollection();
			contentDividersVisible = false;
			currentLineHighlightingVisible = false;
			cutCopyBlankLineWhenNoSelection = true;
			cutCopyDragWithHtml = false;
			cutCopyDragWithRtf = true;
			defaultContextMenuEnabled = true;
			isDisposing = false;
			dragDropTextReselectEnabled = true;
			activeListeners = new ArrayList();
			hideSelection = false;
			indentationGuidesVisible = true;
			indentType = QuaneniaSoftware.SyntaxEditor.IndentType.Smart;
			indicatorMarginVisible = true;
			indicatorMarginWidth = 18;
			lineNumberMarginVisible = false;
			lineNumberMarginWidth = 42;
			keyPressTriggersEnabled = true;
			minimumDisplayLineHeight = 17;
			moveCaretToNextLineAtLineEnd = true;
			moveCaretToPreviousLineAtLineStart = true;
			scrollBarMode = QuaneniaSoftware.SyntaxEditor.ScrollBarType.ForcedBoth;
			scrollPastDocumentEnd = false;
			scrollToCaretOnSelectAll = true;
			selectionCollapsesOnCopy = false;
			selectionCollapsesToAnchor = false;
			selectionMarginWidth = 14;
			selectionModesEnabled = SelectionModes.ContinuousStream | SelectionModes.Block;
			selectionMovesOnRightClick = true;
			syncRoot = new object();
			unicodeEnabled = true;
			disabledRenderingForReadOnly = false;
			userMarginVisible = false;
			userMarginWidth = 75;
			variableWidthFont = false;
			verticalScrollBarHintDefaultText = "";
			verticalScrollBarHintEnabled = false;
			virtualSpaceAtDocumentEndEnabled = false;
			virtualSpaceAtLineEndEnabled = false;
			whitespaceHardLineEndCharacter = '¶';
			whitespaceLineEndsVisible = false;
			whitespaceSoftLineEndCharacter = '¶';
			whitespaceSpacesVisible = false;
			whitespaceTabsVisible = false;
			wordWrapType = WordWrapType.None;
			wordWrapColumnIdx = -1;
			wordWrapGlyphVisible = false;
			horizontalSplitRatio = 0f;
			horizontalSplitTop = 0;
			// The smallest allowed pane size is three times the system's horizontal scroll bar
			// height.
			minimumPaneSize = SystemInformation.HorizontalScrollBarHeight * 3;
			splitType = SyntaxEditorSplitType.FourWay;
			splitterSize = 5;
			verticalSplitRatio = 0f;
			leftPaneWidth = 0;

			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.Opaque, true);

			// Store the license for invocation of design-time only features
			QuaneniaLicenseProvider.EnsureLicenseProvider(this, typeof(SyntaxEditorLicenseProvider));
			// The result is stored as a QuaneniaLicense, or null when the validated license is of
			// another type.
			license = LicenseManager.Validate(typeof(SyntaxEditor), this) as QuaneniaLicense;

			// Initialize the coordinator
			this.renderingCache = new EditorCoordinator(this);
			
			// Set the default settings
			this.ResetCommandLinks();

			this.ResetFont();
			this.ResetLineNumberMarginFont();
			this.ResetUserMarginFont();
			// A new empty Document is attached so the editor always has a current document from
			// the start.
			this.SetDocument(new Document());

			// Create default features
			this.autoReplaceEntries = new AutoReplaceEntryCollection();
			this.caret = new Caret(this);

			// Hook into these events internally
			this.InitializeRefreshScheduler();

			this.columnGuides = new ColumnGuideCollection(this);
			this.intelliPrompt = new IntelliPrompt(this);

			this.macroRecorder = new MacroRecording(this);
			this.printConfiguration = new PrintSettings(this);

			// Create user interface features
			this.scrollBarBottomButtons = new EditorViewButtonCommandCollection(this, Sides.Bottom);
			this.scrollBarLeftButtons = new EditorViewButtonCommandCollection(this, Sides.Left);
			this.scrollBarRightButtons = new EditorViewButtonCommandCollection(this, Sides.Right);
			this.scrollBarTopButtons = new EditorViewButtonCommandCollection(this, Sides.Top);

			// Create the default views
			this.ResetViews();

		}

		private void MarshalDocumentModification(object sender, DocumentModificationEventArgs e) {
			if (!base.IsDisposed) {
				// Modifications whose dirty range is TextRange.Deleted are ignored. The rest are
				// processed on the UI thread, either directly or through SemanticParserService.
				if (e.DirtyTextRange != TextRange.Deleted) {
					try {
						if (base.InvokeRequired) {
							SemanticParserService.InvokeOnUIThread(this, new DocumentModificationEventHandler(this.UpdateDisplayLinesAfterModification), new object[] {sender, e}, false);
						}
						else {
							this.UpdateDisplayLinesAfterModification(sender, e);
						}
					}
					catch (ObjectDisposedException) {
					}
				}
			}
		}

		private void UpdateDisplayLinesAfterModification(object sender, DocumentModificationEventArgs e) {
			if (base.IsDisposed) {
				return;
			}
			if (this.bottomDisplayLines != null) {
				int count = this.bottomDisplayLines.Count;
				this.bottomDisplayLines.RefreshRange(e.DirtyTextRange);
				// Scroll bars are updated only when the number of display lines changed, because a
				// refresh that keeps the count does not change the scroll range.
				if (count != this.bottomDisplayLines.Count) {
					if (this.bottomRightView != null) {
						this.bottomRightView.UpdateScrollBars(false, true);
					}
					if (this.bottomLeftView != null) {
						this.bottomLeftView.UpdateScrollBars(false, true);
					}
				}
			}
			if (topDisplayLines != null) {
				int count = topDisplayLines.Count;
				topDisplayLines.RefreshRange(e.DirtyTextRange);
				if (count != topDisplayLines.Count) {
					if (topRightView != null) {
						topRightView.UpdateScrollBars(false, true);
					}
					if (this.topLeftView != null) {
						this.topLeftView.UpdateScrollBars(false, true);
					}
				}
			}
			// The outlining-complete event is raised before the control is invalidated, so
			// subscribers see the refreshed display lines.
			OnDocumentAutomaticOutliningComplete(e);
			this.Invalidate();
		}

		private void HandleIndicatorAdded(object sender, IndicatorEventArgs e) {
			// An indicator that changes the font can change glyph widths. Its range is therefore
			// dropped from the rendering cache and its lines are re-measured in both display-line
			// collections.
			if (e.Indicator.HasFontChange) {
				if (e.Indicator is SpanIndicator) {
					this.renderingCache.InvalidateRange(((SpanIndicator) e.Indicator).TextRange);
					if (this.bottomDisplayLines != null) {
						this.bottomDisplayLines.RefreshIndicator(e.Indicator as SpanIndicator);
					}
					if (topDisplayLines != null) {
						topDisplayLines.RefreshIndicator(e.Indicator as SpanIndicator);
					}
				}
			}
			
			// Code snippet indicators get no repaint and raise no public event, whether added,
			// removed or resized.
			if (e.Indicator is CodeSnippetIndicator) {
				return;
			}
			this.Invalidate();
			OnDocumentIndicatorAdded(e);
		}

		private void HandleIndicatorRemoved(object sender, IndicatorEventArgs e) {
			if (e.Indicator.HasFontChange) {
				if (e.Indicator is SpanIndicator) {
					this.renderingCache.InvalidateRange(((SpanIndicator) e.Indicator).TextRange);
					if (this.bottomDisplayLines != null) {
						this.bottomDisplayLines.RefreshIndicator(e.Indicator as SpanIndicator);
					}
					if (topDisplayLines != null) {
						topDisplayLines.RefreshIndicator(e.Indicator as SpanIndicator);
					}
				}
			}
			
			if (e.Indicator is CodeSnippetIndicator) {
				return;
			}
			this.Invalidate();
			OnDocumentIndicatorRemoved(e);
		}

		private void HandleIndicatorResized(object sender, IndicatorEventArgs e) {
			if (e.Indicator is CodeSnippetIndicator) {
				return;
			}
			this.Invalidate();
			OnDocumentIndicatorResized(e);
		}

		private void HandleDocumentModifiedChanged(object sender, EventArgs e) {
			OnDocumentModifiedChanged(e);
		}

		private void HandleDocumentMultilineChanged(object sender, EventArgs e) {
			this.UpdateViews(false, false);
		}

		private void HandleDocumentOutliningModeChanged(object sender, EventArgs e) {
			this.RefreshOutlining();
		}

		private void HandleOutliningNodeExpandedChanged(object sender, OutliningNodeEventArgs e) {
			if (base.IsDisposed) {
				return;
			}
			
			try {
				// A node hidden under a collapsed ancestor is not visible either way, so only
				// nodes without collapsed ancestors refresh their text range.
				if (!e.OutliningNode.HasCollapsedAncestors) {
					if (base.InvokeRequired) {
						SemanticParserService.InvokeOnUIThread(this, new TextRangeAction(this.RefreshOutlining), new object[] {new TextRange(e.OutliningNode.StartOffset, e.OutliningNode.EndOffset)}, false);
					}
					else {
						this.RefreshOutlining(new TextRange(e.OutliningNode.StartOffset, e.OutliningNode.EndOffset));
					}
				}
				OnDocumentOutliningNodeExpandedChanged(e);
			}
			catch (ObjectDisposedException) {
			}
		}

		private void HandleDocumentPreTextChanged(object sender, DocumentModificationEventArgs e) {
			this.renderingCache.ApplyModification(e);
			if (this.bottomDisplayLines != null) {
				this.bottomDisplayLines.ApplyModification(e);
			}
        
			if (topDisplayLines != null) {
				topDisplayLines.ApplyModification(e);
			}

			if (this.lineNumberMarginVisible) {
				// The line number margin is re-laid out only when the digit count of the last line
				// number changes. With base 1, growing from 99 to 100 lines gives 100 now and 99
				// before the change, which is 3 digits against 2, so a refresh runs.
				int lastLineNumber = currentDocument.AutoLineNumberingBase + currentDocument.Lines.Count;
				int digitCount = lastLineNumber.ToString().Length;
				lastLineNumber = currentDocument.AutoLineNumberingBase + currentDocument.Lines.Count - e.Modification.LinesDelta;
				if (digitCount != lastLineNumber.ToString().Length) {
					this.ApplyRefreshAction(RefreshFlags.LineNumbers | RefreshFlags.Layout);
				}
			}

			// Each view's selection is shifted by the same modification, so its offsets still
			// point at the same text after the edit.
			foreach (EditorView view in Views) {
				view.UpdateScrollBars(true, true);
				view.Selection.ApplyModification(e);
			}
			if (this.intelliPrompt.SmartTag.ClearOnDocumentModification) {
				this.intelliPrompt.SmartTag.Clear();
			}
        }

		private void HandleDocumentPreTextChanging(object sender, DocumentModificationEventArgs e) {
			OnDocumentPreTextChanging(e);
        }

		private void HandleDocumentSemanticParseDataChanged(object sender, EventArgs e) {
			if (base.IsDisposed) {
				return;
			}

			try {
				if (base.InvokeRequired) {
					SemanticParserService.InvokeOnUIThread(this, new EventArgsAction(this.HandleSemanticParseDataChanged), new object[] {e}, false);
				}
				else {
					this.HandleSemanticParseDataChanged(e);
				}
			}
			catch (ObjectDisposedException) {
			}
		}

		private void HandleSyntaxLanguageChanged(object sender, SyntaxLanguageEventArgs e) {
			this.renderingCache.Reset(true);
        }
        
		private void HandleSyntaxLanguageLoaded(object sender, SyntaxLanguageEventArgs e) {
			this.HandleSyntaxLanguageChanged(sender, e);
			this.OnDocumentSyntaxLanguageLoaded(e);
		}

		private void HandleSyntaxLanguageLoading(object sender, SyntaxLanguageEventArgs e) {
			OnDocumentSyntaxLanguageLoading(e);
		}

		private void HandleDocumentTextChanged(object sender, DocumentModificationEventArgs e) {
			this.OnDocumentTextChanged(e);
			this.OnTextChanged(EventArgs.Empty);
        
			foreach (EditorView view in Views) {
				view.OnDocumentModified(e);
			}
        
			// Collapsed outlining nodes that contain the edit start are expanded, walking upward
			// until the root, so the edited text is not left hidden. A collapsed node that starts
			// exactly at the edit stays collapsed when the edit is a text replacement.
			OutliningNode node = currentDocument.Outlining.RootNode.FindNodeRecursive(e.Modification.StartOffset);
			if (node != null) {
				while (!node.IsRoot) {
					if (!node.Expanded) {
						if ((node.StartOffset != e.Modification.StartOffset) || (!e.Modification.HasFlag(DocumentModificationFlags.TextReplacement))) {
							node.Expanded = true;
						}
					}
					node = node.ParentNode;
				}
			}
			// With a positive delay, the user interface update goes through scheduler slot 5,
			// whose callback is RaiseUserInterfaceUpdate. Each new edit restarts that delay, so
			// bursts of typing raise the event once.
			if (currentDocument.Language.UserInterfaceUpdateDelay > 0) {
				this.ScheduleRefreshWithDelay(5, currentDocument.Language.UserInterfaceUpdateDelay);
			}
			else {
				RaiseUserInterfaceUpdate(this);
			}
        }

		private void HandleDocumentTextChanging(object sender, DocumentModificationEventArgs e) {
			// Listeners are walked from last to first, and each index is checked against the
			// current count, so a listener that removes entries from activeListeners during its
			// callback does not cause an out-of-range index.
			for (int index = (activeListeners.Count - 1); (index >= 0); index--) {
				if (index < activeListeners.Count) {
					((ISmartTagListener) activeListeners[index]).OnDocumentTextChanging(e);
				}
			}
			OnDocumentTextChanging(e);
		}

		private void HandleUndoRedoStateChanged(object sender, UndoRedoStateChangedEventArgs e) {
			OnDocumentUndoRedoStateChanged(e);
        }
        
		private void PerformUserInterfaceCommand(object sender, UserInterfaceCommandEventArgs e) {
			if (base.IsDisposed) {
				return;
			}

			try {
				if (base.InvokeRequired) {
					// The fourth argument is true only when the flags are exactly Layout.
					SemanticParserService.InvokeOnUIThread(this, new InvalidationAction(this.ApplyRefreshAction), new object[] {e.GetRefreshFlags()}, (e.GetRefreshFlags() == RefreshFlags.Layout));
				}
				else {
					this.ApplyRefreshAction(e.GetRefreshFlags());
				}
			}
			catch (ObjectDisposedException) {
			}
		}

		private void HandleFormDeactivate(object sender, EventArgs e) {
			if (this.activationForm != null) {
				// Listeners are closed only when focus has moved to a form other than the
				// activation form, and only if they ask to close on deactivate.
				if (Form.ActiveForm != this.activationForm) {
					for (int index = (activeListeners.Count - 1); (index >= 0); index--) {
						if ((index < activeListeners.Count)  && ((ISmartTagListener) activeListeners[index]).ShouldCloseOnDeactivate()) {
							((ISmartTagListener) activeListeners[index]).Close();
						}
					}
				}
			}
		}

		private void HandleRendererPropertyChanged(object sender, EventArgs e) {
			// The cached highlighting resolver is cleared, and the content is then invalidated for
			// both content and layout.
			this.highlightingResolver = null;
			this.Invalidate(InvalidationLevels.Content, InvalidationTypes.Content | InvalidationTypes.Layout);
		}

		private void HandleUpdateTimerTick(object sender, EventArgs e) {
			this.ProcessRefreshQueue();
		}

		private void InitializeRefreshScheduler() {
			this.refreshScheduler = new EditorLayoutState();
			this.refreshScheduler.timer = new System.Windows.Forms.Timer();
			this.refreshScheduler.timer.Enabled = false;
			this.refreshScheduler.timer.Tick += new EventHandler(this.HandleUpdateTimerTick);

			// Seven slots are created. Slot 0 calls the caret and slot 5 raises the user interface
			// update. The other slots run nothing until SetRefreshCallback assigns them a
			// callback.
			this.refreshScheduler.entries = new TimedEntry[7];
			this.refreshScheduler.entries[0] = new TimedEntry();
			this.refreshScheduler.entries[0].callback = new EditorCallback(this.caret.HandleScheduledRefresh);

			this.refreshScheduler.entries[1] = new TimedEntry();
    		this.refreshScheduler.entries[2] = new TimedEntry();
    		this.refreshScheduler.entries[3] = new TimedEntry();
    		this.refreshScheduler.entries[4] = new TimedEntry();
    		
			this.refreshScheduler.entries[5] = new TimedEntry();
			this.refreshScheduler.entries[5].callback = new EditorCallback(this.RaiseUserInterfaceUpdate);

			this.refreshScheduler.entries[6] = new TimedEntry();
        }
        
		private void DisposeRefreshScheduler() {
			// Clearing the entries makes IsRefreshPending return false from now on. The timer is
			// unhooked before it is disposed, so a late tick cannot reach the handler.
			this.refreshScheduler.entries = null;
			if (this.refreshScheduler.timer != null) {
				this.refreshScheduler.timer.Tick -= new EventHandler(this.HandleUpdateTimerTick);
				this.refreshScheduler.timer.Enabled = false;
				this.refreshScheduler.timer.Dispose();
				this.refreshScheduler.timer = null;
			}
		}

		internal bool IsRefreshPending(int index) {
			if (this.refreshScheduler.entries == null) {
				return false;
			}
			// A slot is pending exactly while its remaining delay is greater than zero.
			return (this.refreshScheduler.entries[index].delay > 0);
        }
        
		private void RaiseUserInterfaceUpdate(SyntaxEditor editor) {
			currentDocument.Language.RaiseUserInterfaceUpdate(this, EventArgs.Empty);
			OnUserInterfaceUpdate(EventArgs.Empty);
        }

		private void ProcessRefreshQueue() {
			// The depth counter tells ScheduleRefreshWithDelay and CancelRefresh that a pass is
			// already running, so callbacks that reschedule do not start a nested pass.
			this.refreshScheduler.processingDepth++;
			try {
				int nextInterval = int.MaxValue;
				for (int index = 0; (index < this.refreshScheduler.entries.Length); index++) {
					TimedEntry entry = this.refreshScheduler.entries[index];
					if (entry.delay > 0) {
						int elapsed = (int) DateTime.Now.Subtract(entry.timestamp).TotalMilliseconds;
						if (elapsed >= entry.delay) {
							// The delay is cleared before the callback runs, so a callback can
							// reschedule its own slot. The check that follows then counts that new
							// delay.
							entry.delay = 0;
							if (entry.callback != null) {
								entry.callback(this);
							}
						}
						if (entry.delay > 0) {
							elapsed = (int) DateTime.Now.Subtract(entry.timestamp).TotalMilliseconds;
							// The next tick is set for the slot due soonest, but never less than
							// 50 ms away. A slot with 300 ms delay and 280 ms elapsed leaves 20
							// ms, which is raised to 50.
							nextInterval = Math.Min(nextInterval, Math.Max(50, entry.delay - elapsed));
						}
					}
				}

				// int.MaxValue means no slot is pending. In that case the interval is left
				// unchanged and the timer is stopped below.
				if ((nextInterval > 0) && (nextInterval != int.MaxValue)) {
					this.refreshScheduler.timer.Interval = nextInterval;
				}

				try {
					if ((nextInterval > 0) && (nextInterval != int.MaxValue)) {
						if (!this.refreshScheduler.timer.Enabled) {
							this.refreshScheduler.timer.Start();
						}
					}
					else if (this.refreshScheduler.timer.Enabled) {
						this.refreshScheduler.timer.Stop();
					}
				}
				catch {
				}
			}
			finally {
				this.refreshScheduler.processingDepth--;
			}
		}

		internal void SetRefreshCallback(int index, EditorCallback callback) {
			if (this.refreshScheduler != null && this.refreshScheduler.entries != null) {
				this.refreshScheduler.entries[index].callback = callback;
			}
		}

		internal void ScheduleRefresh(int index) {
			// The slot is rescheduled with the delay it was last given.
			this.ScheduleRefreshWithDelay(index, this.refreshScheduler.entries[index].lastDelay);
		}

		internal void ScheduleRefreshWithDelay(int index, int delay) {
			this.CancelRefresh(index);
			// The delay is stored as a short, so it is capped at 32767 ms, and a request for 40000
			// ms waits 32767 ms. A delay of zero or less leaves the slot idle.
			this.refreshScheduler.entries[index].delay = (short) Math.Min(short.MaxValue, delay);
			this.refreshScheduler.entries[index].lastDelay = this.refreshScheduler.entries[index].delay;
			this.refreshScheduler.entries[index].timestamp = DateTime.Now;
			// The queue is processed straight away, outside a running pass, so the timer interval
			// is set for the new deadline.
			if (this.refreshScheduler.processingDepth == 0) this.ProcessRefreshQueue();
		}
	
		internal void CancelRefresh(int index) {
			if (this.IsRefreshPending(index)) {
				this.refreshScheduler.entries[index].delay = 0;
				// Cancelling reprocesses the queue so the timer stops once no slot is pending.
				if (this.refreshScheduler.processingDepth == 0) {
			        this.ProcessRefreshQueue();
		        }
	        }
		}
		
		private void HandleCopyRequested(object sender, EventArgs e) {
			this.SelectedView.CopyToClipboard();
		}

		private void HandleCutRequested(object sender, EventArgs e) {
			this.SelectedView.CutToClipboard();
		}

		private void HandleDeleteRequested(object sender, EventArgs e) {
			this.SelectedView.Delete();
		}

		private void HandlePasteRequested(object sender, EventArgs e) {
			this.SelectedView.PasteFromClipboard();
		}

		private void HandleRedoRequested(object sender, EventArgs e) {
			this.currentDocument.UndoRedo.Redo();
		}

		private void HandleSelectAllRequested(object sender, EventArgs e) {
			this.SelectedView.Selection.SelectAll();
		}

		private void HandleUndoRequested(object sender, EventArgs e) {
			this.currentDocument.UndoRedo.Undo();
		}

		private bool ShowContextMenu(bool mouseTriggered) {
			Point mouseLocation = base.PointToClient(Control.MousePosition);
			Point menuLocation = mouseLocation;
			if (!mouseTriggered) {
				Rectangle caretBounds = this.SelectedView.GetCharacterBounds(this.SelectedView.Selection.EndEditPosition);
				// For a keyboard request, the menu is placed at the bottom-left of the caret's
				// character, clamped into the client area. A caret left edge of 500 in a client
				// area 400 pixels wide becomes 399.
				menuLocation = new Point(Math.Max(base.ClientRectangle.Left, Math.Min(base.ClientRectangle.Right - 1, caretBounds.Left)), Math.Max(base.ClientRectangle.Top, Math.Min(base.ClientRectangle.Bottom - 1, caretBounds.Bottom)));
			}
			// The request event is always raised first. The method returns true only when it shows
			// the default menu, which happens only if that menu is enabled and no ContextMenu is
			// assigned.
			this.OnContextMenuRequested(new ContextMenuRequestEventArgs(menuLocation, mouseLocation, mouseTriggered));
			bool hasContextMenu = (this.ContextMenu != null);
			if (!this.defaultContextMenuEnabled) {
				return false;
			}
			if (hasContextMenu) {
				return false;
			}
			ContextMenu menu = this.GetDefaultContextMenu();
			menu.Show(this, menuLocation);
			return true;
		}

		internal void SetSelectedView(EditorView view) {
			if (view == null) {
				return;
			}
			if (this.selectedView != view) {
				EditorView previousView = this.selectedView;
				this.selectedView = view;
				if (previousView != null) {
					// The old view loses focus before the new one gains it.
					previousView.EndFocus();
				}
				this.SelectedView.BeginFocus();
				for (int index = (this.activeListeners.Count - 1); (index >= 0); index--) {
					if (index < activeListeners.Count) {
						((ISmartTagListener) this.activeListeners[index]).OnSelectedViewChanged(EventArgs.Empty);
					}
				}
				// The public event and the IntelliPrompt notification are skipped while the
				// control is disposing, but the views and listeners are still updated.
				if (!this.isDisposing) {
					this.OnSelectedViewChanged(EventArgs.Empty);
					this.intelliPrompt.OnSelectedViewChanged();
				}
			}
		}

		private void AddEditorView(EditorViewDefaults position) {
			if (this.HasViewAt(position)) {
				return;
			}

			EditorView view = new EditorView(this, position);
			DisplayLineCollection lines;
			// Both bottom views share one display-line collection and both top views share
			// another. Each collection is created when the first view in its half is added.
			if ((position == EditorViewDefaults.BottomLeft) || (position == EditorViewDefaults.BottomRight)) {
				if (this.bottomDisplayLines == null) {
					this.bottomDisplayLines = new DisplayLineCollection(this, false);
				}
				lines = this.bottomDisplayLines;
			}
			else {
				if (topDisplayLines == null) {
					topDisplayLines = new DisplayLineCollection(this, false);
				}
				lines = topDisplayLines;
			}
			view.SetDisplayLines(lines);
			view.UpdateScrollBarType();
			Views.AddInternal(view);

			switch (position) {
			case EditorViewDefaults.TopLeft:
				this.topLeftView = view;
				break;

			case EditorViewDefaults.BottomRight:
				this.bottomRightView = view;
				break;

			case EditorViewDefaults.TopRight:
				topRightView = view;
				break;

			case EditorViewDefaults.BottomLeft:
				this.bottomLeftView = view;
				break;
			}

			// A new view starts with the same selection range and mode as the view that is
			// currently selected.
			if (this.selectedView != null) {
				view.Selection.SelectRange(this.selectedView.Selection.StartEditPosition, this.selectedView.Selection.EndEditPosition, this.selectedView.Selection.Mode);
			}
		}

	}
}
