using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor.Commands;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a text editor control.
	/// </summary>
	public partial class SyntaxEditor : QuaneniaSoftware.WinUICore.UIControl, QuaneniaSoftware.WinUICore.Commands.ICommandTarget
	{
		#region Public Methods

		internal bool ProcessKeyTyping(EditorView view, System.Windows.Forms.Keys keyData, char keyChar, bool overwrite)
		{
			KeyTypingEventArgs e = new KeyTypingEventArgs(keyData, keyChar, overwrite);

			if (e.KeyData == System.Windows.Forms.Keys.None)			
				e.Command = new TypingCommand(e.KeyChar, e.Overwrite);
			else
			{
				QuaneniaSoftware.WinUICore.Commands.CommandLink[] commandLinks = this.commandLinks.GetApplicableCommandLinks(e.KeyData);
				if (commandLinks.Length > 0)
					e.Command = commandLinks[0].Command as EditCommand;
			}

			// Allow cancellation by language first
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorKeyTyping(this, e);
			if (e.Cancel)
				return false;

			// Allow cancellation by document and view listeners
			this.OnKeyTyping(e);
			if (e.Cancel)
				return false;

			// Allow add-on handlers to handle first
			for (int i = this.activeListeners.Count - 1; i >= 0; i--)
			{
				if (i >= this.activeListeners.Count)
					continue;

				((ISmartTagListener) this.activeListeners[i]).HandleKeyTyping(e);
				if (e.Cancel)
					return false;
			}

			// Perform auto-replace
			int offset = view.Selection.FirstOffset;
			keyChar = e.KeyChar;
			switch (e.KeyData)
			{
				case System.Windows.Forms.Keys.None:
					if (TryAutoReplace(keyChar))
						return false;
					break;
				case System.Windows.Forms.Keys.Tab:
					keyChar = '\t';
					if (TryAutoReplace(keyChar))
						return false;
					break;
				case System.Windows.Forms.Keys.Enter:
					keyChar = '\r';
					if (TryAutoReplace(keyChar))
						return false;
					break;
			}

			// Execute the command
			bool result = false;
			if (e.Command != null)
				result = view.ExecuteEditCommand(e.Command, true);

			// Perform all valid key press triggers
			if ((keyChar != '\0') && (this.keyPressTriggersEnabled))
			{
				IToken token = currentDocument.Tokens[currentDocument.Tokens.IndexOf(offset)];
				ILexicalState lexicalState = token.LexicalState;
				foreach (Trigger trigger in currentLanguage.Triggers)
				{
					if (trigger is KeyPressTrigger)
					{
						if ((!trigger.AllowInReadOnlyMode) && (currentDocument.IsTextRangeReadOnly(new TextRange(offset))))
							continue;

						KeyPressTrigger keyTrigger = (KeyPressTrigger) trigger;
						if ((keyTrigger.Character == keyChar) &&
							(keyTrigger.ValidLexicalStates.Contains(lexicalState)))
							HandleTriggerActivated(new TriggerEventArgs(keyTrigger));
					}
				}
			}

			KeyTypedEventArgs typedArgs = new KeyTypedEventArgs(e.KeyData, e.KeyChar, e.Overwrite, e.Command);
			// Perform added custom handlers
			currentLanguage.OnSyntaxEditorKeyTyped(this, typedArgs);
			this.OnKeyTyped(typedArgs);

			return result;
		}

		#region Print/Printing Methods

		/// <summary>
		/// Prints the editor's document using the specified print configuration.
		/// </summary>
		/// <param name="showDialog">Set to <c>true</c> to show a print dialog before printing.</param>
		public void Print(bool showDialog)
		{
			// Mono's print dialog wraps the document's print controller and leaves it so; it is put back after printing
			System.Drawing.Printing.PrintController printController = printConfiguration.PrintDocument.PrintController;
			// Create and configure print dialog
			if (showDialog)
			{
				PrintDialog dialog = new PrintDialog();
				dialog.Document = printConfiguration.PrintDocument;
				dialog.AllowSomePages = true;
				dialog.AllowSelection = true;
				dialog.PrinterSettings.ToPage = printConfiguration.TotalPageCount;

				// Exit if dialog is cancelled
				if (dialog.ShowDialog() == DialogResult.Cancel)
					return;
			}

			// Print the document
			try
			{
				printConfiguration.PrintDocument.Print();
			}
			finally
			{
				printConfiguration.PrintDocument.PrintController = printController;
			}
		}

		/// <summary>
		/// Shows a print preview of the editor's document using the specified print configuration.
		/// </summary>
		public void PrintPreview()
		{
			System.Drawing.Printing.PrintController printController = printConfiguration.PrintDocument.PrintController;
			PrintPreviewDialog dialog = new PrintPreviewDialog();
			dialog.Document = printConfiguration.PrintDocument;
			dialog.ShowDialog();
			dialog.Dispose();
			// Mono's preview leaves its own print controller on the document, which would print the next job to a preview
			printConfiguration.PrintDocument.PrintController = printController;
		}

		/// <summary>
		/// Gets the settings that determine print options for the editor.
		/// </summary>
		[Category("Behavior")]
		[Description("Provides settings for controlling printer output.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public PrintSettings PrintSettings
		{
			get
			{
				return this.printConfiguration;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="PrintSettings"/> property should be persisted.
		/// </summary>
		/// <returns><b>true</b> if the property should be persisted; otherwise, <b>false</b>.</returns>
		public virtual bool ShouldSerializePrintSettings()
		{
			return !this.PrintSettings.Equals(new PrintSettings(this));
		}

		#endregion

		#endregion

		#region Internal Methods

		/// <summary>
		/// Handles a change of the document's semantic parse data.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		private void HandleSemanticParseDataChanged(EventArgs e)
		{
			this.OnDocumentSemanticParseDataChanged(e);

			// Update once if not delayed or if a new parser, otherwise schedule a delayed refresh
			if ((currentDocument.Language.UserInterfaceUpdateDelay <= 0) || (this.documentGuid != currentDocument.Guid))
				this.RaiseUserInterfaceUpdate(this);
			else
				this.ScheduleRefreshWithDelay(5, currentDocument.Language.UserInterfaceUpdateDelay); 

			this.documentGuid = currentDocument.Guid;
		}

		/// <summary>
		/// Publishes the <see cref="IntelliPrompt.MemberListClosed"/> event.
		/// </summary>
		/// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
		internal void HandleIntelliPromptMemberListClosed(CancelEventArgs e)
		{
			// Allow custom language handlers to handle event first
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorIntelliPromptMemberListClosed(this, e);

			this.OnIntelliPromptMemberListClosed(e);
		}

		/// <summary>
		/// Publishes the <see cref="IntelliPrompt.MemberListClosing"/> event.
		/// </summary>
		/// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
		internal void HandleIntelliPromptMemberListClosing(CancelEventArgs e)
		{
			// Allow custom language handlers to handle event first
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorIntelliPromptMemberListClosing(this, e);

			this.OnIntelliPromptMemberListClosing(e);
		}

		/// <summary>
		/// Publishes the <see cref="IntelliPrompt.MemberListItemDescriptionRequested"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		internal void HandleIntelliPromptMemberListItemDescriptionRequested(EventArgs e)
		{
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(this, e);
			this.OnIntelliPromptMemberListItemDescriptionRequested(e);
		}

		/// <summary>
		/// Publishes the <see cref="IntelliPrompt.ParameterInfoParameterIndexChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		internal void HandleIntelliPromptParameterInfoParameterIndexChanged(EventArgs e)
		{
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(this, e);
			this.OnIntelliPromptParameterInfoParameterIndexChanged(e);
		}

		/// <summary>
		/// Publishes the <see cref="IntelliPrompt.ParameterInfoSelectedIndexChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		internal void HandleIntelliPromptParameterInfoSelectedIndexChanged(EventArgs e)
		{
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorIntelliPromptParameterInfoSelectedIndexChanged(this, e);
			this.OnIntelliPromptParameterInfoSelectedIndexChanged(e);
		}

		/// <summary>
		/// Publishes the <see cref="IntelliPrompt.TipImageRequested"/> event.
		/// </summary>
		/// <param name="e">An <see cref="IntelliPromptTipImageRequestedEventArgs"/> that contains the event data.</param>
		internal void HandleIntelliPromptTipImageRequested(IntelliPromptTipImageRequestedEventArgs e)
		{
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorIntelliPromptTipImageRequested(this, e);
			this.OnIntelliPromptTipImageRequested(e);
		}

		/// <summary>
		/// Publishes the <see cref="IntelliPrompt.TipLinkClick"/> event.
		/// </summary>
		/// <param name="e">An <see cref="IntelliPromptTipLinkClickEventArgs"/> that contains the event data.</param>
		internal void HandleIntelliPromptTipLinkClick(IntelliPromptTipLinkClickEventArgs e)
		{
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorIntelliPromptTipLinkClick(this, e);
			this.OnIntelliPromptTipLinkClick(e);
		}

		/// <summary>
		/// Publishes the <see cref="Document.SelectionChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="SelectionEventArgs"/> that contains the event data.</param>
		internal void HandleSelectionChanged(SelectionEventArgs e)
		{
			// Allow handler to publish first
			for (int i = this.activeListeners.Count - 1; i >= 0; i--)
			{
				if (i < this.activeListeners.Count)
					((ISmartTagListener) this.activeListeners[i]).HandlePublishSelectionChanged(e);
			}

			// Fire language selection changed event
			SyntaxLanguage currentLanguage = e.Selection.View.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorSelectionChanged(this, e);

			this.OnSelectionChanged(e);

			// Update the IntelliPrompt's position if this view has focus
			if (e.Selection.View.HasFocus)
				this.intelliPrompt.PublishSelectionChanged();
		}

		/// <summary>
		/// Publishes the <see cref="Document.SmartIndent"/> event.
		/// </summary>
		/// <param name="e">A <see cref="SmartIndentEventArgs"/> that contains the event data.</param>
		internal void HandleSmartIndent(SmartIndentEventArgs e)
		{
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorSmartIndent(this, e);
			this.OnSmartIndent(e);
		}

		/// <summary>
		/// Publishes the <see cref="Document.TriggerActivated"/> event.
		/// </summary>
		/// <param name="e">A <see cref="TriggerEventArgs"/> that contains the event data.</param>
		internal void HandleTriggerActivated(TriggerEventArgs e)
		{
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorTriggerActivated(this, e);
			this.OnTriggerActivated(e);
		}

		/// <summary>
		/// Publishes the <see cref="EditorView.BracketHighlightingUpdate"/> event.
		/// </summary>
		/// <param name="e">The <see cref="EditorViewBracketHighlightingEventArgs"/> instance containing the event data.</param>
		internal void HandleViewBracketHighlightingUpdate(EditorViewBracketHighlightingEventArgs e)
		{
			// Allow custom language handlers to handle event first
			SyntaxLanguage currentLanguage = e.View.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorViewBracketHighlightingUpdate(this, e);

			this.OnViewBracketHighlightingUpdate(e);
		}

		/// <summary>
		/// Publishes the <see cref="EditorView.HorizontalScroll"/> event.
		/// </summary>
		/// <param name="e">A <see cref="EditorViewEventArgs"/> that contains the event data.</param>
		internal void HandleViewHorizontalScroll(EditorViewEventArgs e)
		{
			this.OnViewHorizontalScroll(e);

			// Update the IntelliPrompt's position if this view has focus
			if (e.View.HasFocus)
				this.intelliPrompt.PublishSelectionChanged();
		}

		/// <summary>
		/// Publishes the <see cref="EditorView.MouseDown"/> event.
		/// </summary>
		/// <param name="e">The <see cref="EditorViewMouseEventArgs"/> instance containing the event data.</param>
		internal void HandleViewMouseDown(EditorViewMouseEventArgs e)
		{
			// Allow custom language handlers to handle event first
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorViewMouseDown(this, e);

			this.OnViewMouseDown(e);
		}

		/// <summary>
		/// Publishes the <see cref="EditorView.MouseHover"/> event.
		/// </summary>
		/// <param name="e">The <see cref="EditorViewMouseEventArgs"/> instance containing the event data.</param>
		internal void HandleViewMouseHover(EditorViewMouseEventArgs e)
		{
			// Allow add-on handlers to handle first
			for (int i = this.activeListeners.Count - 1; i >= 0; i--)
			{
				if (i >= this.activeListeners.Count)
					continue;

				if (((ISmartTagListener) this.activeListeners[i]).HandlePublishViewMouseHover(e))
					return;
			}

			// Allow custom language handlers to handle event first
			SyntaxLanguage currentLanguage = this.SelectedView.GetCurrentLanguageForContext();
			currentLanguage.OnSyntaxEditorViewMouseHover(this, e);

			this.OnViewMouseHover(e);
		}

		/// <summary>
		/// Publishes the <see cref="EditorView.VerticalScroll"/> event.
		/// </summary>
		/// <param name="e">A <see cref="EditorViewEventArgs"/> that contains the event data.</param>
		internal void HandleViewVerticalScroll(EditorViewEventArgs e)
		{
			this.OnViewVerticalScroll(e);

			// Update the IntelliPrompt's position if this view has focus
			if (e.View.HasFocus)
				this.intelliPrompt.PublishSelectionChanged();
		}

		/// <summary>
		/// Gets the coordinator used by the editor.
		/// </summary>
		internal EditorCoordinator RenderingCache
		{
			get
			{
				return renderingCache;
			}
		}

		/// <summary>
		/// Gets a reverse arrow cursor.
		/// </summary>
		internal Cursor ReverseArrowCursor
		{
			get
			{
				if (cachedReverseArrowCursor == null)
					cachedReverseArrowCursor = QuaneniaSoftware.Products.WinUICore.AssemblyInfo.Instance.Resources.GetCursor(QuaneniaSoftware.Products.WinUICore.CursorResource.ReverseArrow);

				return cachedReverseArrowCursor;
			}
		}

		/// <summary>
		/// Sets the current document.
		/// </summary>
		/// <param name="value">The new document.</param>
		private void SetDocument(Document value)
		{
			if (currentDocument != value)
			{
				if (currentDocument != null)
				{
					currentDocument.AutomaticOutliningComplete -= new DocumentModificationEventHandler(this.MarshalDocumentModification);
					currentDocument.IndicatorAdded -= new IndicatorEventHandler(this.HandleIndicatorAdded);
					currentDocument.IndicatorRemoved -= new IndicatorEventHandler(this.HandleIndicatorRemoved);
					currentDocument.IndicatorResized -= new IndicatorEventHandler(this.HandleIndicatorResized);
					currentDocument.ModifiedChanged -= new System.EventHandler(this.HandleDocumentModifiedChanged);
					currentDocument.MultilineChanged -= new System.EventHandler(this.HandleDocumentMultilineChanged);
					currentDocument.OutliningModeChanged -= new System.EventHandler(this.HandleDocumentOutliningModeChanged);
					currentDocument.OutliningNodeExpandedChanged -= new OutliningNodeEventHandler(this.HandleOutliningNodeExpandedChanged);
					currentDocument.PreTextChanged -= new DocumentModificationEventHandler(this.HandleDocumentPreTextChanged);
					currentDocument.PreTextChanging -= new DocumentModificationEventHandler(this.HandleDocumentPreTextChanging);
					currentDocument.SemanticParseDataChanged -= new System.EventHandler(this.HandleDocumentSemanticParseDataChanged);
					currentDocument.SyntaxLanguageChanged -= new SyntaxLanguageEventHandler(this.HandleSyntaxLanguageChanged);
					currentDocument.SyntaxLanguageLoaded -= new SyntaxLanguageEventHandler(this.HandleSyntaxLanguageLoaded);
					currentDocument.SyntaxLanguageLoading -= new SyntaxLanguageEventHandler(this.HandleSyntaxLanguageLoading);
					currentDocument.TextChanged -= new DocumentModificationEventHandler(this.HandleDocumentTextChanged);
					currentDocument.TextChanging -= new DocumentModificationEventHandler(this.HandleDocumentTextChanging);
					currentDocument.UndoRedoStateChanged -= new UndoRedoStateChangedEventHandler(this.HandleUndoRedoStateChanged);
					currentDocument.UserInterfaceCommand -= new UserInterfaceCommandEventHandler(this.PerformUserInterfaceCommand);
				}

				currentDocument = value;

				if (currentDocument != null)
				{
					currentDocument.AutomaticOutliningComplete += new DocumentModificationEventHandler(this.MarshalDocumentModification);
					currentDocument.IndicatorAdded += new IndicatorEventHandler(this.HandleIndicatorAdded);
					currentDocument.IndicatorRemoved += new IndicatorEventHandler(this.HandleIndicatorRemoved);
					currentDocument.IndicatorResized += new IndicatorEventHandler(this.HandleIndicatorResized);
					currentDocument.ModifiedChanged += new System.EventHandler(this.HandleDocumentModifiedChanged);
					currentDocument.MultilineChanged += new System.EventHandler(this.HandleDocumentMultilineChanged);
					currentDocument.OutliningModeChanged += new System.EventHandler(this.HandleDocumentOutliningModeChanged);
					currentDocument.OutliningNodeExpandedChanged += new OutliningNodeEventHandler(this.HandleOutliningNodeExpandedChanged);
					currentDocument.PreTextChanged += new DocumentModificationEventHandler(this.HandleDocumentPreTextChanged);
					currentDocument.PreTextChanging += new DocumentModificationEventHandler(this.HandleDocumentPreTextChanging);
					currentDocument.SemanticParseDataChanged += new System.EventHandler(this.HandleDocumentSemanticParseDataChanged);
					currentDocument.SyntaxLanguageChanged += new SyntaxLanguageEventHandler(this.HandleSyntaxLanguageChanged);
					currentDocument.SyntaxLanguageLoaded += new SyntaxLanguageEventHandler(this.HandleSyntaxLanguageLoaded);
					currentDocument.SyntaxLanguageLoading += new SyntaxLanguageEventHandler(this.HandleSyntaxLanguageLoading);
					currentDocument.TextChanged += new DocumentModificationEventHandler(this.HandleDocumentTextChanged);
					currentDocument.TextChanging += new DocumentModificationEventHandler(this.HandleDocumentTextChanging);
					currentDocument.UndoRedoStateChanged += new UndoRedoStateChangedEventHandler(this.HandleUndoRedoStateChanged);
					currentDocument.UserInterfaceCommand += new UserInterfaceCommandEventHandler(this.PerformUserInterfaceCommand);

					this.renderingCache.Initialize(true);
					ApplyRefreshAction(RefreshFlags.Measure | RefreshFlags.Reset);
					ApplyRefreshAction(RefreshFlags.Arrange | RefreshFlags.Render);
				}

				if (currentDocument != null)
					OnDocumentChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Flushes pending repaints of all views.
		/// </summary>
		internal void FlushPendingRepaints()
		{
			if (topLeftView != null)
				topLeftView.FlushPendingRepaint();
			if (topRightView != null)
				topRightView.FlushPendingRepaint();
			if (bottomLeftView != null)
				bottomLeftView.FlushPendingRepaint();
			if (bottomRightView != null)
				bottomRightView.FlushPendingRepaint();
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the editor.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal object SyncRoot
		{
			get
			{
				return syncRoot;
			}
		}

		/// <summary>
		/// Updates the cursor.
		/// </summary>
		internal void UpdateCursor()
		{
			Point p = this.PointToClient(System.Windows.Forms.Control.MousePosition);

			if (this.ClientRectangle.Contains(p))
			{
				QuaneniaSoftware.WinUICore.PointHitTestResult result = ((QuaneniaSoftware.WinUICore.IUIElement) this).HitTest(new QuaneniaSoftware.WinUICore.PointHitTestParameters(p));
				if (result.Element is EditorView)
				{
					Cursor c = ((EditorView) result.Element).GetCursor(p);
					if (this.cursor != null)
						return;
					else if (base.Cursor == c)
						return;

					base.Cursor = c;
				}
			}
		}

		#endregion

		#region Overridden Methods & Properties

		/// <summary>
		/// Gets or sets whether tabs are accepted as input. Default is <c>true</c>.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Indicates if tab characters are accepted as input.")]
		public bool AcceptsTab
		{
			get
			{
				return this.acceptsTab;
			}
			set
			{
				this.acceptsTab = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to allow text to be dragged as a drag and drop operation.
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Whether to allow text to be dragged to start a drag/drop operation.")]
		public bool AllowDrag
		{
			get
			{
				return this.allowDrag;
			}
			set
			{
				this.allowDrag = value;
			}
		}

		/// <summary>
		/// Measures the portions of the editor and arranges them at the specified location.
		/// </summary>
		protected override void ArrangeCore()
		{
			if (this.isDisposing)
				return;

			if (!HasViews)
				return;

			this.horizontalSplitTop = (int) Math.Max(0f, Math.Min(this.horizontalSplitRatio * this.ClientRectangle.Height, this.ClientRectangle.Height - this.minimumPaneSize));
			this.leftPaneWidth = (int) Math.Max(0f, Math.Min(this.verticalSplitRatio * this.ClientRectangle.Width, this.ClientRectangle.Width - this.minimumPaneSize));

			if (this.horizontalSplitTop > 0)
			{
				if (this.leftPaneWidth > 0)
				{
					// Top left
					if (this.topLeftView != null)
						this.topLeftView.Arrange(new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.leftPaneWidth - this.splitterSize / 2, this.horizontalSplitTop - this.splitterSize / 2));

					// Bottom left
					if (this.bottomLeftView != null)
						this.bottomLeftView.Arrange(new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top + this.horizontalSplitTop + this.splitterSize / 2, this.leftPaneWidth - this.splitterSize / 2, this.ClientRectangle.Height - this.horizontalSplitTop - this.splitterSize / 2));

					// Top right
					if (this.topRightView != null)
						this.topRightView.Arrange(new Rectangle(this.ClientRectangle.Left + this.leftPaneWidth + this.splitterSize / 2, this.ClientRectangle.Top, this.ClientRectangle.Width - this.leftPaneWidth - this.splitterSize / 2, this.horizontalSplitTop - this.splitterSize / 2));

					// Bottom right
					if (this.bottomRightView != null)
						this.bottomRightView.Arrange(new Rectangle(this.ClientRectangle.Left + this.leftPaneWidth + this.splitterSize / 2, this.ClientRectangle.Top + this.horizontalSplitTop + this.splitterSize / 2, this.ClientRectangle.Width - this.leftPaneWidth - this.splitterSize / 2, this.ClientRectangle.Height - this.horizontalSplitTop - this.splitterSize / 2));
				}
				else
				{
					// Top
					if (this.topLeftView != null)
						this.topLeftView.Arrange(new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width, this.horizontalSplitTop - this.splitterSize / 2));

					// Bottom
					if (this.bottomLeftView != null)
						this.bottomLeftView.Arrange(new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top + this.horizontalSplitTop + this.splitterSize / 2, this.ClientRectangle.Width, this.ClientRectangle.Height - this.horizontalSplitTop - this.splitterSize / 2));
				}
			}
			else if (this.leftPaneWidth > 0)
			{
				// Left
				if (this.topLeftView != null)
					this.topLeftView.Arrange(new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, this.leftPaneWidth - this.splitterSize / 2, this.ClientRectangle.Height));

				// Right
				if (this.topRightView != null)
					this.topRightView.Arrange(new Rectangle(this.ClientRectangle.Left + this.leftPaneWidth + this.splitterSize / 2, this.ClientRectangle.Top, this.ClientRectangle.Width - this.leftPaneWidth - this.splitterSize / 2, this.ClientRectangle.Height));
			}
			else if (this.topLeftView != null)
				this.topLeftView.Arrange(this.ClientRectangle);
		}

		/// <summary>
		/// Gets or sets the current <see cref="AutoReplaceEntryCollection"/> for the editor.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public AutoReplaceEntryCollection AutoReplace
		{
			get
			{
				return this.autoReplaceEntries;
			}
			set
			{
				if (value == null)
					throw new System.NullReferenceException("OmMzmLd-Hibj5XNIGUNypKJAUI-gmGkog5Vi_");

				this.autoReplaceEntries = value;
			}
		}

		/// <summary>
		/// Gets or sets whether auto-replace triggers are enabled. Default is <c>true</c>
		/// </summary>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Whether auto-replace triggers are enabled.")]
		public bool AutoReplaceTriggersEnabled
		{
			get
			{
				return this.autoReplaceEnabled;
			}
			set
			{
				this.autoReplaceEnabled = value;
			}
		}

		/// <summary>
		/// Gets or sets the background color for the control. The default color specified by the theme is used.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		/// <summary>
		/// Gets or sets the background image for the control. The default image specified by the theme is used.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to highlight brackets whenever the caret is anywhere next to a bracket.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(false)]
		[Description("Whether to highlight brackets whenever the caret is anywhere next to a bracket.")]
		public bool BracketHighlightingInclusive
		{
			get
			{
				return this.bracketHighlightingInclusive;
			}
			set
			{
				if (this.bracketHighlightingInclusive != value)
				{
					this.bracketHighlightingInclusive = value;
					this.ApplyRefreshAction(RefreshFlags.Render);
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to highlight brackets.
		/// </summary>
		[Category("Appearance")]
		[DefaultValue(false)]
		[Description("Whether to highlight brackets.")]
		public bool BracketHighlightingVisible
		{
			get
			{
				return this.bracketHighlightingVisible;
			}
			set
			{
				if (this.bracketHighlightingVisible != value)
				{
					this.bracketHighlightingVisible = value;

					foreach (EditorView editorView in this.Views)
					{
						if (this.bracketHighlightingVisible)
							editorView.BracketHighlighting.OnActive();
						else
							editorView.BracketHighlighting.OnInactive();
					}
				}
			}
		}

		/// <summary>
		/// Gets whether the mouse is captured when a button is pressed.
		/// </summary>
		protected override bool CaptureMouseWhenPressed
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets the current <see cref="Caret"/> for the control.
		/// </summary>
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("The caret used in the editor.")]
		public Caret Caret
		{
			get
			{
				return this.caret;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="Caret"/> property should be persisted.
		/// </summary>
		/// <returns><b>true</b> if the property should be persisted; otherwise, <b>false</b>.</returns>
		public virtual bool ShouldSerializeCaret()
		{
			return !this.Caret.Equals(new Caret(this));
		}

		/// <summary>
		/// Gets the number of characters for a double-wide character.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public byte CharacterWidth
		{
			get
			{
				return this.characterWidth;
			}
		}

		/// <summary>
		/// Gets an <see cref="ImageList"/> that contains icons for displaying folders and code snippets.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static ImageList CodeSnippetImageList
		{
			get
			{
				ImageList list = new ImageList();
				list.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;

				System.Drawing.Icon icon;
				icon = QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(QuaneniaSoftware.Products.SyntaxEditor.IconResource.Folder);
				list.Images.Add(icon);
				icon.Dispose();
				icon = QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(QuaneniaSoftware.Products.SyntaxEditor.IconResource.CodeSnippet);
				list.Images.Add(icon);
				icon.Dispose();

				return list;
			}
		}

		/// <summary>
		/// Gets a collection of command links that determines how editor commands are triggered.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CommandLinkCollection CommandLinks
		{
			get
			{
				return this.commandLinks;
			}
		}
		#endregion
	}
}
