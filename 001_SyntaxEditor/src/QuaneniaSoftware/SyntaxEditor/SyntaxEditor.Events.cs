using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuaneniaSoftware.SyntaxEditor.Commands;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>Displays and allows editing of a <see cref="Document"/>.</summary>
	public partial class SyntaxEditor : QuaneniaSoftware.WinUICore.UIControl, ICommandTarget
	{
		/// <summary>Resets the <see cref="SyntaxEditor.LineNumberMarginFont"/> property back to its default value.</summary>
		public void ResetLineNumberMarginFont()
		{
			this.LineNumberMarginFont = new Font("Courier New", 10);
		}

		/// <summary>Determines whether the <see cref="SyntaxEditor.LineNumberMarginFont"/> property should be serialized.</summary>
		/// <returns>
		/// <c>true</c> if the value of the <see cref="SyntaxEditor.LineNumberMarginFont"/> property should be serialized; otherwise <c>false</c>.
		/// </returns>
		public bool ShouldSerializeLineNumberMarginFont()
		{
			using (Font font = new Font("Courier New", 10))
				return !(this.LineNumberMarginFont.Equals(font));
		}

		/// <summary>Gets or sets whether to show the line number margin.</summary>
		/// <value>
		///   <c>true</c> to show the line number margin; otherwise, <c>false</c>.
		/// </value>
		[DescriptionAttribute("Whether to show the line number margin.")]
		[CategoryAttribute("Appearance")]
		[DefaultValueAttribute(false)]
		public bool LineNumberMarginVisible
		{
			get { return this.lineNumberMarginVisible; }
			set
			{
				if (this.lineNumberMarginVisible == value)
					return;
				this.lineNumberMarginVisible = value;
				this.ApplyRefreshAction(RefreshFlags.View);
			}
		}

		/// <summary>Gets or sets the width of the line number margin.</summary>
		/// <value>The width of line number margin, in pixels.</value>
		[DescriptionAttribute("The width of the line number margin.")]
		[CategoryAttribute("Appearance")]
		[DefaultValueAttribute(42)]
		public int LineNumberMarginWidth
		{
			get { return this.lineNumberMarginWidth; }
			set
			{
				if (this.lineNumberMarginWidth == value)
					return;
				this.lineNumberMarginWidth = value;
				this.ApplyRefreshAction(RefreshFlags.View);
			}
		}

		/// <summary>Gets the <see cref="QuaneniaSoftware.SyntaxEditor.MacroRecording"/> instance.</summary>
		/// <value>A <see cref="MacroRecording"/> instance reference.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MacroRecording MacroRecording
		{
			get { return this.macroRecorder; }
		}

		/// <summary>Gets or sets the minimum height of a display line.</summary>
		/// <value>The minimum height of a display line.</value>
		[DescriptionAttribute("The minimum height of a display line.")]
		[CategoryAttribute("Appearance")]
		[DefaultValueAttribute(17)]
		public int MinimumDisplayLineHeight
		{
			get { return this.minimumDisplayLineHeight; }
			set
			{
				if (this.minimumDisplayLineHeight == value)
					return;
				this.minimumDisplayLineHeight = value;
				this.ReloadViewSettings();
			}
		}

		/// <summary>Gets or sets whether to move the caret to the next line when pressing the right-arrow key at the end of a line.</summary>
		/// <value>
		///   <c>true</c> to move the caret to the next line when pressing the right-arrow key at the end of a line; otherwise, <c>false</c>.
		/// </value>
		[DefaultValueAttribute(true)]
		[CategoryAttribute("Behavior")]
		[DescriptionAttribute("Whether to move the caret to the next line when pressing the right-arrow key at the end of a line.")]
		public bool MoveCaretToNextLineAtLineEnd
		{
			get { return moveCaretToNextLineAtLineEnd; }
			set { moveCaretToNextLineAtLineEnd = value; }
		}

		/// <summary>Gets or sets whether to move the caret to the previous line when pressing the left-arrow key at the start of a line.</summary>
		/// <value>
		///   <c>true</c> to move the caret to the previous line when pressing the left-arrow key at the start of a line; otherwise, <c>false</c>.
		/// </value>
		[DefaultValueAttribute(true)]
		[CategoryAttribute("Behavior")]
		[DescriptionAttribute("Whether to move the caret to the previous line when pressing the left-arrow key at the start of a line.")]
		public bool MoveCaretToPreviousLineAtLineStart
		{
			get { return moveCaretToPreviousLineAtLineStart; }
			set { moveCaretToPreviousLineAtLineStart = value; }
		}

		/// <summary>Raises the <see cref="SyntaxEditor.AutoReplacePerformed"/> event.</summary>
		/// <param name="e"><see cref="AutoReplaceEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnAutoReplacePerformed</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnAutoReplacePerformed(AutoReplaceEventArgs e)
		{
			if (this.autoReplacePerformedHandler != null)
				this.autoReplacePerformedHandler(this, e);
		}

		/// <summary>Raises the <see cref="SyntaxEditor.AutoReplacePerforming"/> event.</summary>
		/// <param name="e"><see cref="AutoReplaceEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnAutoReplacePerforming</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnAutoReplacePerforming(AutoReplaceEventArgs e)
		{
			if (this.autoReplacePerformingHandler != null)
				this.autoReplacePerformingHandler(this, e);
		}

		/// <summary>Raises the <see cref="SyntaxEditor.CodeSnippetActivating"/> event.</summary>
		/// <param name="e"><see cref="CodeSnippetEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnCodeSnippetActivating</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnCodeSnippetActivating(CodeSnippetEventArgs e)
		{
			if (this.codeSnippetActivatingHandler != null)
				this.codeSnippetActivatingHandler(this, e);
		}

		/// <summary>Raises the <see cref="SyntaxEditor.CodeSnippetDeactivated"/> event.</summary>
		/// <param name="e"><see cref="CodeSnippetEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnCodeSnippetDeactivated</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnCodeSnippetDeactivated(CodeSnippetEventArgs e)
		{
			if (this.codeSnippetDeactivatedHandler != null)
				this.codeSnippetDeactivatedHandler(this, e);
		}

		/// <summary>Raises the <see cref="SyntaxEditor.CodeSnippetFieldActivated"/> event.</summary>
		/// <param name="e"><see cref="CodeSnippetFieldEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnCodeSnippetFieldActivated</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnCodeSnippetFieldActivated(CodeSnippetFieldEventArgs e)
		{
			if (this.codeSnippetFieldActivatedHandler != null)
				this.codeSnippetFieldActivatedHandler(this, e);
		}

		/// <summary>Raises the <see cref="SyntaxEditor.CodeSnippetFieldDeactivating"/> event.</summary>
		/// <param name="e"><see cref="CodeSnippetFieldEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnCodeSnippetFieldDeactivating</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnCodeSnippetFieldDeactivating(CodeSnippetFieldEventArgs e)
		{
			if (this.codeSnippetFieldDeactivatingHandler != null)
				this.codeSnippetFieldDeactivatingHandler(this, e);
		}

		/// <summary>Raises the <see cref="CodeSnippetFieldModified"/> event.</summary>
		/// <param name="e">A <see cref="CodeSnippetFieldEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnCodeSnippetFieldModified</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected internal virtual void OnCodeSnippetFieldModified(CodeSnippetFieldEventArgs e)
		{
			if (this.codeSnippetFieldModifiedHandler != null)
				this.codeSnippetFieldModifiedHandler(this, e);
		}

		/// <summary>Raises the <see cref="ContextMenuRequested"/> event.</summary>
		/// <param name="e">A <see cref="ContextMenuRequestEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnContextMenuRequested</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnContextMenuRequested(ContextMenuRequestEventArgs e)
		{
			if (this.contextMenuRequestedHandler != null)
				this.contextMenuRequestedHandler(this, e);
		}

		/// <summary>Raises the <see cref="SyntaxEditor.CutCopyDrag"/> event.</summary>
		/// <param name="e"><see cref="CutCopyDragEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnCutCopyDrag</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnCutCopyDrag(CutCopyDragEventArgs e)
		{
			if (this.cutCopyDragHandler != null)
				this.cutCopyDragHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentAutomaticOutliningComplete"/> event.</summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentAutomaticOutliningComplete</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentAutomaticOutliningComplete(DocumentModificationEventArgs e)
		{
			if (this.documentAutomaticOutliningCompleteHandler != null)
				this.documentAutomaticOutliningCompleteHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentChanged"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentChanged</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentChanged(EventArgs e)
		{
			if (this.documentChangedHandler != null)
				this.documentChangedHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentIndicatorAdded"/> event.</summary>
		/// <param name="e">A <see cref="IndicatorEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentIndicatorAdded</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentIndicatorAdded(IndicatorEventArgs e)
		{
			if (this.documentIndicatorAddedHandler != null)
				this.documentIndicatorAddedHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentIndicatorRemoved"/> event.</summary>
		/// <param name="e">A <see cref="IndicatorEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentIndicatorRemoved</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentIndicatorRemoved(IndicatorEventArgs e)
		{
			if (this.documentIndicatorRemovedHandler != null)
				this.documentIndicatorRemovedHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentIndicatorResized"/> event.</summary>
		/// <param name="e">A <see cref="IndicatorEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentIndicatorResized</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentIndicatorResized(IndicatorEventArgs e)
		{
			if (this.documentIndicatorResizedHandler != null)
				this.documentIndicatorResizedHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentModifiedChanged"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentModifiedChanged</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentModifiedChanged(EventArgs e)
		{
			if (this.documentModifiedChangedHandler != null)
				this.documentModifiedChangedHandler(this, e);
		}

		/// <summary>Occurs after the expanded state has changed on an outlining node in a <see cref="Document"/> trigger, editable region, or user marker.</summary>
		/// <param name="e">A <see cref="OutliningNodeEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentOutliningNodeExpandedChanged</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentOutliningNodeExpandedChanged(OutliningNodeEventArgs e)
		{
			if (this.documentOutliningNodeExpandedChangedHandler != null)
				this.documentOutliningNodeExpandedChangedHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentPreTextChanging"/> event.</summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentPreTextChanging</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentPreTextChanging(DocumentModificationEventArgs e)
		{
			if (this.documentPreTextChangingHandler != null)
				this.documentPreTextChangingHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentSemanticParseDataChanged"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentSemanticParseDataChanged</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentSemanticParseDataChanged(EventArgs e)
		{
			if (this.documentSemanticParseDataChangedHandler != null)
				this.documentSemanticParseDataChangedHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentSyntaxLanguageLoaded"/> event.</summary>
		/// <param name="e">A <see cref="SyntaxLanguageEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentSyntaxLanguageLoaded</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentSyntaxLanguageLoaded(SyntaxLanguageEventArgs e)
		{
			if (this.documentSyntaxLanguageLoadedHandler != null)
				this.documentSyntaxLanguageLoadedHandler(this, e);
		}
		
		/// <summary>Raises the <see cref="DocumentSyntaxLanguageLoading"/> event.</summary>
		/// <param name="e">A <see cref="SyntaxLanguageEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentSyntaxLanguageLoading</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentSyntaxLanguageLoading(SyntaxLanguageEventArgs e)
		{
			if (this.documentSyntaxLanguageLoadingHandler != null)
				this.documentSyntaxLanguageLoadingHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentTextChanged"/> event.</summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentTextChanged</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentTextChanged(DocumentModificationEventArgs e)
		{
			if (this.documentTextChangedHandler != null)
				this.documentTextChangedHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentTextChanging"/> event.</summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentTextChanging</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentTextChanging(DocumentModificationEventArgs e)
		{
			if (this.documentTextChangingHandler != null)
				this.documentTextChangingHandler(this, e);
		}

		/// <summary>Raises the <see cref="DocumentUndoRedoStateChanged"/> event.</summary>
		/// <param name="e">A <see cref="UndoRedoStateChangedEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDocumentUndoRedoStateChanged</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnDocumentUndoRedoStateChanged(UndoRedoStateChangedEventArgs e)
		{
			if (this.documentUndoRedoStateChangedHandler != null)
				this.documentUndoRedoStateChangedHandler(this, e);
		}

		/// <summary>Raises the <see cref="Control.DoubleClick"/> event.</summary>
		/// <param name="e"><see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnDoubleClick</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected override void OnDoubleClick(EventArgs e)
		{
			if (this.LastMouseUpButton == MouseButtons.Left)
			{
				Point location = this.PointToClient(Control.MousePosition);
				if ((this.HasHorizontalSplit) && (this.HasVerticalSplit) && (this.HorizontalSplitterBounds.Contains(location)) && (this.VerticalSplitterBounds.Contains(location)))
				{
					this.HorizontalSplitPosition = 0;
					this.VerticalSplitPosition = 0;
					return;
				}
				if ((this.HasHorizontalSplit) && (this.HorizontalSplitterBounds.Contains(location)))
				{
					this.HorizontalSplitPosition = 0;
					return;
				}
				if ((this.HasVerticalSplit) && (this.VerticalSplitterBounds.Contains(location)))
				{
					this.VerticalSplitPosition = 0;
					return;
				}
			}

			base.OnDoubleClick(e);
		}

		/// <summary>Raises the <see cref="Control.DragDrop"/> event.</summary>
		/// <param name="e">A <see cref="DragEventArgs"/> that contains the event data.</param>
		protected override void OnDragDrop(DragEventArgs e)
		{
			if (this.dropTargetView != null)
			{
				if ((this.dropTargetView == this.dragSourceView) && (this.dragEditRange.Contains(this.dropPosition)))
					e.Effect = DragDropEffects.None;
				else
				{
					// Determine whether the data comes from this document
					bool isSameDocument = false;
					DragDataObject dragData = null;
					if (e.Data.GetDataPresent(typeof(DragDataObject).FullName))
					{
						dragData = (DragDataObject)e.Data.GetData(typeof(DragDataObject).FullName);
						if (dragData.GetDocumentGuid() == this.currentDocument.Guid)
							isSameDocument = true;
					}

					bool isBlockSelection = false;
					if (e.Data.GetDataPresent(typeof(BlockSelectionMarker).FullName))
						isBlockSelection = ((BlockSelectionMarker)e.Data.GetData(typeof(BlockSelectionMarker).FullName)).IsBlockSelection;

					if (((e.Effect == DragDropEffects.Move) || (e.Effect == DragDropEffects.Copy)) && ((isSameDocument) || (this.dragSourceView != null)))
					{
						this.dropTargetView.DropTextAt(this.dragSourceView, dragData.GetTextRange(), this.dropPosition, (e.Effect == DragDropEffects.Move), isBlockSelection, this.dragDropTextReselectEnabled);
						e.Effect = DragDropEffects.Copy;
					}
					else if (e.Effect != DragDropEffects.None)
					{
						string text = null;
						if (e.Data.GetDataPresent(DataFormats.UnicodeText))
							text = e.Data.GetData(DataFormats.UnicodeText)as string;
						else if (e.Data.GetDataPresent(DataFormats.Text))
							text = e.Data.GetData(DataFormats.Text)as string;

						// Generate an event
						PasteDragDropEventArgs ePasteDragDrop = new PasteDragDropEventArgs(PasteDragDropSource.DragDrop, e, text);
						this.OnPasteDragDrop(ePasteDragDrop);
						if (ePasteDragDrop.Text != null)
						{
							// Set the edit position to the drop location
							this.dropTargetView.Selection.StartEditPosition = this.dropPosition;

							// Replace
							this.dropTargetView.ReplaceSelectedText(DocumentModificationType.DragAndDrop, ePasteDragDrop.Text, DocumentModificationOptions.AddToUndoRedoHistory | (this.dragDropTextReselectEnabled ? DocumentModificationOptions.MoveSelectionIntoAffectedMatchingTokens : DocumentModificationOptions.None));
						}
					}
				}
			}

			// Restore the caret
			if (this.Focused)
				this.caret.Reset();
			else
				this.caret.SetVisible(false);

			// Clear the drop target
			if (this.dropTargetView != null)
				this.dropTargetView.IsDropSite = false;

			// Clear the local variables
			this.dropAllowed = false;
			this.dropPosition = EditPosition.Empty;
			this.dropTargetView = null;
		}

		/// <summary>Raises the <see cref="Control.DragEnter"/> event.</summary>
		/// <param name="e">A <see cref="DragEventArgs"/> that contains the event data.</param>
		protected override void OnDragEnter(DragEventArgs e)
		{
			this.dropAllowed = !this.currentDocument.ReadOnly;

			// Determine available text
			string text = null;
			if (e.Data.GetDataPresent(DataFormats.UnicodeText))
				text = e.Data.GetData(DataFormats.UnicodeText)as string;
			else if (e.Data.GetDataPresent(DataFormats.Text))
				text = e.Data.GetData(DataFormats.Text)as string;
			
			// Generate an event
			PasteDragDropEventArgs ePasteDragDrop = new PasteDragDropEventArgs(PasteDragDropSource.DragEnter, e, text);
			this.OnPasteDragDrop(ePasteDragDrop);
			this.dropAllowed &= (ePasteDragDrop.Text != null);
			
			this.dropPosition = EditPosition.Empty;
			this.dropTargetView = null;
			
			this.caret.SetVisible(true);
		}

		/// <summary>Raises the <see cref="Control.DragLeave"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the data for the event.</param>
		protected override void OnDragLeave(EventArgs e)
		{
			if (this.dropTargetView != null)
				this.dropTargetView.UpdateCaretBounds(this.dropTargetView.Selection.EndEditPosition);
			
			if (this.Focused)
				this.caret.Reset();
			else
				this.caret.SetVisible(false);

			if (this.dropTargetView != null)
				this.dropTargetView.IsDropSite = false;

			this.dropAllowed = false;
			this.dropPosition = EditPosition.Empty;
			this.dropTargetView = null;
		}

		/// <summary>Raises the <see cref="Control.DragOver"/> event.</summary>
		/// <param name="e">A <see cref="DragEventArgs"/> that contains the event data.</param>
		protected override void OnDragOver(DragEventArgs e)
		{
			if (this.dropAllowed)
			{
				Point position = this.PointToClient(new Point(e.X, e.Y));

				EditorView previousView = this.dropTargetView;
				if (previousView != null)
					this.dropTargetView.IsDropSite = false;

				QuaneniaSoftware.WinUICore.HitTestResult result = ((IUIElement)this).HitTest(new PointHitTestParameters(position));
				this.dropTargetView = result.Element as EditorView;

				// Determine whether a valid drop site
				if (this.dropTargetView != null)
				{
					this.dropTargetView.IsDropSite = true;
					this.dropTargetView.Focus();

					if (!this.caret.Visible)
						this.caret.SetVisible(true);

					// Determine the drop position
					this.dropTargetView.HandleDragScroll(position);
					this.dropPosition = this.dropTargetView.LocationToPosition(position, LocationToPositionAlgorithm.BestFit);
					this.dropTargetView.UpdateCaretBounds(this.dropPosition);

					if ((e.AllowedEffect & DragDropEffects.Move) != DragDropEffects.Move)
						e.Effect = DragDropEffects.Copy;
					// Copy when the control key is pressed
					else if ((e.KeyState & 8) == 8)
						e.Effect = DragDropEffects.Copy;
					else
						e.Effect = DragDropEffects.Move;
					return;
				}

				// Not a valid drop site
				if (previousView != null)
					previousView.UpdateCaretBounds(previousView.Selection.EndEditPosition);
			}

			if (this.caret.Visible)
				this.caret.SetVisible(false);

			this.dropPosition = EditPosition.Empty;
			e.Effect = DragDropEffects.None;
		}

		/// <summary>Raises the <see cref="Control.FontChanged"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the data for the event.</param>
		/// <preliminary />
		protected sealed override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);

			Graphics graphics = this.CreateGraphics();
			StringFormat format = new StringFormat(StringFormat.GenericTypographic);
			this.variableWidthFont = !(graphics.MeasureString("i", this.Font, 1024, format).Width == graphics.MeasureString("W", this.Font, 1024, format).Width);
			format.Dispose();
			graphics.Dispose();

			// Update other stuff
			this.ReloadViewSettings();
		}

		/// <summary>Raises the <see cref="Control.GotFocus"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the data for the event.</param>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			
			this.CreateScreenReaderCaret();

			this.SelectedView.BeginFocus();
			
			if (this.caret != null)
				this.caret.Reset();
		}

		/// <summary>Raises the <see cref="SyntaxEditor.IncrementalSearch"/> event.</summary>
		/// <param name="e"><see cref="IncrementalSearchEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnIncrementalSearch</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnIncrementalSearch(IncrementalSearchEventArgs e)
		{
			if (this.incrementalSearchHandler != null)
				this.incrementalSearchHandler(this, e);
		}

		/// <summary>Raises the IntelliPromptMemberListClosed event.</summary>
		/// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnIntelliPromptMemberListClosed</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnIntelliPromptMemberListClosed(CancelEventArgs e)
		{
			if (this.intelliPromptMemberListClosedHandler != null)
				this.intelliPromptMemberListClosedHandler(this, e);
		}

		/// <summary>Raises the IntelliPromptMemberListClosing event.</summary>
		/// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnIntelliPromptMemberListClosing</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnIntelliPromptMemberListClosing(CancelEventArgs e)
		{
			if (this.intelliPromptMemberListClosingHandler != null)
				this.intelliPromptMemberListClosingHandler(this, e);
		}
		
		/// <summary>Raises the <see cref="IntelliPromptMemberListItemDescriptionRequested"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnIntelliPromptMemberListItemDescriptionRequested</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnIntelliPromptMemberListItemDescriptionRequested(EventArgs e)
		{
			if (this.intelliPromptMemberListItemDescriptionRequestedHandler != null)
				this.intelliPromptMemberListItemDescriptionRequestedHandler(this, e);
		}

		/// <summary>Raises the IntelliPromptMemberListSelectedItemChanged event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnIntelliPromptMemberListSelectedItemChanged</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected internal virtual void OnIntelliPromptMemberListSelectedItemChanged(EventArgs e)
		{
			if (this.intelliPromptMemberListSelectedItemChangedHandler != null)
				this.intelliPromptMemberListSelectedItemChangedHandler(this, e);
		}

		/// <summary>Raises the IntelliPromptParameterInfoParameterIndexChanged event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnIntelliPromptParameterInfoParameterIndexChanged</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnIntelliPromptParameterInfoParameterIndexChanged(EventArgs e)
		{
			if (this.intelliPromptParameterInfoParameterIndexChangedHandler != null)
				this.intelliPromptParameterInfoParameterIndexChangedHandler(this, e);
		}

		/// <summary>Raises the IntelliPromptParameterInfoSelectedIndexChanged event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnIntelliPromptParameterInfoSelectedIndexChanged</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnIntelliPromptParameterInfoSelectedIndexChanged(EventArgs e)
		{
			if (this.intelliPromptParameterInfoSelectedIndexChangedHandler != null)
				this.intelliPromptParameterInfoSelectedIndexChangedHandler(this, e);
		}

		/// <summary>Raises the IntelliPromptSmartTagClicked event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnIntelliPromptSmartTagClicked</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnIntelliPromptSmartTagClicked(EventArgs e)
		{
			if (this.intelliPromptSmartTagClickedHandler != null)
				this.intelliPromptSmartTagClickedHandler(this, e);
		}

		/// <summary>Raises the <see cref="IntelliPromptTipImageRequested"/> event.</summary>
		/// <param name="e">An <see cref="IntelliPromptTipImageRequestedEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnIntelliPromptTipImageRequested</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnIntelliPromptTipImageRequested(IntelliPromptTipImageRequestedEventArgs e)
		{
			if (this.intelliPromptTipImageRequestedHandler != null)
				this.intelliPromptTipImageRequestedHandler(this, e);
		}

		/// <summary>Raises the <see cref="IntelliPromptTipLinkClick"/> event.</summary>
		/// <param name="e">An <see cref="IntelliPromptTipLinkClickEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnIntelliPromptTipLinkClick</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnIntelliPromptTipLinkClick(IntelliPromptTipLinkClickEventArgs e)
		{
			if (this.intelliPromptTipLinkClickHandler != null)
				this.intelliPromptTipLinkClickHandler(this, e);
		}

		/// <summary>Raises the <see cref="Control.KeyDown"/> event.</summary>
		/// <param name="e">A <see cref="KeyEventArgs"/> that contains the event data.</param>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);

			// Don't handle a key press twice
			if (!e.Handled)
			{
				// Determine if we're handling a typed character
				bool isTypedCharacter;
				char keyChar = (char)GdiNative.MapVirtualKey((uint)(e.KeyData & Keys.KeyCode), 2);
				if ((Char.IsControl(keyChar)) || (keyChar == '\0') || (e.Alt))
					isTypedCharacter = false;
				else
					isTypedCharacter = !e.Control;

				// Let the OnKeyPress method handle it
				if (isTypedCharacter)
					return;

				e.SuppressKeyPress = this.ProcessKeyTyping(this.SelectedView, e.KeyData, '\0', this.OverwriteMode);
			}
		}

		/// <summary>Raises the <see cref="Control.KeyPress"/> event.</summary>
		/// <param name="e">A <see cref="KeyPressEventArgs"/> that contains the event data.</param>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			// Don't handle a key press twice
			if (!e.Handled)
			{
				// Filter control characters
				if (Char.IsControl(e.KeyChar))
					return;

				// Bubble ctrl+space
				if ((e.KeyChar == ' ') && ((ModifierKeys & Keys.Control) == Keys.Control))
					return;

				e.Handled = this.ProcessKeyTyping(this.SelectedView, Keys.None, e.KeyChar, this.OverwriteMode);
			}
		}

		/// <summary>Occurs when a key is pressed and typed into a <see cref="Document"/>.</summary>
		/// <param name="e">A <see cref="KeyTypedEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnKeyTyped</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnKeyTyped(KeyTypedEventArgs e)
		{
			if (this.keyTypedHandler != null)
				this.keyTypedHandler(this, e);
		}

		/// <summary>Occurs before a key is pressed and typed into a <see cref="Document"/>.</summary>
		/// <param name="e">A <see cref="KeyTypingEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnKeyTyping</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnKeyTyping(KeyTypingEventArgs e)
		{
			if (this.keyTypingHandler != null)
				this.keyTypingHandler(this, e);
		}

		/// <summary>Raises the <see cref="Control.LostFocus"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnLostFocus(EventArgs e)
		{
			if (this.caret != null)
				this.caret.SetVisible(false);

			this.DestroyScreenReaderCaret();

			base.OnLostFocus(e);

			if (this.SelectedView != null)
				this.SelectedView.EndFocus();

			for (int index = this.activeListeners.Count - 1; index >= 0; index--)
			{
				if (index < this.activeListeners.Count)
					((ISmartTagListener)this.activeListeners[index]).HandleLostFocus(e);
			}

			this.Invalidate();
		}

		/// <summary>Raises the <see cref="SyntaxEditor.MacroRecordingStateChanged"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnMacroRecordingStateChanged</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnMacroRecordingStateChanged(EventArgs e)
		{
			if (this.macroRecordingStateChangedHandler != null)
				this.macroRecordingStateChangedHandler(this, e);
		}

		/// <summary>Raises the <see cref="Control.MouseDown"/> event.</summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Handle mouse events
			bool handled = false;
			for (int index = this.activeListeners.Count - 1; index >= 0; index--)
			{
				if (index < this.activeListeners.Count)
					handled |= ((ISmartTagListener)this.activeListeners[index]).HandleMouseDown(e);
			}

			if (!handled)
			{
				if ((this.HasHorizontalSplit) && (this.HasVerticalSplit) && (this.HorizontalSplitterBounds.Contains(e.X, e.Y)) && (this.VerticalSplitterBounds.Contains(e.X, e.Y)))
					this.BeginSplitterDrag(true, true, e.X, e.Y);
				else if ((this.HasHorizontalSplit) && (this.HorizontalSplitterBounds.Contains(e.X, e.Y)))
					this.BeginSplitterDrag(true, false, e.X, e.Y);
				else if ((this.HasVerticalSplit) && (this.VerticalSplitterBounds.Contains(e.X, e.Y)))
					this.BeginSplitterDrag(false, true, e.X, e.Y);
			}

			base.OnMouseDown(e);

			// Force the focus
			this.Focus();
		}

		/// <summary>Raises the <see cref="Control.MouseMove"/> event.</summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			// Handle split positioning 
			if (this.isResizingSplitter)
			{
				Point hitPoint = this.PointToScreen(new Point(e.X, e.Y));
				this.UpdateSplitterPosition(hitPoint.X, hitPoint.Y);
			}

			// Base method
			base.OnMouseMove(e);
		}

		/// <summary>Raises the <see cref="Control.MouseUp"/> event.</summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.EndSplitterDrag(false);
			base.OnMouseUp(e);
		}

		/// <summary>Raises the <see cref="Control.MouseWheel"/> event.</summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			const int cnMouseWheelDefaultScrollDelta = 120;

			this.FlushPendingRepaints();

			bool handled = false;
			for (int index = this.activeListeners.Count - 1; index >= 0; index--)
			{
				if (index < this.activeListeners.Count)
					handled |= ((ISmartTagListener)this.activeListeners[index]).HandleMouseWheel(e);
			}

			if (e.Delta != 0)
			{
				int divisor = cnMouseWheelDefaultScrollDelta / 3;
				int deltaCount;
				if (e.Delta > 0)
				{
					//scrolling up (away from user).  
					deltaCount = Math.Max(divisor, e.Delta);
				}
				else
				{
					//scrolling down (towards user).  
					deltaCount = Math.Min(-divisor, e.Delta);
				}

				deltaCount = deltaCount / divisor;
				if (!handled)
				{
					EditorView view = this.SelectedView;
					view.FirstVisibleDisplayLineIndex = Math.Max(0, Math.Min(view.VerticalScrollBarMaximum, view.FirstVisibleDisplayLineIndex - deltaCount));
				}
			}

			base.OnMouseWheel(e);
		}

		/// <summary>Raises the <see cref="SyntaxEditor.OverwriteModeChanged"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnOverwriteModeChanged</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected virtual void OnOverwriteModeChanged(EventArgs e)
		{
			if (this.overwriteModeChangedHandler != null)
				this.overwriteModeChangedHandler(this, e);
		}

		/// <summary>Raises the <see cref="Control.ParentChanged"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnParentChanged(EventArgs e)
		{
			// Unhook from the parent
			if (this.hookedActivation)
			{
				this.hookedActivation = false;
				try
				{
					if (this.activationForm != null)
						this.activationForm.Deactivate -= new EventHandler(this.HandleFormDeactivate);
				}
				catch
				{
				}
				this.activationForm = null;
			}

			base.OnParentChanged(e);
		}

		protected internal virtual void OnPasteDragDrop(PasteDragDropEventArgs e)
		{
			if (this.pasteDragDropHandler != null)
				this.pasteDragDropHandler(this, e);
		}

		/// <summary>Raises the <see cref="Control.Paint"/> event.</summary>
		/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnRender</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected override void OnRender(PaintEventArgs e)
		{
			// Draw the splitter lines
			if (this.HasHorizontalSplit)
			{
				Rectangle rectangle = Rectangle.Intersect(this.HorizontalSplitterBounds, e.ClipRectangle);
				if ((rectangle.Width != 0) && (rectangle.Height != 0))
					this.RendererResolved.DrawSplitter(e, this.HorizontalSplitterBounds, this, System.Windows.Forms.Orientation.Horizontal);
			}
			if (this.HasVerticalSplit)
			{
				Rectangle rectangle = Rectangle.Intersect(this.VerticalSplitterBounds, e.ClipRectangle);
				if ((rectangle.Width != 0) && (rectangle.Height != 0))
					this.RendererResolved.DrawSplitter(e, this.VerticalSplitterBounds, this, System.Windows.Forms.Orientation.Vertical);
			}
		}

		/// <summary>Raises the <see cref="Control.Resize"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnResize(EventArgs e)
		{
			if (this.UpdateHeightToFont())
			{
				base.OnResize(e);
				if (this.wordWrapType != WordWrapType.None)
				{
					this.ApplyRefreshAction(RefreshFlags.Layout);
					this.ApplyRefreshAction(RefreshFlags.ScrollBars | RefreshFlags.Caret);
				}
				if (this.intelliPrompt != null)
					this.intelliPrompt.UpdatePosition();
			}
		}

		/// <summary>Raises the <see cref="SyntaxEditor.SelectedViewChanged"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnSelectedViewChanged</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected virtual void OnSelectedViewChanged(EventArgs e)
		{
			if (this.selectedViewChangedHandler != null)
				this.selectedViewChangedHandler(this, e);
		}

		/// <summary>Raises the <see cref="SyntaxEditor.SelectionChanged"/> event.</summary>
		/// <param name="e"><see cref="SelectionEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnSelectionChanged</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected virtual void OnSelectionChanged(SelectionEventArgs e)
		{
			if (this.selectionChangedHandler != null)
				this.selectionChangedHandler(this, e);
		}

		/// <summary>Raises the SmartIndent event.</summary>
		/// <param name="e">A <see cref="SmartIndentEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnSmartIndent</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnSmartIndent(SmartIndentEventArgs e)
		{
			if (this.smartIndentHandler != null)
				this.smartIndentHandler(this, e);
		}

		/// <summary>Raises the <see cref="TokenMouseEnter"/> event.</summary>
		/// <param name="e">A <see cref="EditorViewMouseEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnTokenMouseEnter</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnTokenMouseEnter(EditorViewMouseEventArgs e)
		{
			if (this.tokenMouseEnterHandler != null)
				this.tokenMouseEnterHandler(this, e);
		}

		/// <summary>Raises the <see cref="TokenMouseLeave"/> event.</summary>
		/// <param name="e">An <see cref="EditorViewMouseEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnTokenMouseLeave</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnTokenMouseLeave(EditorViewMouseEventArgs e)
		{
			if (this.tokenMouseLeaveHandler != null)
				this.tokenMouseLeaveHandler(this, e);
		}

		/// <summary>Raises the TriggerActivated event.</summary>
		/// <param name="e">A <see cref="TriggerEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnTriggerActivated</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnTriggerActivated(TriggerEventArgs e)
		{
			if (this.triggerActivatedHandler != null)
				this.triggerActivatedHandler(this, e);
		}
		
		/// <summary>Raises the <see cref="SyntaxEditor.UserInterfaceUpdate"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnUserInterfaceUpdate(EventArgs e)
		{
			if (this.userInterfaceUpdateHandler != null)
				this.userInterfaceUpdateHandler(this, e);
		}

		/// <summary>Raises the <see cref="SyntaxEditor.UserMarginPaint"/> event.</summary>
		/// <param name="e">A <see cref="UserMarginPaintEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnUserMarginPaint</strong> instead of this method so extenders can properly handle the event.</remarks>
		protected internal virtual void OnUserMarginPaint(UserMarginPaintEventArgs e)
		{
			if (this.userMarginPaintHandler != null)
				this.userMarginPaintHandler(this, e);
		}

		/// <summary>Raises the ViewBracketHighlightingUpdate event.</summary>
		/// <param name="e">An <see cref="EditorViewBracketHighlightingEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnViewBracketHighlightingUpdate</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnViewBracketHighlightingUpdate(EditorViewBracketHighlightingEventArgs e)
		{
			if (this.viewBracketHighlightingUpdateHandler != null)
				this.viewBracketHighlightingUpdateHandler(this, e);
		}

		/// <summary>Raises the ButtonLinkClicked event.</summary>
		/// <param name="e">A <see cref="EditorViewButtonLinkEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnViewButtonLinkClicked</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected internal virtual void OnViewButtonLinkClicked(EditorViewButtonLinkEventArgs e)
		{
			if (this.viewButtonLinkClickedHandler != null)
				this.viewButtonLinkClickedHandler(this, e);
		}

		/// <summary>Raises the ViewHorizontalScroll event.</summary>
		/// <param name="e">A <see cref="EditorViewEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnViewHorizontalScroll</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnViewHorizontalScroll(EditorViewEventArgs e)
		{
			if (this.viewHorizontalScrollHandler != null)
				this.viewHorizontalScrollHandler(this, e);
		}
		
		/// <summary>Raises the ViewMouseDown event.</summary>
		/// <param name="e">A <see cref="EditorViewMouseEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnViewMouseDown</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnViewMouseDown(EditorViewMouseEventArgs e)
		{
			if (this.viewMouseDownHandler != null)
				this.viewMouseDownHandler(this, e);
		}

		/// <summary>Raises the ViewMouseHover event.</summary>
		/// <param name="e">An <see cref="EditorViewMouseEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnViewMouseHover</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnViewMouseHover(EditorViewMouseEventArgs e)
		{
			if (this.viewMouseHoverHandler != null)
				this.viewMouseHoverHandler(this, e);
		}

		/// <summary>Raises the ViewSplitAdded event.</summary>
		/// <param name="e">A <see cref="SyntaxEditorSplitEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnViewSplitAdded</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnViewSplitAdded(SyntaxEditorSplitEventArgs e)
		{
			if (this.viewSplitAddedHandler != null)
				this.viewSplitAddedHandler(this, e);
		}

		/// <summary>Raises the ViewSplitMoved event.</summary>
		/// <param name="e">A <see cref="SyntaxEditorSplitEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnViewSplitMoved</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnViewSplitMoved(SyntaxEditorSplitEventArgs e)
		{
			if (this.viewSplitMovedHandler != null)
				this.viewSplitMovedHandler(this, e);
		}

		/// <summary>Raises the ViewSplitRemoved event.</summary>
		/// <param name="e">A <see cref="SyntaxEditorSplitEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnViewSplitRemoved</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnViewSplitRemoved(SyntaxEditorSplitEventArgs e)
		{
			if (this.viewSplitRemovedHandler != null)
				this.viewSplitRemovedHandler(this, e);
		}

		/// <summary>Raises the ViewVerticalScroll event.</summary>
		/// <param name="e">A <see cref="EditorViewEventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnViewVerticalScroll</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnViewVerticalScroll(EditorViewEventArgs e)
		{
			if (this.viewVerticalScrollHandler != null)
				this.viewVerticalScrollHandler(this, e);
		}

		/// <summary>Raises the <see cref="Control.VisibleChanged"/> event.</summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);

			if (!this.IsDisposed)
			{
				if ((!this.Visible) && (this.intelliPrompt != null))
					this.intelliPrompt.CloseAll();
			}
		}

		/// <summary>Occurs when the value of the <strong>WordWrap</strong> property changes.</summary>
		/// <param name="e">An <see cref="System.EventArgs"/> that contains the event data.</param>
		/// <remarks>You should override <strong>OnWordWrapChanged</strong> instead of this method so subclasses can properly handle the event.</remarks>
		protected virtual void OnWordWrapChanged(EventArgs e)
		{
			if (this.wordWrapChangedHandler != null)
				this.wordWrapChangedHandler(this, e);
		}

		/// <summary>Gets or sets whether overwrite mode is enabled.</summary>
		/// <value>
		///   <c>true</c> if overwrite mode is enabled; otherwise, <c>false</c>.
		/// </value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool OverwriteMode
		{
			get { return this.caret.OverwriteMode; }
			set
			{
				if (this.caret.OverwriteMode == value)
					return;
				this.caret.OverwriteMode = value;
				this.OnOverwriteModeChanged(EventArgs.Empty);
			}
		}

		public virtual bool RaiseCommand(Command command)
		{
			if (this.forwardCommandsTo == null)
			{
				if (command is EditCommand)
				{
					this.SelectedView.RaiseEditCommand((EditCommand)command);
					return true;
				}
			}
			else
				return this.forwardCommandsTo.RaiseCommand(command);

			return false;
		}
	}
}
