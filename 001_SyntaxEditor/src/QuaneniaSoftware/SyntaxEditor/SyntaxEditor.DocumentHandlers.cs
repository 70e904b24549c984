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
			minimumPaneSize = SystemInformation.HorizontalScrollBarHeight * 3;
			splitType = SyntaxEditorSplitType.FourWay;
			splitterSize = 5;
			verticalSplitRatio = 0f;
			leftPaneWidth = 0;

			this.SetStyle(ControlStyles.Selectable, true);
			this.SetStyle(ControlStyles.Opaque, true);

			// Store the license for invocation of design-time only features
			QuaneniaLicenseProvider.EnsureLicenseProvider(this, typeof(SyntaxEditorLicenseProvider));
			license = LicenseManager.Validate(typeof(SyntaxEditor), this) as QuaneniaLicense;

			// Initialize the coordinator
			this.renderingCache = new EditorCoordinator(this);
			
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
			this.scrollBarRightButtons = new EditorViewButtonCommandCollection(this, Sides.Right);
			this.scrollBarTopButtons = new EditorViewButtonCommandCollection(this, Sides.Top);

			// Hook into these events internally
			this.InitializeRefreshScheduler();

			// Create the default views
			this.ResetViews();

		}

		private void MarshalDocumentModification(object A_0, DocumentModificationEventArgs A_1) {
			if (!base.IsDisposed) {
				if (A_1.DirtyTextRange != TextRange.Deleted) {
					try {
						if (base.InvokeRequired) {
							SemanticParserService.InvokeOnUIThread(this, new DocumentModificationEventHandler(this.UpdateDisplayLinesAfterModification), new object[] {A_0, A_1}, false);
						}
						else {
							this.UpdateDisplayLinesAfterModification(A_0, A_1);
						}
					}
					catch (ObjectDisposedException) {
					}
				}
			}
		}

		private void UpdateDisplayLinesAfterModification(object A_0, DocumentModificationEventArgs A_1) {
			if (base.IsDisposed) {
				return;
			}
			if (this.bottomDisplayLines != null) {
				int count = this.bottomDisplayLines.Count;
				this.bottomDisplayLines.RefreshRange(A_1.DirtyTextRange);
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
				topDisplayLines.RefreshRange(A_1.DirtyTextRange);
				if (count != topDisplayLines.Count) {
					if (topRightView != null) {
						topRightView.UpdateScrollBars(false, true);
					}
					if (this.topLeftView != null) {
						this.topLeftView.UpdateScrollBars(false, true);
					}
				}
			}
			OnDocumentAutomaticOutliningComplete(A_1);
			this.Invalidate();
		}

		private void HandleIndicatorAdded(object A_0, IndicatorEventArgs A_1) {
			if (A_1.Indicator.HasFontChange) {
				if (A_1.Indicator is SpanIndicator) {
					this.renderingCache.InvalidateRange(((SpanIndicator) A_1.Indicator).TextRange);
					if (this.bottomDisplayLines != null) {
						this.bottomDisplayLines.RefreshIndicator(A_1.Indicator as SpanIndicator);
					}
					if (topDisplayLines != null) {
						topDisplayLines.RefreshIndicator(A_1.Indicator as SpanIndicator);
					}
				}
			}
			
			if (A_1.Indicator is CodeSnippetIndicator) {
				return;
			}
			this.Invalidate();
			OnDocumentIndicatorAdded(A_1);
		}

		private void HandleIndicatorRemoved(object A_0, IndicatorEventArgs A_1) {
			if (A_1.Indicator.HasFontChange) {
				if (A_1.Indicator is SpanIndicator) {
					this.renderingCache.InvalidateRange(((SpanIndicator) A_1.Indicator).TextRange);
					if (this.bottomDisplayLines != null) {
						this.bottomDisplayLines.RefreshIndicator(A_1.Indicator as SpanIndicator);
					}
					if (topDisplayLines != null) {
						topDisplayLines.RefreshIndicator(A_1.Indicator as SpanIndicator);
					}
				}
			}
			
			if (A_1.Indicator is CodeSnippetIndicator) {
				return;
			}
			this.Invalidate();
			OnDocumentIndicatorRemoved(A_1);
		}

		private void HandleIndicatorResized(object A_0, IndicatorEventArgs A_1) {
			if (A_1.Indicator is CodeSnippetIndicator) {
				return;
			}
			this.Invalidate();
			OnDocumentIndicatorResized(A_1);
		}

		private void HandleDocumentModifiedChanged(object A_0, EventArgs A_1) {
			OnDocumentModifiedChanged(A_1);
		}

		private void HandleViewsRefreshRequest(object A_0, EventArgs A_1) {
			this.EditSelectedViews(false, false);
		}

		private void HandleRefreshRequestWithFlag(object A_0, EventArgs A_1) {
			this.RefreshOutlining();
		}

		private void HandleOutliningNodeExpandedChanged(object A_0, OutliningNodeEventArgs A_1) {
			if (base.IsDisposed) {
				return;
			}
			
			try {
				if (!A_1.OutliningNode.HasCollapsedAncestors) {
					if (base.InvokeRequired) {
						SemanticParserService.InvokeOnUIThread(this, new TextRangeAction(this.RefreshOutlining), new object[] {new TextRange(A_1.OutliningNode.StartOffset, A_1.OutliningNode.EndOffset)}, false);
					}
					else {
						this.RefreshOutlining(new TextRange(A_1.OutliningNode.StartOffset, A_1.OutliningNode.EndOffset));
					}
				}
				OnDocumentOutliningNodeExpandedChanged(A_1);
			}
			catch (ObjectDisposedException) {
			}
		}

		private void HandleDocumentModificationViews(object A_0, DocumentModificationEventArgs A_1) {
			this.renderingCache.ApplyModification(A_1);
			if (this.bottomDisplayLines != null) {
				this.bottomDisplayLines.ApplyModification(A_1);
			}
        
			if (topDisplayLines != null) {
				topDisplayLines.ApplyModification(A_1);
			}

			if (this.lineNumberMarginVisible) {
				int num1 = currentDocument.AutoLineNumberingBase + currentDocument.Lines.Count;
				int num2 = num1.ToString().Length;
				num1 = currentDocument.AutoLineNumberingBase + currentDocument.Lines.Count - A_1.Modification.LinesDelta;
				if (num2 != num1.ToString().Length) {
					this.ApplyRefreshAction(global::RefreshFlags.LineNumbers | global::RefreshFlags.Layout);
				}
			}

			foreach (EditorView view in Views) {
				view.UpdateScrollBars(true, true);
				view.Selection.ApplyModification(A_1);
			}
			if (this.intelliPrompt.SmartTag.ClearOnDocumentModification) {
				this.intelliPrompt.SmartTag.Clear();
			}
        }

		private void HandleDocumentPreTextChanging(object A_0, DocumentModificationEventArgs A_1) {
			OnDocumentPreTextChanging(A_1);
        }

		private void HandleSemanticParseRequested(object A_0, EventArgs A_1) {
			if (base.IsDisposed) {
				return;
			}

			try {
				if (base.InvokeRequired) {
					SemanticParserService.InvokeOnUIThread(this, new EventArgsAction(this.HandleSemanticParseDataChanged), new object[] {A_1}, false);
				}
				else {
					this.HandleSemanticParseDataChanged(A_1);
				}
			}
			catch (ObjectDisposedException) {
			}
		}

		private void HandleSyntaxLanguageReset(object A_0, SyntaxLanguageEventArgs A_1) {
			this.renderingCache.Reset(true);
        }
        
		private void HandleSyntaxLanguageLoaded(object A_0, SyntaxLanguageEventArgs A_1) {
			this.HandleSyntaxLanguageReset(A_0, A_1);
			this.OnDocumentSyntaxLanguageLoaded(A_1);
		}

		private void HandleSyntaxLanguageLoading(object A_0, SyntaxLanguageEventArgs A_1) {
			OnDocumentSyntaxLanguageLoading(A_1);
		}

		private void HandleDocumentTextChanged(object A_0, DocumentModificationEventArgs A_1) {
			this.OnDocumentTextChanged(A_1);
			this.OnTextChanged(EventArgs.Empty);
        
			foreach (EditorView view in Views) {
				view.OnDocumentModified(A_1);
			}
        
			OutliningNode node = currentDocument.Outlining.RootNode.FindNodeRecursive(A_1.Modification.StartOffset);
			if (node != null) {
				while (!node.IsRoot) {
					if (!node.Expanded) {
						if ((node.StartOffset != A_1.Modification.StartOffset) || (!A_1.Modification.HasFlag(DocumentModificationFlags.TextReplacement))) {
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

		private void HandleDocumentTextChanging(object A_0, DocumentModificationEventArgs A_1) {
			for (int num1 = (activeListeners.Count - 1); (num1 >= 0); num1--) {
				if (num1 < activeListeners.Count) {
					((ISmartTagListener) activeListeners[num1]).OnDocumentTextChanging(A_1);
				}
			}
			OnDocumentTextChanging(A_1);
		}

		private void HandleUndoRedoStateChanged(object A_0, UndoRedoStateChangedEventArgs A_1) {
			OnDocumentUndoRedoStateChanged(A_1);
        }
        
		private void HandleSemanticParseDataChanged(object A_0, SemanticParseEventArgs2 A_1) {
			if (base.IsDisposed) {
				return;
			}

			try {
				if (base.InvokeRequired) {
					SemanticParserService.InvokeOnUIThread(this, new InvalidationAction(this.ApplyRefreshAction), new object[] {A_1.GetRefreshFlags()}, (A_1.GetRefreshFlags() == global::RefreshFlags.Layout));
				}
				else {
					this.ApplyRefreshAction(A_1.GetRefreshFlags());
				}
			}
			catch (ObjectDisposedException) {
			}
		}

		private void HandleActiveFormChanged(object A_0, EventArgs A_1) {
			if (this.activationForm != null) {
				if (Form.ActiveForm != this.activationForm) {
					for (int num1 = (activeListeners.Count - 1); (num1 >= 0); num1--) {
						if ((num1 < activeListeners.Count)  && ((ISmartTagListener) activeListeners[num1]).ShouldCloseOnDeactivate()) {
							((ISmartTagListener) activeListeners[num1]).Close();
						}
					}
				}
			}
		}

		private void HandleInvalidateRequested(object A_0, EventArgs A_1) {
			this.highlightingResolver = null;
			this.Invalidate(InvalidationLevels.Content, InvalidationTypes.Content | InvalidationTypes.Layout);
		}

		private void HandleUpdateTimerTick(object A_0, EventArgs A_1) {
			this.ProcessRefreshQueue();
		}

		private void InitializeRefreshScheduler() {
			this.refreshScheduler = new EditorLayoutState();
			this.refreshScheduler.timer = new System.Windows.Forms.Timer();
			this.refreshScheduler.timer.Enabled = false;
			this.refreshScheduler.timer.Tick += new EventHandler(this.HandleUpdateTimerTick);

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
			this.refreshScheduler.entries = null;
			if (this.refreshScheduler.timer != null) {
				this.refreshScheduler.timer.Tick -= new EventHandler(this.HandleUpdateTimerTick);
				this.refreshScheduler.timer.Enabled = false;
				this.refreshScheduler.timer.Dispose();
				this.refreshScheduler.timer = null;
			}
		}

		internal bool IsRefreshPending(int A_0) {
			if (this.refreshScheduler.entries == null) {
				return false;
			}
			return (this.refreshScheduler.entries[A_0].delay > 0);
        }
        
		private void RaiseUserInterfaceUpdate(SyntaxEditor A_0) {
			currentDocument.Language.RaiseUserInterfaceUpdate(this, EventArgs.Empty);
			OnUserInterfaceUpdate(EventArgs.Empty);
        }

		private void ProcessRefreshQueue() {
			this.refreshScheduler.processingDepth++;
			try {
				int num1 = int.MaxValue;
				for (int num2 = 0; (num2 < this.refreshScheduler.entries.Length); num2++) {
					TimedEntry elapsed1 = this.refreshScheduler.entries[num2];
					if (elapsed1.delay > 0) {
						int num3 = (int) DateTime.Now.Subtract(elapsed1.timestamp).TotalMilliseconds;
						if (num3 >= elapsed1.delay) {
							elapsed1.delay = 0;
							if (elapsed1.callback != null) {
								elapsed1.callback(this);
							}
						}
						if (elapsed1.delay > 0) {
							num3 = (int) DateTime.Now.Subtract(elapsed1.timestamp).TotalMilliseconds;
							num1 = Math.Min(num1, Math.Max(50, elapsed1.delay - num3));
						}
					}
				}

				if ((num1 > 0) && (num1 != int.MaxValue)) {
					this.refreshScheduler.timer.Interval = num1;
				}

				try {
					if ((num1 > 0) && (num1 != int.MaxValue)) {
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

		internal void SetRefreshCallback(int A_0, EditorCallback A_1) {
			if (this.refreshScheduler != null && this.refreshScheduler.entries != null) {
				this.refreshScheduler.entries[A_0].callback = A_1;
			}
		}

		internal void ScheduleRefresh(int A_0) {
			this.ScheduleRefreshWithDelay(A_0, this.refreshScheduler.entries[A_0].lastDelay);
		}

		internal void ScheduleRefreshWithDelay(int A_0, int A_1) {
			this.CancelRefresh(A_0);
			this.refreshScheduler.entries[A_0].delay = (short) Math.Min(short.MaxValue, A_1);
			this.refreshScheduler.entries[A_0].lastDelay = this.refreshScheduler.entries[A_0].delay;
			this.refreshScheduler.entries[A_0].timestamp = DateTime.Now;
			if (this.refreshScheduler.processingDepth == 0) this.ProcessRefreshQueue();
		}
	
		internal void CancelRefresh(int A_0) {
			if (this.IsRefreshPending(A_0)) {
				this.refreshScheduler.entries[A_0].delay = 0;
				if (this.refreshScheduler.processingDepth == 0) {
			        this.ProcessRefreshQueue();
		        }
	        }
		}
		
		private void HandleCopyRequested(object A_0, EventArgs A_1) {
			this.SelectedView.CopyToClipboard();
		}

		private void HandleCutRequested(object A_0, EventArgs A_1) {
			this.SelectedView.CutToClipboard();
		}

		private void HandleDeleteRequested(object A_0, EventArgs A_1) {
			this.SelectedView.Delete();
		}

		private void HandlePasteRequested(object A_0, EventArgs A_1) {
			this.SelectedView.PasteFromClipboard();
		}

		private void HandleRedoRequested(object A_0, EventArgs A_1) {
			this.currentDocument.UndoRedo.Redo();
		}

		private void HandleSelectAllRequested(object A_0, EventArgs A_1) {
			this.SelectedView.Selection.SelectAll();
		}

		private void HandleUndoRequested(object A_0, EventArgs A_1) {
			this.currentDocument.UndoRedo.Undo();
		}

		private bool ShowContextMenu(bool A_0) {
			Point point1 = base.PointToClient(Control.MousePosition);
			Point point2 = point1;
			if (!A_0) {
				Rectangle rectangle1 = this.SelectedView.GetCharacterBounds(this.SelectedView.Selection.EndEditPosition);
				point2 = new Point(Math.Max(base.ClientRectangle.Left, Math.Min(base.ClientRectangle.Right - 1, rectangle1.Left)), Math.Max(base.ClientRectangle.Top, Math.Min(base.ClientRectangle.Bottom - 1, rectangle1.Bottom)));
			}
			this.OnContextMenuRequested(new ContextMenuRequestEventArgs(point2, point1, A_0));
			bool hasContextMenu = (this.ContextMenu != null);
			if (!this.defaultContextMenuEnabled) {
				return false;
			}
			if (hasContextMenu) {
				return false;
			}
			ContextMenu menu1 = this.GetDefaultContextMenu();
			menu1.Show(this, point2);
			return true;
		}

		internal void SetSelectedView(EditorView A_0) {
			if (A_0 == null) {
				return;
			}
			if (this.selectedView != A_0) {
				EditorView view1 = this.selectedView;
				this.selectedView = A_0;
				if (view1 != null) {
					view1.EndFocus();
				}
				this.SelectedView.BeginFocus();
				EventArgs args1 = EventArgs.Empty;
				for (int num1 = (this.activeListeners.Count - 1); (num1 >= 0); num1--) {
					if (num1 < activeListeners.Count) {
						((ISmartTagListener) this.activeListeners[num1]).OnSelectedViewChanged(args1);
					}
				}
				if (!this.isDisposing) {
					this.OnSelectedViewChanged(args1);
					this.intelliPrompt.OnSelectedViewChanged();
				}
			}
		}

		private void AddEditorView(EditorViewDefaults A_0) {
			if (this.HasViewAt(A_0)) {
				return;
			}

			EditorView view = new EditorView(this, A_0);
			DisplayLineCollection lines;
			if ((A_0 == EditorViewDefaults.BottomLeft) || (A_0 == EditorViewDefaults.BottomRight)) {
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

			switch (A_0) {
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

			if (this.selectedView != null) {
				view.Selection.SelectRange(this.selectedView.Selection.StartEditPosition, this.selectedView.Selection.EndEditPosition, this.selectedView.Selection.Mode);
			}
		}

	}
}
