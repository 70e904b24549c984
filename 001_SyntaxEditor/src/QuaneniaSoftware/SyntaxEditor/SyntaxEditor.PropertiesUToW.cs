using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;
namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a full-featured syntax-highlighting text editor.
	/// </summary>
	public partial class SyntaxEditor : UIControl, ICommandTarget
	{	
		/// <summary>
		/// Represents a method that receives event data.
		/// </summary>
		/// <param name="e">A EventArgs that contains the event data.</param>
		private delegate void EventArgsAction(EventArgs e);
		
		/// <summary>
		/// Represents a method that receives a text range.
		/// </summary>
		/// <param name="e">A TextRange.</param>
		private delegate void TextRangeAction(TextRange e);

		/// <summary>
		/// Represents a method that receives refresh flags.
		/// </summary>
		/// <param name="flags">The refresh flags.</param>
		private delegate void InvalidationAction(RefreshFlags flags);
		
		/// <summary>
		/// An editor callback delegate.
		/// </summary>
		internal delegate void EditorCallback(SyntaxEditor editor);

		/// <summary>
		/// Stores information about the callbacks called when the editor is updating.
		/// </summary>
		internal class EditorLayoutState
		{
			internal const int StateIdle = 0;
			internal const int StateStarting = 1;
			internal const int StateActive = 2;
			internal const int StateStopping = 3;
			internal const int StateVisible = 4;
			internal const int StateHidden = 5;
			internal const int StateClosed = 6;
			internal TimedEntry[] entries;
			internal int processingDepth;
			internal System.Windows.Forms.Timer timer;
		}

		/// <summary>
		/// Stores information about a callback and its time stamp.
		/// </summary>
		internal class TimedEntry
		{
			internal EditorCallback callback;
			internal short delay;
			internal short lastDelay;
			internal DateTime timestamp;
		}

		/// <summary>
		/// Gets or sets a value indicating whether Unicode character processing is enabled.
		/// </summary>
		/// <value>
		/// <c>true</c> to process Unicode characters; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// If disabled, it will increase document loading/rendering speed but should only be set to
		/// false if ASCII characters will be used in the editor (characters 0-255).
		/// </remarks>
		[
		DefaultValue(true),
		Category("Appearance"),
		Description("Whether Unicode character processing is enabled.  When false, it will increase document loading/rendering speed but should only be set to false if ASCII characters will be used in the editor (characters 0-255).")
		]
		public bool UnicodeEnabled {
			get { return unicodeEnabled;}
			set {
				if (unicodeEnabled != value) {
					unicodeEnabled = value;
					ReloadViewSettings();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to render the control using the disabled background fills when the document is in read-only mode.
		/// </summary>
		/// <value>
		/// <c>true</c> to render the control using the disabled background fills when the document is in read-only mode; otherwise, <c>false</c>.
		/// </value>
		[
		Category("Appearance"),
		DefaultValue(false),
		Description("Whether to render the control using the disabled background fills when the document is in read-only mode.")
		]
		public bool UseDisabledRenderingForReadOnlyMode {
			get { return disabledRenderingForReadOnly;}
			set {
				if (disabledRenderingForReadOnly != value) {
					disabledRenderingForReadOnly = value;
					ApplyRefreshAction(RefreshFlags.Redraw);
				}
			}
		}

		/// <summary>
		/// Gets or sets the default font used to draw text in the user margin.
		/// </summary>
		/// <value>The default font used to draw text in the user margin.</value>
		[
		Category("Appearance"),
		Description("The default font used to draw text in the user margin.")
		]
		public Font UserMarginFont {
			get { return userMarginFont;}
			set {
				if (userMarginFont != value) {
					userMarginFont = value;
					ApplyRefreshAction(RefreshFlags.All);
				}
			}
		}

		/// <summary>
		/// Resets the UserMarginFont property.
		/// </summary>
		public void ResetUserMarginFont() {
			UserMarginFont = new Font("", 10);
		}
		
		/// <summary>
		/// Returns a value indicating whether the UserMarginFont property should be serialized.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the UserMarginFont property should be serialized; otherwise, <c>false</c>.
		/// </returns>
		public bool ShouldSerializeUserMarginFont() {
			using (Font font = new Font("", 10))
				return !UserMarginFont.Equals(font);
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show the user margin.
		/// </summary>
		/// <value>
		/// <c>true</c> to show the user margin; otherwise, <c>false</c>.
		/// </value>
		[
		Category("Appearance"),
		DefaultValue(false),
		Description("Whether to show the user margin.")
		]
		public bool UserMarginVisible {
			get { return this.userMarginVisible;}
			set {
				if (this.userMarginVisible != value) {
					this.userMarginVisible = value;
					ApplyRefreshAction(RefreshFlags.All);
				}
			}
		}

		/// <summary>
		/// Gets or sets the width of the user margin.
		/// </summary>
		/// <value>The width of the user margin.</value>
		[
		Category("Appearance"),
		DefaultValue(75),
		Description("The width of the user margin.")
		]
		public int UserMarginWidth {
			get { return userMarginWidth;}
			set {
				if (userMarginWidth != value) {
					userMarginWidth = value;
					ApplyRefreshAction(RefreshFlags.All);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether to the control will treat text using a variable-width font.
		/// </summary>
		/// <value>
		///   <c>true</c> if the control will treat text using a variable-width font; otherwise, <c>false</c>.
		/// </value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool VariableWidthFont {
			get { return variableWidthFont; }
		}

		/// <summary>
		/// Gets or sets the default text to display as a vertical scrollbar hint.
		/// </summary>
		/// <value>The default text to display as a vertical scrollbar hint.</value>
		[
		Category("Behavior"),
		DefaultValue("Line <b>{0}</b> of <b>{1}</b>"),
		Description("The default text to display as a vertical scrollbar hint.")
		]
		public string VerticalScrollBarHintDefaultText {
			get { return verticalScrollBarHintDefaultText;}
			set { verticalScrollBarHintDefaultText = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to display a popup scrollbar hint when scrolling the vertical scrollbar.
		/// </summary>
		/// <value>
		/// <c>true</c> to display a popup scrollbar hint when scrolling the vertical scrollbar; otherwise, <c>false</c>.
		/// </value>
		[
		Category("Behavior"),
		DefaultValue(false),
		Description("Whether to display a popup scrollbar hint when scrolling the vertical scrollbar.")
		]
		public bool VerticalScrollBarHintEnabled {
			get { return verticalScrollBarHintEnabled;}
			set {verticalScrollBarHintEnabled = value;}
		}

		/// <summary>
		/// Gets or sets the vertical split position.
		/// </summary>
		/// <value>The vertical split position.</value>
		[
		Category("Appearance"),
		DefaultValue(0),
		Description("The vertical split position."),
		RefreshProperties(RefreshProperties.Repaint)
		]
		public int VerticalSplitPosition {
			get { return leftPaneWidth;}
			set {
				bool splitStarted = false;
				bool splitMoved = false;
				bool splitStopped = false;
				value = Math.Max(0, value);
				if (leftPaneWidth != value) {
					if (!HasViews)
						return;

					if (value > 0) {
						// Ensure that a vertical split is allowed
						if (wordWrapType != WordWrapType.None)
							throw new ApplicationException("");
						if (splitType == SyntaxEditorSplitType.None)
							throw new ApplicationException("");
						if (splitType == SyntaxEditorSplitType.DualHorizontal)
							throw new ApplicationException("");

						// Check if started being split view
						if (leftPaneWidth == 0) {
							splitStarted = true;
							if (Views.Count == 1)
								AddEditorView(EditorViewDefaults.TopRight);
							else {
								AddEditorView(EditorViewDefaults.TopRight);
								AddEditorView(EditorViewDefaults.BottomRight);
							}
						}
						else
							splitMoved = true;

						// Keep the split within the client area
						leftPaneWidth = value;
						if (leftPaneWidth > ClientRectangle.Width - this.minimumPaneSize)
							leftPaneWidth = Math.Max(0, ClientRectangle.Width - this.minimumPaneSize);
					}
					else {
						// Stopped being split view
						splitStopped = true;
						if (Views.Count == 2)
							ClearView(EditorViewDefaults.TopRight);
						else {
							ClearView(EditorViewDefaults.BottomRight);
							ClearView(EditorViewDefaults.TopRight);
						}
						leftPaneWidth = value;
					}
					
					// Updated saved percentage
					verticalSplitRatio = (float)leftPaneWidth / ((ClientRectangle.Width == 0) ? 1 : ClientRectangle.Width);
					
					// Update rendering
					ApplyRefreshAction(wordWrapType == WordWrapType.None ? (RefreshFlags.Layout | RefreshFlags.Redraw) : RefreshFlags.All);

					// Notify changed
					if (splitStarted) {
						if ((selectedView != null) && (selectedView.FirstVisibleDisplayLineIndex != 0)) {
							switch (Views.Count) {
								case 2:
									this.GetViewAt(EditorViewDefaults.TopRight).FirstVisibleDisplayLineIndex = selectedView.FirstVisibleDisplayLineIndex;
									break;
								case 4:
									this.GetViewAt(EditorViewDefaults.TopRight).FirstVisibleDisplayLineIndex = selectedView.FirstVisibleDisplayLineIndex;
									this.GetViewAt(EditorViewDefaults.BottomRight).FirstVisibleDisplayLineIndex = selectedView.FirstVisibleDisplayLineIndex;
									break;
							}
						}
						OnViewSplitAdded(new SyntaxEditorSplitEventArgs(Orientation.Vertical));
					}
					else if (splitMoved)
						OnViewSplitMoved(new SyntaxEditorSplitEventArgs(Orientation.Vertical));
					else if (splitStopped)
						OnViewSplitRemoved(new SyntaxEditorSplitEventArgs(Orientation.Vertical));
				}
			}
		}

		/// <summary>
		/// Gets a collection of editor views.
		/// </summary>
		/// <value>A EditorViewCollection.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public EditorViewCollection Views {
			get { return ((EditorViewCollection)((ILogicalTreeNode)this).Children);}
		}

		/// <summary>
		/// Resets the Views property to its default value.
		/// </summary>
		public void ResetViews() {
			if (HasViews) {
				if (HasViewAt(EditorViewDefaults.BottomLeft))
					ClearView(EditorViewDefaults.BottomLeft);
				if (HasViewAt(EditorViewDefaults.TopRight))
					ClearView(EditorViewDefaults.TopRight);
				if (HasViewAt(EditorViewDefaults.BottomRight))
					ClearView(EditorViewDefaults.BottomRight);
				// With only the top left view left, there is no split any more
				horizontalSplitTop = leftPaneWidth = 0;
				horizontalSplitRatio = verticalSplitRatio = 0f;
			} else {
				this.AddEditorView(EditorViewDefaults.TopLeft);
			}
			ApplyRefreshAction(RefreshFlags.All);
		}

		/// <summary>
		/// Gets or sets a value indicating whether virtual space at the end of a Document is enabled. 
		/// </summary>
		/// <value>
		///   <c>true</c> if virtual space at the end of a Document is enabled; otherwise, <c>false</c>.
		/// </value>
		[
		Category("Appearance"),
		DefaultValue(false),
		Description("Whether virtual space at the end of a Document is enabled.")
		]
		public bool VirtualSpaceAtDocumentEndEnabled {
			get { return virtualSpaceAtDocumentEndEnabled;}
			set {
				if (virtualSpaceAtDocumentEndEnabled != value) {
					virtualSpaceAtDocumentEndEnabled = value;
					
					// Clear selections if disabling Document end virtual space
					if (!virtualSpaceAtDocumentEndEnabled)
						foreach (EditorView view in Views)
							if (view.IsEditPositionVirtual(view.Selection.EndEditPosition, false) || view.IsEditPositionVirtual(view.Selection.StartEditPosition, false))
								view.Selection.StartOffset = view.Selection.EndOffset;
								
					ApplyRefreshAction(RefreshFlags.All);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether virtual space at the end of lines is enabled.
		/// </summary>
		/// <value>
		/// <c>true</c> if virtual space at the end of lines is enabled; otherwise, <c>false</c>.
		/// </value>
		[
		Category("Appearance"),
		DefaultValue(false),
		Description("Whether virtual space at the end of lines is enabled.")
		]
		public bool VirtualSpaceAtLineEndEnabled {
			get { return virtualSpaceAtLineEndEnabled;}
			set {
				if (virtualSpaceAtLineEndEnabled != value) {
					virtualSpaceAtLineEndEnabled = value;

					// Disable word wrap
					if (WordWrap != WordWrapType.None)
						WordWrap = WordWrapType.None;
					
					// Clear selections if disabling line end virtual space
					if (!virtualSpaceAtLineEndEnabled)
						foreach (EditorView view in Views)
							if (view.IsEditPositionVirtual(view.Selection.EndEditPosition, false) || view.IsEditPositionVirtual(view.Selection.StartEditPosition, false))
								view.Selection.StartOffset = view.Selection.EndOffset;

					ApplyRefreshAction(RefreshFlags.All);
				}
			}
		}

		/// <summary>
		/// Gets or sets the character to use when drawing a hard end-of-line character in place of line feeds.
		/// </summary>
		///	<value>Character to use when drawing a hard end-of-line character in place of line feeds.</value>
		[
		DefaultValue('¶'),
		Category("Appearance"),
		Description("The character to use when drawing a hard end-of-line character in place of line feeds.")
		]
		public char WhitespaceHardLineEndCharacter {
			get { return whitespaceHardLineEndCharacter;}
			set {
				if (whitespaceHardLineEndCharacter != value) {
					whitespaceHardLineEndCharacter = value;
					ReloadViewSettings();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to show an end-of-line character in place of line feeds.
		/// </summary>
		/// <value>
		/// <c>true</c> to show an end-of-line character in place of line feeds; otherwise, <c>false</c>.
		/// </value>
		[
		DefaultValue(false),
		Category("Appearance"),
		Description("Whether to show an end-of-line character in place of line feeds.")
		]
		public bool WhitespaceLineEndsVisible {
			get { return whitespaceLineEndsVisible;}
			set {
				if (whitespaceLineEndsVisible != value) {
					whitespaceLineEndsVisible = value;
					ApplyRefreshAction(RefreshFlags.Redraw);
				}
			}
		}

		/// <summary>
		/// Gets or sets the character to use when drawing a soft end-of-line character in place of line feeds.
		/// </summary>
		/// <value>Character to use when drawing a soft end-of-line character in place of line feeds.</value>
		[
		DefaultValue('¶'),
		Category("Appearance"),
		Description("The character to use when drawing a soft end-of-line character in place of line feeds.")
		]
		public char WhitespaceSoftLineEndCharacter {
			get { return whitespaceSoftLineEndCharacter;}
			set {
				if (whitespaceSoftLineEndCharacter != value) {
					whitespaceSoftLineEndCharacter = value;
					ReloadViewSettings();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to display a space glyph in place of spaces.
		/// </summary>
		/// <value>
		/// <c>true</c> to display a space glyph in place of spaces; otherwise, <c>false</c>.
		/// </value>
		[
		DefaultValue(false),
		Category("Appearance"),
		Description("Whether to display a space glyph in place of spaces.")
		]
		public bool WhitespaceSpacesVisible {
			get { return whitespaceSpacesVisible;}
			set {
				if (whitespaceSpacesVisible != value) {
					whitespaceSpacesVisible = value;
					ApplyRefreshAction(RefreshFlags.Redraw);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to display a tab glyph in place of tabs.
		/// </summary>
		/// <value>
		/// <c>true</c> to display a tab glyph in place of tabs; otherwise, <c>false</c>.
		/// </value>
		[
		DefaultValue(false),
		Category("Appearance"),
		Description("Whether to display a tab glyph in place of tabs.")
		]
		public bool WhitespaceTabsVisible {
			get { return whitespaceTabsVisible;}
			set {
				if (whitespaceTabsVisible != value) {
					whitespaceTabsVisible = value;
					ApplyRefreshAction(RefreshFlags.Redraw);
				}
			}
		}

		/// <summary>
		/// Processes Windows messages.
		/// </summary>
		/// <param name="m">The Windows Message to process.</param>
		protected override void WndProc(ref Message m) {
			
			// Handle WM_CONTEXTMENU
			if (m.Msg == 0x007B) {
				// Don't process if cursor is over a Windows Forms child control (e.g. a tooltip)
				bool isValid = true;
				Point cursorLocation = this.PointToClient(System.Windows.Forms.Control.MousePosition);
				foreach (Control control in Controls) {
					if (control.Visible) {
						Rectangle controlBounds = control.Bounds;
						if (controlBounds.Contains(cursorLocation)) {
							isValid = false;
							break;
						}
					}
				}
				
				// Show the context menu if valid
				if (isValid && ShowContextMenu(m.LParam.ToInt32() != -1))
					return;
			}

			base.WndProc(ref m);
		}
		
		/// <summary>
		/// Gets or sets the type of word wrapping to perform.
		/// </summary>
		/// <value>A WordWrapType.</value>
		[
		DefaultValue(WordWrapType.None),
		Category("Appearance"),
		Description("The type of word wrapping to perform.")
		]
		public WordWrapType WordWrap {
			get { return wordWrapType;}
			set {
				if (wordWrapType != value) {
					
					// Disable virtual space if activating word wrap
					if (value != WordWrapType.None) {
						virtualSpaceAtLineEndEnabled = false;
						if (VerticalSplitPosition != 0)
							VerticalSplitPosition = 0;
					}
						
					wordWrapType = value;
					UpdateViews(false, false);
					OnWordWrapChanged(EventArgs.Empty);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the index of the column at which word wrapping should be performed.
		/// </summary>
		/// <value>The index of the column at which word wrapping should be performed.</value>
		/// <remarks>
		/// A value of -1 indicates to wrap at the right side of the control.
		/// </remarks>
		[
		DefaultValue(-1),
		Category("Appearance"),
		Description("The index of the column at which word wrapping should be performed.  A value of -1 indicates to wrap at the right side of the control.")
		]
		public int WordWrapColumnIndex {
			get { return wordWrapColumnIdx;}
			set {
				if (wordWrapColumnIdx != value) {
					wordWrapColumnIdx = value;
					UpdateViews(false, false);
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to draw a word wrap glyph along the right side of lines with soft line breaks.
		/// </summary>
		/// <value>
		/// <c>true</c> to draw a word wrap glyph along the right side of lines with soft line breaks; otherwise, <c>false</c>.
		/// </value>
		[
		DefaultValue(false),
		Category("Appearance"),
		Description("Whether to draw a word wrap glyph along the right side of lines with soft line breaks.")
		]
		public bool WordWrapGlyphVisible {
			get { return wordWrapGlyphVisible;}
			set {
				if (wordWrapGlyphVisible != value) {
					wordWrapGlyphVisible = value;
					ApplyRefreshAction(RefreshFlags.Redraw);
				}
			}
		}
	}
}
