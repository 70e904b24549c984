using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Security;
using System.Text;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;
using QuaneniaSoftware.Properties;

namespace QuaneniaSoftware.SyntaxEditor
{
	public partial class SyntaxEditor : UIControl, ICommandTarget {
		/// <summary>
		/// Gets or sets whether the cutting and copying of text to the clipboard or dragging text also copies the text in HTML format, which retains syntax highlighting.
		/// </summary>
		/// <value>
		/// <b>true</b> if the control copies text in HTML format; otherwise, <b>false</b>. The default is <b>false</b>.
		/// </value>
		[Category("Behavior"), DefaultValue(false), Description("Whether the cutting and copying of text to the clipboard or dragging text also copies the text in HTML format, which retains syntax highlighting.")]
		public bool CutCopyDragWithHtml {
			get {
				return cutCopyDragWithHtml;
			}
			set {
				cutCopyDragWithHtml = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the cutting and copying of text to the clipboard or dragging text also copies the text in RTF format, which retains syntax highlighting.
		/// </summary>
		/// <value>
		/// <b>true</b> if the control copies text in RTF format; otherwise, <b>false</b>. The default is <b>true</b>.
		/// </value>
		[Category("Behavior"), DefaultValue(true), Description("Whether the cutting and copying of text to the clipboard or dragging text also copies the text in RTF format, which retains syntax highlighting.")]
		public bool CutCopyDragWithRtf {
			get {
				return cutCopyDragWithRtf;
			}
			set {
				cutCopyDragWithRtf = value;
			}
		}

		/// <summary>
		/// Gets or sets whether a default context menu should be enabled.
		/// </summary>
		/// <value>
		/// A Boolean value indicating whether a default context menu should be enabled.
		/// </value>
		[Category("Behavior"), DefaultValue(true), Description("Whether a default context menu should be enabled.")]
		public bool DefaultContextMenuEnabled {
			get {
				return defaultContextMenuEnabled;
			}
			set {
				defaultContextMenuEnabled = value;
			}
		}

		/// <devdoc>
		/// <para>
		///   Gets the default <see cref="Size">size</see> of the control.
		/// </para>
		/// </devdoc>
		/// <value>
		///   See <see cref="Control.DefaultSize"/>.
		/// </value>
		protected override Size DefaultSize {
			get { return new Size(300, 300); }
		}

		protected override void Dispose(bool disposing) {
			if (disposing) {
				isDisposing = true;
				DestroyScreenReaderCaret();
				DisposeRefreshScheduler();

				if (activeListeners != null) {
					for (int listenerIndex = activeListeners.Count - 1; listenerIndex >= 0; listenerIndex--) {
						if (listenerIndex < activeListeners.Count)
							UnregisterActivationListener((ISmartTagListener)activeListeners[listenerIndex]);
					}
				}

				if (HasViewAt(EditorViewDefaults.BottomRight))
					ClearView(EditorViewDefaults.BottomRight);

				if (HasViewAt(EditorViewDefaults.TopRight))
					ClearView(EditorViewDefaults.TopRight);

				if (HasViewAt(EditorViewDefaults.BottomLeft))
					ClearView(EditorViewDefaults.BottomLeft);

				if (HasViewAt(EditorViewDefaults.TopLeft))
					ClearView(EditorViewDefaults.TopLeft);

				// Dispose intellisense first
				if (this.intelliPrompt != null) {
					this.intelliPrompt.Dispose();
					this.intelliPrompt = null;
				}

				SetDocument(null);

				#region SyntaxEditorControl child control disposal
				if (this.topLeftHorizontalScrollBar != null) {
					Controls.Remove(this.topLeftHorizontalScrollBar);
					this.topLeftHorizontalScrollBar.Dispose();
					this.topLeftHorizontalScrollBar = null;
				}

				if (topLeftVerticalScrollBar != null) {
					Controls.Remove(topLeftVerticalScrollBar);
					topLeftVerticalScrollBar.Dispose();
					topLeftVerticalScrollBar = null;
				}
		
				if (topRightHorizontalScrollBar != null) {
					Controls.Remove(topRightHorizontalScrollBar);
					topRightHorizontalScrollBar.Dispose();
					topRightHorizontalScrollBar = null;
				}
		
				if (this.topRightVerticalScrollBar != null) {
					Controls.Remove(this.topRightVerticalScrollBar);
					this.topRightVerticalScrollBar.Dispose();
					this.topRightVerticalScrollBar = null;
				}

				if (bottomLeftHorizontalScrollBar != null) {
					Controls.Remove(bottomLeftHorizontalScrollBar);
					bottomLeftHorizontalScrollBar.Dispose();
					bottomLeftHorizontalScrollBar = null;
				}

				if (bottomLeftVerticalScrollBar != null) {
					Controls.Remove(bottomLeftVerticalScrollBar);
					bottomLeftVerticalScrollBar.Dispose();
					bottomLeftVerticalScrollBar = null;
				}
		
				if (this.bottomRightHorizontalScrollBar != null) {
					Controls.Remove(this.bottomRightHorizontalScrollBar);
					this.bottomRightHorizontalScrollBar.Dispose();
					this.bottomRightHorizontalScrollBar = null;
				}

				if (this.bottomRightVerticalScrollBar != null) {
					Controls.Remove(this.bottomRightVerticalScrollBar);
					this.bottomRightVerticalScrollBar.Dispose();
					this.bottomRightVerticalScrollBar = null;
				}
		
				if (renderingCache != null) {
					renderingCache.Dispose();
					renderingCache = null;
				}
				#endregion
		
				highlightingResolver = null;

				if (columnGuides != null) {
					columnGuides.Dispose();
					columnGuides = null;
				}

				// Dispose other UI
				if (this.macroRecorder != null) {
					this.macroRecorder.Dispose();
					this.macroRecorder = null;
				}
		
				if (this.printConfiguration != null) {
					this.printConfiguration.Dispose();
					this.printConfiguration = null;
				}

				if (scrollBarBottomButtons != null) {
					scrollBarBottomButtons.Dispose();
					scrollBarBottomButtons = null;
				}

				if (scrollBarLeftButtons != null) {
					scrollBarLeftButtons.Dispose();
					scrollBarLeftButtons = null;
				}
		
				if (this.scrollBarRightButtons != null) {
					this.scrollBarRightButtons.Dispose();
					this.scrollBarRightButtons = null;
				}

				if (this.scrollBarTopButtons != null) {
					this.scrollBarTopButtons.Dispose();
					this.scrollBarTopButtons = null;
				}
		
				if (backwardSearchCursor != null) {
					backwardSearchCursor.Dispose();
					backwardSearchCursor = null;
				}
		
				if (forwardSearchCursor != null) {
					forwardSearchCursor.Dispose();
					forwardSearchCursor = null;
				}
		
				if (panVerticalImage != null) {
					panVerticalImage.Dispose();
					panVerticalImage = null;
				}

				if (cachedReverseArrowCursor != null) {
					cachedReverseArrowCursor.Dispose();
					cachedReverseArrowCursor = null;
				}
			}

			base.Dispose(disposing);

			if (!disposing)
				return;

			if (renderer != null) {
				RendererResolved.PropertyChanged -= new EventHandler(this.HandleRendererPropertyChanged);
				renderer = null;
			}

			if (license != null) {
				license.Dispose();
				license = null;
			}

			SetRendererRegistration(false);
		}

		[Category("Data"), Description("The Document being edited by the control.")]		
		public Document Document {
			get { return currentDocument; }
			set {
				if (value == null) value = new Document();
				SetDocument(value);
		
				UpdateViews(true, true);
			}
		}

		/// <summary>
		/// Gets or sets whether to reselect text that is dragged and dropped into the control.
		/// </summary>
		/// <value>
		/// <b>true</b> if the control should reselect the dragged and dropped text; otherwise, <b>false</b>. The default is <b>true</b>.
		/// </value>
		[Category("Behavior"), DefaultValue(true), Description("Whether to reselect text that is dragged and dropped into the control.")]
		public bool DragDropTextReselectEnabled {
			get {
				return dragDropTextReselectEnabled;
			}
			set {
				dragDropTextReselectEnabled = value;
			}
		}

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		/// <value>A <see cref="Font"/> that represents the font of the control.</value>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(true)]
		public override Font Font {
			get { return base.Font; }
			set { base.Font = value; }
		}

		public override void ResetFont() {
			this.Font = new Font(Localized.DefaultFontFamilyName, 10f);
		}

		public bool ShouldSerializeFont() {
			using (Font font = new Font(Localized.DefaultFontFamilyName, 10f))
				return (!this.Font.Equals(font));
		}

		/// <summary>
		/// This property is not relevant for this class.
		/// </summary>
		/// <value>A <see cref="Color"/> that represents the foreground color.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), EditorBrowsable(EditorBrowsableState.Advanced), Browsable(false)]
		public override System.Drawing.Color ForeColor {
			get { return base.ForeColor; }
			set { base.ForeColor = value; }
		}

		/// <summary>
		/// Gets or sets a command target that will have its commands updated when the <see cref="SyntaxEditor"/> receives command updates.
		/// </summary>
		/// <value>
		/// A command target that will have its commands updated.
		/// </value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ICommandTarget ForwardCommandsTo {
			get { return forwardCommandsTo; }
			set { forwardCommandsTo = value; }
		}

		/// <summary>
		/// Retrieves the cursor that represents the mouse cursor for the control at the specified point.
		/// </summary>
		/// <param name="point">The <see cref="Point">point</see> for which to retrieve the mouse cursor.</param>
		/// <returns>The <see cref="Cursor">mouse cursor</see> at the specified point; otherwise, <b>null</b> to return the mouse cursor of the hosting form.</returns>
		public override Cursor GetCursor(Point point) {
			if ((HasHorizontalSplit) && (HasVerticalSplit)) {
				if ((HorizontalSplitterBounds.Contains(point)) && (VerticalSplitterBounds.Contains(point)))
					return Cursors.SizeAll;
			}

			if (HasHorizontalSplit) {
				if (HorizontalSplitterBounds.Contains(point))
					return Cursors.HSplit;
			}

			if (HasVerticalSplit) {
				if (VerticalSplitterBounds.Contains(point))
					return Cursors.VSplit;
			}

			// Use the default cursor
			return null;
		}

		public ContextMenu GetDefaultContextMenu() {
			ContextMenu menu = new ContextMenu();
			MenuItem item = new MenuItem(SR.GetString("CtlCmUndo"), new EventHandler(this.HandleUndoRequested));
			item.Enabled = ((!Document.ReadOnly) && (Document.UndoRedo.CanUndo));
			menu.MenuItems.Add(item);
			item = new MenuItem(SR.GetString("CtlCmRedo"), new EventHandler(this.HandleRedoRequested));
			item.Enabled = ((!Document.ReadOnly) && (Document.UndoRedo.CanRedo));
			menu.MenuItems.Add(item);
			menu.MenuItems.Add(new MenuItem("-"));
			item = new MenuItem(SR.GetString("CtlCmCut"), new EventHandler(this.HandleCutRequested));
			item.Enabled = ((!SelectedView.Selection.IsReadOnly) && (Document.Length > 0));
			menu.MenuItems.Add(item);
			item = new MenuItem(SR.GetString("CtlCmCopy"), new EventHandler(this.HandleCopyRequested));
			item.Enabled = (Document.Length > 0);
			menu.MenuItems.Add(item);
			item = new MenuItem(SR.GetString("CtlCmPaste"), new EventHandler(this.HandlePasteRequested));
			item.Enabled = (SelectedView.CanPaste);
			menu.MenuItems.Add(item);
			item = new MenuItem(SR.GetString("CtlCmDelete"), new EventHandler(this.HandleDeleteRequested));
			item.Enabled = (SelectedView.CanDelete);
			menu.MenuItems.Add(item);
			menu.MenuItems.Add(new MenuItem("-"));
			item = new MenuItem(SR.GetString("CtlCmSelectAll"), new EventHandler(this.HandleSelectAllRequested));
			item.Enabled = ((Document.Length > 0) && (this.IsSelectionModeEnabled(SelectionModes.ContinuousStream)));
			menu.MenuItems.Add(item);
			return menu;
		}

		/// <summary>
		/// Gets or sets whether there currently is a horizontal split.
		/// </summary>
		/// <value>
		/// <b>true</b> if there currently is a horizontal split; otherwise, <b>false</b>. The default is <b>false</b>.
		/// </value>
		[Category("Appearance"), DefaultValue(false), RefreshProperties(RefreshProperties.Repaint), Description("Whether there currently is a horizontal split.")]
		public bool HasHorizontalSplit {
			get { return (this.horizontalSplitRatio != 0); }
			set {
				if (value == HasHorizontalSplit) return;
		
				HorizontalSplitPosition = (value ? ClientRectangle.Height / 2 : 0);
			}
		}

		/// <summary>
		/// Gets or sets whether there currently is a vertical split.
		/// </summary>
		/// <value>
		/// <b>true</b> if there currently is a vertical split; otherwise, <b>false</b>. The default is <b>false</b>.
		/// </value>
		[Category("Appearance"), DefaultValue(false), RefreshProperties(RefreshProperties.Repaint), Description("Whether there currently is a vertical split.")]
		public bool HasVerticalSplit {
			get { return (verticalSplitRatio != 0); }
			set {
				if (value == HasVerticalSplit) return;
		
				VerticalSplitPosition = (value ? ClientRectangle.Width / 2 : 0);
			}
		}

		/// <summary>
		/// Gets or sets whether to hide the selection when the control loses focus.
		/// </summary>
		/// <value>
		/// <b>true</b> to hide the selection when the control loses focus; otherwise, <b>false</b>. The default is <b>false</b>.
		/// </value>
		[Category("Appearance"), DefaultValue(false), Description("Whether to hide the selection when the control loses focus.")]
		public bool HideSelection {
			get {
				return hideSelection;	
			}
			set {
				if (hideSelection == value) return;
				hideSelection = value;
		
				ApplyRefreshAction(RefreshFlags.Repaint);
			}
		}

		/// <summary>
		/// Returns detailed information about a <see cref="SyntaxEditor"/> when it is queried at a particular <see cref="Point">point</see>.
		/// </summary>
		/// <param name="point">A <see cref="Point"/> that is queried for information.</param>
		/// <returns>A <see cref="SyntaxEditorHitTestResult"/> which contains detailed information about this <see cref="SyntaxEditor"/> and the query point.</returns>
		public SyntaxEditorHitTestResult HitTest(Point point) {
			EditorView editorView = (((IUIElement)this).HitTest(new PointHitTestParameters(point)).Element as EditorView);
			if (editorView != null) {
				foreach (Control c in this.Controls) {
					QuaneniaSoftware.WinUICore.ScrollBar scrollBar = (c as QuaneniaSoftware.WinUICore.ScrollBar);
					if ((scrollBar != null) && (c.Visible) && (c.Bounds.Contains(point)))
						return new SyntaxEditorHitTestResult((scrollBar.Orientation == Orientation.Horizontal) ? SyntaxEditorHitTestTarget.HorizontalScrollBar : SyntaxEditorHitTestTarget.VerticalScrollBar, editorView, scrollBar, point);
				}
		
				IUIElement element = ((IUIElement)editorView).HitTest(new PointHitTestParameters(point)).Element;
				if (element is EditorViewButtonLink)
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.EditorViewButtonLink, editorView, element, point);

				if (element is EditorViewScrollBar)
					return new SyntaxEditorHitTestResult((((EditorViewScrollBar)element).GetOrientation() == Orientation.Horizontal) ? SyntaxEditorHitTestTarget.EditorViewHorizontalScrollBar : SyntaxEditorHitTestTarget.EditorViewVerticalScrollBar, editorView, element, point);

				if (element is ScrollBarBlockElement)
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.ScrollBarBlock, editorView, element, point);
		
				if ((indicatorMarginVisible) && (editorView.IndicatorMarginBounds.Contains(point)))
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.IndicatorMargin, editorView, editorView, point);
		
				if ((lineNumberMarginVisible) && (editorView.LineNumberMarginBounds.Contains(point)))
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.LineNumberMargin, editorView, editorView, point);
		
				if ((this.userMarginVisible) && (editorView.UserMarginBounds.Contains(point)))
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.UserMargin, editorView, editorView, point);

				if (editorView.GetOutliningNodeAt(point) != null)
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.SelectionMarginOutliningNodeIndicatorBox, editorView, editorView.GetOutliningNodeAt(point), point);

				if (editorView.SelectionMarginBounds.Contains(point))
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.SelectionMargin, editorView, editorView, point);
		
				if (editorView.TextAreaBounds.Contains(point))
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.TextArea, editorView, editorView, point);
		
				if ((wordWrapColumnIdx != -1) && (editorView.WordWrapMarginBounds.Contains(point)))
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.WordWrapMargin, editorView, editorView, point);
			}
			else {
				if ((HasHorizontalSplit) && (HasVerticalSplit) && (HorizontalSplitterBounds.Contains(point)) && (VerticalSplitterBounds.Contains(point)))
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.FourWaySplitter, point);
		
				if ((HasHorizontalSplit) && (HorizontalSplitterBounds.Contains(point)))
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.HorizontalSplitter, point);
		
				if ((HasVerticalSplit) && (VerticalSplitterBounds.Contains(point)))
					return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.VerticalSplitter, point);
			}
		
			return new SyntaxEditorHitTestResult(SyntaxEditorHitTestTarget.Unknown, editorView, editorView, point);
		}

		/// <summary>
		/// Gets or sets the horizontal split position.
		/// </summary>
		/// <value>
		/// The horizontal split position.
		/// </value>
		[Category("Appearance"), DefaultValue(0), RefreshProperties(RefreshProperties.Repaint), Description("The horizontal split position.")]
		public int HorizontalSplitPosition {
			get { return horizontalSplitTop; }
			set {
				bool isAdded = false;
				bool isMoved = false;
				bool isRemoved = false;
		
				value = Math.Max(0, value);
				if (this.horizontalSplitTop == value) return;
		
				if (!HasViews) return;

				if (value == 0) {
					isRemoved = true;

					if (Views.Count == 2) {
						ClearView(EditorViewDefaults.BottomLeft);
					}
					else {
						ClearView(EditorViewDefaults.BottomRight);
						ClearView(EditorViewDefaults.BottomLeft);
					}

					this.horizontalSplitTop = value;
				}
				else {
					if (splitType == SyntaxEditorSplitType.None)
						throw new ApplicationException(SR.GetString("CommonNotRelevant"));

					if (splitType == SyntaxEditorSplitType.DualVertical)
						throw new ApplicationException(SR.GetString("CommonNotRelevant"));
		
					if (this.horizontalSplitTop == 0) {
						isAdded = true;

						if (Views.Count == 1) {
							AddEditorView(EditorViewDefaults.BottomLeft);
						}
						else {
							AddEditorView(EditorViewDefaults.BottomLeft);
							AddEditorView(EditorViewDefaults.BottomRight);
						}
					}
					else {
						isMoved = true;
					}

					this.horizontalSplitTop = value;
					if (this.horizontalSplitTop > ClientRectangle.Height - minimumPaneSize)
						this.horizontalSplitTop = Math.Max(0, ClientRectangle.Height - minimumPaneSize);
				}

				int clientHeight = (ClientRectangle.Height == 0 ? 1 : ClientRectangle.Height);
				horizontalSplitRatio = (float)this.horizontalSplitTop / clientHeight;
				ApplyRefreshAction(RefreshFlags.Layout | RefreshFlags.Repaint);
		
				if (isAdded) {
					if ((selectedView != null) && (selectedView.FirstVisibleDisplayLineIndex != 0)) {
						switch (Views.Count) {
							case 2:
								GetViewAt(EditorViewDefaults.BottomLeft).FirstVisibleDisplayLineIndex = selectedView.FirstVisibleDisplayLineIndex;
								break;
							case 4:
								GetViewAt(EditorViewDefaults.BottomLeft).FirstVisibleDisplayLineIndex = selectedView.FirstVisibleDisplayLineIndex;
								GetViewAt(EditorViewDefaults.BottomRight).FirstVisibleDisplayLineIndex = selectedView.FirstVisibleDisplayLineIndex;
								break;
						}
					}

					OnViewSplitAdded(new SyntaxEditorSplitEventArgs(Orientation.Horizontal));
				}
				else if (isRemoved) {
					OnViewSplitRemoved(new SyntaxEditorSplitEventArgs(Orientation.Horizontal));
				}
				else if (isMoved) {
					OnViewSplitMoved(new SyntaxEditorSplitEventArgs(Orientation.Horizontal));
				}
			}
		}

		/// <summary>
		/// Gets or sets whether to show indentation guides.
		/// </summary>
		/// <value>
		/// <b>true</b> to show indentation guides; otherwise, <b>false</b>. The default is <b>true</b>.
		/// </value>
		[Category("Appearance"), DefaultValue(true), Description("Whether to show indentation guides.")]
		public bool IndentationGuidesVisible {
			get { return indentationGuidesVisible; }
			set {
				if (indentationGuidesVisible == value) return;
				indentationGuidesVisible = value;
		
				ApplyRefreshAction(RefreshFlags.Repaint);
			}
		}

		/// <summary>
		/// Gets or sets the type of indentation to perform when the ENTER key is pressed.
		/// </summary>
		/// <value>
		/// The type of indentation to perform when the ENTER key is pressed. The default is <see cref="IndentType.Smart"/>.
		/// </value>
		[Category("Behavior"), DefaultValue(IndentType.Smart), Description("The type of indentation to perform when the ENTER key is pressed.")]
		public IndentType IndentType {
			get { return indentType; }
			set { indentType = value; }
		}

		/// <summary>
		/// Gets or sets whether to show the indicator margin.
		/// </summary>
		/// <value>
		/// <b>true</b> to show the indicator margin; otherwise, <b>false</b>. The default is <b>true</b>.
		/// </value>
		[Category("Appearance"), DefaultValue(true), Description("Whether to show the indicator margin.")]
		public bool IndicatorMarginVisible {
			get { return this.indicatorMarginVisible; }
			set {
				if (this.indicatorMarginVisible == value) return;
				this.indicatorMarginVisible = value;
		
				ApplyRefreshAction(RefreshFlags.Metrics);
			}
		}

		/// <summary>
		/// Gets or sets the width of the indicator margin.
		/// </summary>
		/// <value>
		/// The width of the indicator margin. The default is <b>18</b>.
		/// </value>
		/// <remarks>
		/// This value is the width in pixels when this editor is at 100% zoom level and 96 DPI.  When this editor is zoomed, the value is automatically scaled to match the zoom factor of this editor and the monitor's DPI setting.
		/// </remarks>
		[Category("Appearance"), DefaultValue(18), Description("The width of the indicator margin.")]
		public int IndicatorMarginWidth {
			get {
				return this.indicatorMarginWidth;
			}
			set {
				if (this.indicatorMarginWidth == value) return;
				this.indicatorMarginWidth = value;
		
				ApplyRefreshAction(RefreshFlags.Metrics);
			}
		}

		/// <summary>
		/// Gets the <see cref="IntelliPrompt"/> that provides access to all IntelliPrompt features.
		/// </summary>
		/// <value>
		/// The <see cref="IntelliPrompt"/> object that provides access to all IntelliPrompt features.
		/// </value>
		[Category("Behavior"), Description("The object that provides access to all IntelliPrompt features."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public IntelliPrompt IntelliPrompt {
			get { return this.intelliPrompt; }
		}

		/// <summary>
		/// Gets a value representing whether the UI element wants to receive the specified character keyboard input.
		/// </summary>
		/// <param name="charCode">The keyboard input character to verify.</param>
		/// <returns>A value representing whether the UI element wants to receive the specified character keyboard input.</returns>
		protected override bool IsInputChar(char charCode) {
			return true;
		}

		/// <summary>
		/// Gets a value representing whether the control wants to receive the specified keyboard input.
		/// </summary>
		/// <param name="keyData">Specifies the <see cref="KeyDown"/> event data.</param>
		/// <returns>A value representing whether the UI element wants to receive the specified keyboard input.</returns>
		protected override bool IsInputKey(Keys keyData) {
			Keys keyCode = (keyData & Keys.KeyCode);
		
			if (keyCode == Keys.Tab)
				return ((acceptsTab) || ((this.intelliPrompt != null) && (this.intelliPrompt.MemberList != null) && (this.intelliPrompt.MemberList.Visible)));
		
			if (keyCode == Keys.Return)
				return AcceptsReturn;
		
			switch (keyCode) {
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.End:
				case Keys.Home:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					return true;
				case Keys.Escape:
					return ((SelectedView != null) && (!SelectedView.Selection.IsZeroLength));
			}
		
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Gets whether the specified <see cref="SelectionModes"/> is enabled.
		/// </summary>
		/// <param name="mode">The <see cref="SelectionModes"/> for which to check whether it is enabled or not.</param>
		/// <returns><b>true</b> if the specified mode is enabled; otherwise, <b>false</b>.</returns>
		public bool IsSelectionModeEnabled(SelectionModes mode) {
			return ((selectionModesEnabled & mode) == mode);
		}

		/// <summary>
		/// Gets or sets whether keypress triggers are enabled.
		/// </summary>
		/// <value>
		/// <b>true</b> if keypress triggers are enabled; otherwise, <b>false</b>.
		/// </value>
		[Category("Behavior"), DefaultValue(true), Description("Whether keypress triggers are enabled.")]
		public bool KeyPressTriggersEnabled {
			get {
				return keyPressTriggersEnabled;
			}
			set {
				keyPressTriggersEnabled = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="Font"/> used to draw text in the line number margin.
		/// </summary>
		/// <value>
		/// The <see cref="Font"/> used to draw text in the line number margin.
		/// </value>
		[Category("Appearance"), Description("The font used to draw text in the line number margin.")]
		public Font LineNumberMarginFont {
			get {
				return lineNumberMarginFont;
			}
			set {
				if (lineNumberMarginFont == value) return;
				lineNumberMarginFont = value;
		
				ApplyRefreshAction(RefreshFlags.Metrics);
			}
		}
	}
}
