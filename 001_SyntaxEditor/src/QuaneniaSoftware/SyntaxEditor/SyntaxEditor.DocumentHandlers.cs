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
			add { lock (this) { triggerHandler += value; } }
			remove { lock (this) { triggerHandler -= value; } }
		}

		/// <summary>
		/// Occurs after a delay following the raising of the DocumentTextChanged and DocumentSemanticParseDataChanged events, allowing for updating of user interface controls external to SyntaxEditor.
		/// </summary>
		[Category("Action"), Description("Occurs after a delay following the raising of the DocumentTextChanged and DocumentSemanticParseDataChanged events, allowing for updating of user interface controls external to SyntaxEditor.")]
		public event System.EventHandler UserInterfaceUpdate {
			add { lock (this) { layoutChangedHandler += value; } }
			remove { lock (this) { layoutChangedHandler -= value; } }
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
			add { lock (this) { bracketHighlightingHandler += value; } }
			remove { lock (this) { bracketHighlightingHandler -= value; } }
		}

		/// <summary>
		/// Occurs when an EditorView is scrolled horizontally.
		/// </summary>
		[Category("Action"), Description("Occurs when an EditorView is scrolled horizontally.")]
		public event EditorViewEventHandler ViewHorizontalScroll {
			add { lock (this) { editorViewHandler += value; } }
			remove { lock (this) { editorViewHandler -= value; } }
		}

		/// <summary>
		/// Occurs when a mouse button is pressed over an EditorView.
		/// </summary>
		[Category("Action"), Description("Occurs when a mouse button is pressed over an EditorView.")]
		public event EditorViewMouseEventHandler ViewMouseDown {
			add { lock (this) { editorViewMouseDownHandler += value; } }
			remove { lock (this) { editorViewMouseDownHandler -= value; } }
		}

		/// <summary>
		/// Occurs when the mouse is hovered over an EditorView.
		/// </summary>
		[Category("Action"), Description("Occurs when the mouse is hovered over an EditorView.")]
		public event EditorViewMouseEventHandler ViewMouseHover {
			add { lock (this) { editorViewMouseUpHandler += value; } }
			remove { lock (this) { editorViewMouseUpHandler -= value; } }
		}

		/// <summary>
		/// Occurs when a view split is added.
		/// </summary>
		[Category("Action"), Description("Occurs when a view split is added.")]
		public event SyntaxEditorSplitEventHandler ViewSplitAdded {
			add { lock (this) { splitCreatedHandler += value; } }
			remove { lock (this) { splitCreatedHandler -= value; } }
		}

		/// <summary>
		/// Occurs when a view split is moved.
		/// </summary>
		[Category("Action"), Description("Occurs when a view split is moved.")]
		public event SyntaxEditorSplitEventHandler ViewSplitMoved {
			add { lock (this) { splitRemovedHandler += value; } }
			remove { lock (this) { splitRemovedHandler -= value; } }
		}

		/// <summary>
		/// Occurs when a view split is removed.
		/// </summary>
		[Category("Action"), Description("Occurs when a view split is removed.")]
		public event SyntaxEditorSplitEventHandler ViewSplitRemoved {
			add { lock (this) { splitResizedHandler += value; } }
			remove { lock (this) { splitResizedHandler -= value; } }
		}

		/// <summary>
		/// Occurs when an EditorView is scrolled vertically.
		/// </summary>
		[Category("Action"), Description("Occurs when an EditorView is scrolled vertically.")]
		public event EditorViewEventHandler ViewVerticalScroll {
			add { lock (this) { editorViewActivatedHandler += value; } }
			remove { lock (this) { editorViewActivatedHandler -= value; } }
		}

		/// <summary>
		/// Occurs when the WordWrap property is changed.
		/// </summary>
		[Category("Action"), Description("Occurs when the WordWrap property is changed.")]
		public event EventHandler WordWrapChanged {
			add { lock (this) { focusChangedHandler += value; } }
			remove { lock (this) { focusChangedHandler -= value; } }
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
			isSelectionMarginVisible = false;
			isOutliningVisible = false;
			isWordWrapEnabled = true;
			htmlCopyEnabled = false;
			isVirtualSpaceEnabled = true;
			isSmartIndentEnabled = true;
			caretSuppressed = false;
			isBracketHighlightingEnabled = true;
			activeListeners = new ArrayList();
			isInitializing = false;
			isBatchUpdating = true;
			indentType = QuaneniaSoftware.SyntaxEditor.IndentType.Smart;
			isPrintPreviewActive = true;
			horizontalScrollPosition = 18;
			isReadOnly = false;
			tabWidth = 42;
			handlingTriggers = true;
			lineNumberWidth = 17;
			isCompositionActive = true;
			isMouseOverControl = true;
			scrollBarMode = QuaneniaSoftware.SyntaxEditor.ScrollBarType.ForcedBoth;
			isHorizontalScrollVisible = false;
			isInitialized = true;
			isSplitEnabled = false;
			isScrollSyncEnabled = false;
			dragStartOffset = 14;
			selectionMode = SelectionModes.ContinuousStream | SelectionModes.Block;
			isRectangularSelection = true;
			clipboardSnapshot = new object();
			isActive = true;
			disabledRenderingForReadOnly = false;
			RefreshFlags = false;
			gutterWidth = 75;
			isDirty = false;
			searchPattern = "";
			isIncrementalSearchActive = false;
			isDoubleBuffered = false;
			isAntiAliased = false;
			autoCloseCharacter = '¶';
			isAutoCloseEnabled = false;
			pendingKeyChar = '¶';
			isCaseSensitiveSearch = false;
			isWholeWordSearch = false;
			wordWrapType = WordWrapType.None;
			wordWrapColumnIdx = -1;
			isHorizontalRulerVisible = false;
			zoomFactor = 0f;
			horizontalSplitTop = 0;
			minimumPaneHeight = SystemInformation.HorizontalScrollBarHeight * 3;
			splitType = SyntaxEditorSplitType.FourWay;
			splitPosition = 5;
			splitRatio = 0f;
			leftPaneWidth = 0;

			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.Opaque, true);

			// Store the license for invocation of design-time only features
			QuaneniaLicenseProvider.EnsureLicenseProvider(this, typeof(SyntaxEditorLicenseProvider));
			license = LicenseManager.Validate(typeof(SyntaxEditor), this) as QuaneniaLicense;

			// Initialize the coordinator
			this.core = new EditorCoordinator(this);
			
			// Set the default settings
			this.ResetCommandLinks();

			this.ResetFont();
			this.ResetLineNumberMarginFont();
			this.ResetUserMarginFont();
			this.SetDocument(new Document());

			// Create default features
			this.autoReplaceEntries = new AutoReplaceEntryCollection();
			this.caret = new Caret(this);

			this.columnGuides = new ColumnGuideCollection(this);
			this.intelliPrompt = new IntelliPrompt(this);

			this.macroRecorder = new MacroRecording(this);
			this.printConfiguration = new PrintSettings(this);

			// Create user interface features
			this.scrollBarBottomButtons = new EditorViewButtonCommandCollection(this, Sides.Bottom);
			this.scrollBarLeftButtons = new EditorViewButtonCommandCollection(this, Sides.Left);
			this.bottomLeftButtonCommands = new EditorViewButtonCommandCollection(this, Sides.Right);
			this.bottomRightButtonCommands = new EditorViewButtonCommandCollection(this, Sides.Top);

			// Hook into these events internally
			this.InitializeRefreshScheduler();

			// Create the default views
			this.ResetViews();

		}

		private void MarshalDocumentModification(object sender, DocumentModificationEventArgs e) {
			if (!base.IsDisposed) {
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
			if (this.displayLines != null) {
				int count = this.displayLines.Count;
				this.displayLines.RefreshRange(e.DirtyTextRange);
				if (count != this.displayLines.Count) {
					if (this.bottomRightView != null) {
						this.bottomRightView.UpdateScrollBars(false, true);
					}
					if (this.bottomLeftView != null) {
						this.bottomLeftView.UpdateScrollBars(false, true);
					}
				}
			}
			if (bottomRightDisplayLines != null) {
				int count = bottomRightDisplayLines.Count;
				bottomRightDisplayLines.RefreshRange(e.DirtyTextRange);
				if (count != bottomRightDisplayLines.Count) {
					if (secondaryView != null) {
						secondaryView.UpdateScrollBars(false, true);
					}
					if (this.primaryView != null) {
						this.primaryView.UpdateScrollBars(false, true);
					}
				}
			}
			OnDocumentAutomaticOutliningComplete(e);
			this.Invalidate();
		}

		private void HandleIndicatorAdded(object sender, IndicatorEventArgs e) {
			if (e.Indicator.HasFontChange) {
				if (e.Indicator is SpanIndicator) {
					this.core.InvalidateRange(((SpanIndicator) e.Indicator).TextRange);
					if (this.displayLines != null) {
						this.displayLines.RefreshIndicator(e.Indicator as SpanIndicator);
					}
					if (bottomRightDisplayLines != null) {
						bottomRightDisplayLines.RefreshIndicator(e.Indicator as SpanIndicator);
					}
				}
			}
			
			if (e.Indicator is CodeSnippetIndicator) {
				return;
			}
			this.Invalidate();
			OnDocumentIndicatorAdded(e);
		}

		private void HandleIndicatorRemoved(object sender, IndicatorEventArgs e) {
			if (e.Indicator.HasFontChange) {
				if (e.Indicator is SpanIndicator) {
					this.core.InvalidateRange(((SpanIndicator) e.Indicator).TextRange);
					if (this.displayLines != null) {
						this.displayLines.RefreshIndicator(e.Indicator as SpanIndicator);
					}
					if (bottomRightDisplayLines != null) {
						bottomRightDisplayLines.RefreshIndicator(e.Indicator as SpanIndicator);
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
			this.core.ApplyModification(e);
			if (this.displayLines != null) {
				this.displayLines.ApplyModification(e);
			}
        
			if (bottomRightDisplayLines != null) {
				bottomRightDisplayLines.ApplyModification(e);
			}

			if (this.isReadOnly) {
				int lastLineNumber = currentDocument.AutoLineNumberingBase + currentDocument.Lines.Count;
				int digitCount = lastLineNumber.ToString().Length;
				lastLineNumber = currentDocument.AutoLineNumberingBase + currentDocument.Lines.Count - e.Modification.LinesDelta;
				if (digitCount != lastLineNumber.ToString().Length) {
					this.ApplyRefreshAction(global::RefreshFlags.LineNumbers | global::RefreshFlags.Layout);
				}
			}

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
			this.core.Reset(true);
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
			if (currentDocument.Language.UserInterfaceUpdateDelay > 0) {
				this.ScheduleRefreshWithDelay(5, currentDocument.Language.UserInterfaceUpdateDelay);
			}
			else {
				RaiseUserInterfaceUpdate(this);
			}
        }

		private void HandleDocumentTextChanging(object sender, DocumentModificationEventArgs e) {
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
					SemanticParserService.InvokeOnUIThread(this, new InvalidationAction(this.ApplyRefreshAction), new object[] {e.GetRefreshFlags()}, (e.GetRefreshFlags() == global::RefreshFlags.Layout));
				}
				else {
					this.ApplyRefreshAction(e.GetRefreshFlags());
				}
			}
			catch (ObjectDisposedException) {
			}
		}

		private void HandleFormDeactivate(object sender, EventArgs e) {
			if (this.NativeCaret != null) {
				if (Form.ActiveForm != this.NativeCaret) {
					for (int index = (activeListeners.Count - 1); (index >= 0); index--) {
						if ((index < activeListeners.Count)  && ((ISmartTagListener) activeListeners[index]).ShouldCloseOnDeactivate()) {
							((ISmartTagListener) activeListeners[index]).Close();
						}
					}
				}
			}
		}

		private void HandleRendererPropertyChanged(object sender, EventArgs e) {
			this.highlightingResolver = null;
			this.Invalidate(InvalidationLevels.Content, InvalidationTypes.Content | InvalidationTypes.Layout);
		}

		private void HandleUpdateTimerTick(object sender, EventArgs e) {
			this.ProcessRefreshQueue();
		}

		private void InitializeRefreshScheduler() {
			this.layoutState = new EditorLayoutState();
			this.layoutState.hintTimer = new System.Windows.Forms.Timer();
			this.layoutState.hintTimer.Enabled = false;
			this.layoutState.hintTimer.Tick += new EventHandler(this.HandleUpdateTimerTick);

			this.layoutState.entries = new TimedEntry[7];
			this.layoutState.entries[0] = new TimedEntry();
			this.layoutState.entries[0].callback = new EditorCallback(this.caret.HandleScheduledRefresh);

			this.layoutState.entries[1] = new TimedEntry();
    		this.layoutState.entries[2] = new TimedEntry();
    		this.layoutState.entries[3] = new TimedEntry();
    		this.layoutState.entries[4] = new TimedEntry();
    		
			this.layoutState.entries[5] = new TimedEntry();
			this.layoutState.entries[5].callback = new EditorCallback(this.RaiseUserInterfaceUpdate);

			this.layoutState.entries[6] = new TimedEntry();
        }
        
		private void DisposeRefreshScheduler() {
			this.layoutState.entries = null;
			if (this.layoutState.hintTimer != null) {
				this.layoutState.hintTimer.Tick -= new EventHandler(this.HandleUpdateTimerTick);
				this.layoutState.hintTimer.Enabled = false;
				this.layoutState.hintTimer.Dispose();
				this.layoutState.hintTimer = null;
			}
		}

		internal bool IsRefreshPending(int index) {
			if (this.layoutState.entries == null) {
				return false;
			}
			return (this.layoutState.entries[index].startLine > 0);
        }
        
		private void RaiseUserInterfaceUpdate(SyntaxEditor editor) {
			currentDocument.Language.RaiseUserInterfaceUpdate(this, EventArgs.Empty);
			OnUserInterfaceUpdate(EventArgs.Empty);
        }

		private void ProcessRefreshQueue() {
			this.layoutState.entryIndex++;
			try {
				int nextInterval = int.MaxValue;
				for (int index = 0; (index < this.layoutState.entries.Length); index++) {
					TimedEntry entry = this.layoutState.entries[index];
					if (entry.startLine > 0) {
						int elapsed = (int) DateTime.Now.Subtract(entry.timestamp).TotalMilliseconds;
						if (elapsed >= entry.startLine) {
							entry.startLine = 0;
							if (entry.callback != null) {
								entry.callback(this);
							}
						}
						if (entry.startLine > 0) {
							elapsed = (int) DateTime.Now.Subtract(entry.timestamp).TotalMilliseconds;
							nextInterval = Math.Min(nextInterval, Math.Max(50, entry.startLine - elapsed));
						}
					}
				}

				if ((nextInterval > 0) && (nextInterval != int.MaxValue)) {
					this.layoutState.hintTimer.Interval = nextInterval;
				}

				try {
					if ((nextInterval > 0) && (nextInterval != int.MaxValue)) {
						if (!this.layoutState.hintTimer.Enabled) {
							this.layoutState.hintTimer.Start();
						}
					}
					else if (this.layoutState.hintTimer.Enabled) {
						this.layoutState.hintTimer.Stop();
					}
				}
				catch {
				}
			}
			finally {
				this.layoutState.entryIndex--;
			}
		}

		internal void SetRefreshCallback(int index, EditorCallback callback) {
			if (this.layoutState != null && this.layoutState.entries != null) {
				this.layoutState.entries[index].callback = callback;
			}
		}

		internal void ScheduleRefresh(int index) {
			this.ScheduleRefreshWithDelay(index, this.layoutState.entries[index].endLine);
		}

		internal void ScheduleRefreshWithDelay(int index, int delay) {
			this.CancelRefresh(index);
			this.layoutState.entries[index].startLine = (short) Math.Min(short.MaxValue, delay);
			this.layoutState.entries[index].endLine = this.layoutState.entries[index].startLine;
			this.layoutState.entries[index].timestamp = DateTime.Now;
			if (this.layoutState.entryIndex == 0) this.ProcessRefreshQueue();
		}
	
		internal void CancelRefresh(int index) {
			if (this.IsRefreshPending(index)) {
				this.layoutState.entries[index].startLine = 0;
				if (this.layoutState.entryIndex == 0) {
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
				menuLocation = new Point(Math.Max(base.ClientRectangle.Left, Math.Min(base.ClientRectangle.Right - 1, caretBounds.Left)), Math.Max(base.ClientRectangle.Top, Math.Min(base.ClientRectangle.Bottom - 1, caretBounds.Bottom)));
			}
			this.OnContextMenuRequested(new ContextMenuRequestEventArgs(menuLocation, mouseLocation, mouseTriggered));
			bool hasContextMenu = (this.ContextMenu != null);
			if (!this.isSmartIndentEnabled) {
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
					previousView.EndFocus();
				}
				this.SelectedView.BeginFocus();
				for (int index = (this.activeListeners.Count - 1); (index >= 0); index--) {
					if (index < activeListeners.Count) {
						((ISmartTagListener) this.activeListeners[index]).OnSelectedViewChanged(EventArgs.Empty);
					}
				}
				if (!this.caretSuppressed) {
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
			if ((position == EditorViewDefaults.BottomLeft) || (position == EditorViewDefaults.BottomRight)) {
				if (this.displayLines == null) {
					this.displayLines = new DisplayLineCollection(this, false);
				}
				lines = this.displayLines;
			}
			else {
				if (bottomRightDisplayLines == null) {
					bottomRightDisplayLines = new DisplayLineCollection(this, false);
				}
				lines = bottomRightDisplayLines;
			}
			view.SetDisplayLines(lines);
			view.UpdateScrollBarType();
			Views.AddInternal(view);

			switch (position) {
			case EditorViewDefaults.TopLeft:
				this.primaryView = view;
				break;

			case EditorViewDefaults.BottomRight:
				this.bottomRightView = view;
				break;

			case EditorViewDefaults.TopRight:
				secondaryView = view;
				break;

			case EditorViewDefaults.BottomLeft:
				this.bottomLeftView = view;
				break;
			}

			if (this.selectedView != null) {
				view.Selection.SelectRange(this.selectedView.Selection.StartEditPosition, this.selectedView.Selection.EndEditPosition, this.selectedView.Selection.Mode);
			}
		}

	}
}
