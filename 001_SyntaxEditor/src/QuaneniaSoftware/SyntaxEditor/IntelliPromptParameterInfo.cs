namespace QuaneniaSoftware.SyntaxEditor
{
  #region Imports

  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Collections.Specialized;
  using System.Windows.Forms;
  using QuaneniaSoftware.ComponentModel;

  #endregion

  /// <summary>
  /// Represents a context parameter information tip displayed using the IntelliPrompt feature.
  /// </summary>
  [TypeConverter(typeof(ExpandableNullableObjectConverter)), ]
  public class IntelliPromptParameterInfo : DisposableObject, ISmartTagListener
  {
    // Fields
    private object                context;
    private bool                  hideOnParentFormDeactivate;
    private StringCollection      info;
    private IntelliPrompt         intelliPrompt;
    private int                   maximumWidth = 0;
    private int                   parameterIndex = 0;
    private ParameterInfoPopup    popupWindow;
    private int                   selectedIndex = 0;
    private TextRange             validTextRange = TextRange.Deleted;
    private object                tag;
    private bool                   arrowKeySelectionEnabled = true;
    private char                  closeDelimiterCharacter = ')';
    private char                  parameterDelimiterCharacter = ',';

    /// <summary>
    /// Initializes a new instance of the IntelliPromptParameterInfo class.
    /// </summary>
    internal IntelliPromptParameterInfo(IntelliPrompt intelliPrompt)
    {
      this.intelliPrompt = intelliPrompt;
      this.info = new StringCollection();
    }

    /// <summary>
    /// Occurs when the mouse pointer hovers over a view of the primary editor.
    /// </summary>
    /// <param name="e">An EditorViewMouseEventArgs that contains the event data.</param>
    /// <returns>
    /// <c>true</c> if the event is handled and the editor should discontinue event processing; otherwise, <c>false</c>.
    /// </returns>
    bool ISmartTagListener.HandlePublishViewMouseHover(EditorViewMouseEventArgs e)
    {
      return false;
    }

    /// <summary>
    /// Occurs when the system has translated a key press event into a character for the primary editor.
    /// </summary>
    /// <param name="e">A KeyTypingEventArgs that contains the event data.</param>
    void ISmartTagListener.HandleKeyTyping(KeyTypingEventArgs e)
    {
      if (this.Visible)
        switch (e.KeyData)
        {
          case Keys.Down:
            if ((this.arrowKeySelectionEnabled) && (this.info.Count > 1))
            {
              this.SelectNext();
              e.Cancel = true;
            }
            break;

          case Keys.Up:
            if ((this.arrowKeySelectionEnabled) && (this.info.Count > 1))
            {
              this.SelectPrevious();
              e.Cancel = true;
            }
            break;

          case Keys.Escape:
            this.Hide();
            break;
        }
    }

    /// <summary>
    /// Occurs when the primary editor loses focus.
    /// </summary>
    /// <param name="e">An EventArgs that contains the event data.</param>
    void ISmartTagListener.HandleLostFocus(EventArgs e)
    {
      ;
    }

    /// <summary>
    /// Occurs when a mouse button is pressed within the primary editor.
    /// </summary>
    /// <param name="e">A System.Windows.Forms.MouseEventArgs that contains the event data.</param>
    /// <returns>
    /// <c>true</c> if the event is handled and the editor should discontinue event processing; otherwise, <c>false</c>.
    /// </returns>
    bool ISmartTagListener.HandleMouseDown(MouseEventArgs e)
    {
      if (this.Visible)
      {
        if (this.validTextRange.IsDeleted)
          this.Hide();
        else
        {
          // Hide the tip when the mouse event is outside of the text area
          SyntaxEditorHitTestResult hitTest = this.intelliPrompt.SyntaxEditor.HitTest(new Point(e.X, e.Y));
          if (hitTest.Target != SyntaxEditorHitTestTarget.TextArea)
            this.Hide();
        }
      }

      return false;
    }

    /// <summary>
    /// Occurs when the mouse wheel turns within the primary editor.
    /// </summary>
    /// <param name="e">A System.Windows.Forms.MouseEventArgs that contains the event data.</param>
    /// <returns>
    /// <c>true</c> if the event is handled and the editor should discontinue event processing; otherwise, <c>false</c>.
    /// </returns>
    bool ISmartTagListener.HandleMouseWheel(MouseEventArgs e)
    {
      return false;
    }

    /// <summary>
    /// Occurs when another view of the primary editor is selected.
    /// </summary>
    /// <param name="e">An EventArgs that contains the event data.</param>
    void ISmartTagListener.OnSelectedViewChanged(EventArgs e)
    {
      if (this.Visible)
        this.Hide();
    }

    /// <summary>
    /// Occurs when the primary editor caret offset or selection has changed.
    /// </summary>
    /// <param name="e">A SelectionEventArgs that contains the event data.</param>
    void ISmartTagListener.HandlePublishSelectionChanged(SelectionEventArgs e)
    {
      if (!this.validTextRange.IsDeleted)
      {
        if (e.Selection.View.HasFocus)
        {
          if (this.validTextRange.Contains(e.Selection.EndOffset))
            this.UpdateParameterIndex();
          else
            this.Hide();
        }
      }
    }

    /// <summary>
    /// Occurs when the document of the primary editor is about to be modified.
    /// </summary>
    /// <param name="e">A DocumentModificationEventArgs that contains the event data.</param>
    void ISmartTagListener.OnDocumentTextChanging(DocumentModificationEventArgs e)
    {
      if (!this.validTextRange.IsDeleted)
      {
        // Check if a modification before the start of this popup's range
        if (e.Modification.StartOffset < this.validTextRange.StartOffset)
        {
          this.Hide();
        }
        else
        {
          // Check if the modification overlaps the range
          if (this.validTextRange.Overlaps(e.Modification, true, true, true))
          {
            if (this.validTextRange.IsDeleted)
            {
              if (this.Visible)
                this.Hide();
            }
          }
        }
      }
    }

    /// <summary>
    /// Occurs when the parent form is deactivated and the tip is to close.
    /// </summary>
    void ISmartTagListener.Close()
    {
      if (this.Visible)
        this.Hide();
    }

    /// <summary>
    /// Returns whether the tip closes when the parent form is deactivated.
    /// </summary>
    bool ISmartTagListener.ShouldCloseOnDeactivate()
    {
      return this.hideOnParentFormDeactivate;
    }

    private void CreatePopup()
    {
      if (this.popupWindow == null)
      {
        // Create the popup window
        this.popupWindow = new ParameterInfoPopup(this.intelliPrompt);
        this.popupWindow.DropShadowEnabled = this.intelliPrompt.DropShadowEnabled;
      }
    }

    /// <summary>
    /// Updates the popup window drop shadow status.
    /// </summary>
    internal void SetDropShadow(bool dropShadowEnabled)
    {
      if (this.popupWindow != null)
        this.popupWindow.DropShadowEnabled = dropShadowEnabled;
    }

    /// <summary>
    /// Gets or sets whether arrow key selection is enabled.
    /// </summary>
    /// <value>
    /// <c>true</c> if arrow key selection is enabled; otherwise, <c>false</c>.
    /// </value>
    [DefaultValue(true), Description("Whether arrow key selection is enabled."), Category("Behavior"), ]
    public bool ArrowKeySelectionEnabled
    {
      get { return this.arrowKeySelectionEnabled; }
      set { this.arrowKeySelectionEnabled = value; }
    }

    /// <summary>
    /// Gets the overall size and location of the popup window, in screen coordinates.
    /// </summary>
    [Browsable(false), ]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ]
    public Rectangle Bounds
    {
      get
      {
        if (this.popupWindow != null)
          return this.popupWindow.Bounds;
        return Rectangle.Empty;
      }
    }

    /// <summary>
    /// Gets or sets the character that flags the close of the parameter info context.
    /// </summary>
    [DefaultValue(')'), Description("The character that flags the close of the parameter info context.")]
    [Category("Behavior"), ]
    public char CloseDelimiterCharacter
    {
      get { return this.closeDelimiterCharacter; }
      set { this.closeDelimiterCharacter = value; }
    }

    /// <summary>
    /// Gets or sets an optional context associated with the parameter info tip.
    /// </summary>
    [Browsable(false), ]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ]
    public object Context
    {
      get { return this.context; }
      set { this.context = value; }
    }

    /// <summary>
    /// Gets the bounds of the form's workspace.
    /// </summary>
    /// <value>A Rectangle that specifies the dimensions of the bounding rectangle.</value>
    [Browsable(false), ]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ]
    public Rectangle DesktopBounds
    {
      get
      {
        if (this.popupWindow != null)
          return this.popupWindow.DesktopBounds;
        return Rectangle.Empty;
      }
    }

    /// <summary>
    /// Releases the unmanaged resources used by the DisposableObject and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
    /// </param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // Free other state (managed objects)
        if (this.popupWindow != null)
        {
          this.popupWindow.Dispose();
          this.popupWindow = null;
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Gets or sets the font used to display text in the context parameter infos.
    /// </summary>
    /// <value>The <see cref="T:System.Drawing.Font"/> to apply to the text displayed by the context parameter infos. The default is the value of the <see cref="P:System.Windows.Forms.Control.DefaultFont"/> property.</value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ]
    [Browsable(false), ]
    public Font Font
    {
      get
      {
        this.CreatePopup();
        return this.popupWindow.Font;
      }
      set
      {
        this.CreatePopup();
        this.popupWindow.Font = value;
      }
    }

    /// <summary>
    /// Hides the popup window.
    /// </summary>
    public void Hide()
    {
      this.intelliPrompt.SyntaxEditor.UnregisterActivationListener(this);

      if ((this.popupWindow == null) || (!this.popupWindow.Visible))
        return;

      this.popupWindow.HidePopup();
      this.context = null;
      this.parameterIndex = 0;
      this.validTextRange = TextRange.Deleted;
    }

    /// <summary>
    /// Gets or sets whether to hide the parameter info when the parent form is deactivated.
    /// </summary>
    /// <value>
    /// <c>true</c> to hide the parameter info when the parent form is deactivated; otherwise, <c>false</c>.
    /// </value>
    [DefaultValue(false), Description("Whether to hide the parameter info when the parent form is deactivated.")]
    [Category("Behavior"), ]
    public bool HideOnParentFormDeactivate
    {
      get { return this.hideOnParentFormDeactivate; }
      set { this.hideOnParentFormDeactivate = value; }
    }

    /// <summary>
    /// Gets a string collection that contains parameter info text.
    /// </summary>
    [Browsable(false), ]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ]
    public StringCollection Info
    {
      get { return this.info; }
    }

    /// <summary>
    /// Gets or sets the maximum width of the popup.
    /// </summary>
    [DefaultValue(0), Description("The maximum width of the popup.")]
    [Category("Appearance"), ]
    public int MaximumWidth
    {
      get { return this.maximumWidth; }
      set { this.maximumWidth = value; }
    }

    /// <summary>
    /// Sizes the popup window.
    /// </summary>
    /// <param name="location">The optimal location for the popup, in screen coordinates.</param>
    /// <returns>
    /// <c>true</c> if the operation succeeded; otherwise, <c>false</c>.
    /// </returns>
    public bool MeasureAndResize(Point location)
    {
      if (this.info.Count == 0)
        return false;

      this.CreatePopup();
      this.selectedIndex = System.Math.Max(0, System.Math.Min(this.info.Count - 1, this.selectedIndex));
      string text = this.info[this.selectedIndex];

      if (this.info.Count > 1)
        text = string.Format("({0}/{1}) {2}", this.selectedIndex + 1, this.info.Count, text);

      this.popupWindow.SetMaximumWidth(System.Math.Min((this.maximumWidth <= 0 ? int.MaxValue : this.maximumWidth), Screen.FromPoint(location).WorkingArea.Width));
      this.popupWindow.SetText(text);
      this.popupWindow.MeasureAndResize();

      this.popupWindow.Invalidate();

      return true;
    }

    /// <summary>
    /// Gets or sets the character that separates parameters for automated ParameterIndex updating.
    /// </summary>
    [DefaultValue(','), Description("The character that separates parameters for automated ParameterIndex updating.")]
    [Category("Behavior"), ]
    public char ParameterDelimiterCharacter
    {
      get { return this.parameterDelimiterCharacter; }
      set { this.parameterDelimiterCharacter = value; }
    }

    /// <summary>
    /// Gets or sets the current method parameter index.
    /// </summary>
    [Browsable(false), ]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ]
    public int ParameterIndex
    {
      get { return this.parameterIndex; }
      set
      {
        if (this.parameterIndex != value)
        {
          this.parameterIndex = value;
          if (this.Visible)
            this.intelliPrompt.SyntaxEditor.HandleIntelliPromptParameterInfoParameterIndexChanged(EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Gets or sets the zero-based index of the currently selected parameter info; or, -1 if no parameter info is selected.
    /// </summary>
    /// <value>The zero-based index of the currently selected parameter info; or, -1 if no parameter info is selected. The default is 0.</value>
    [Browsable(false), ]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ]
    public int SelectedIndex
    {
      get { return this.selectedIndex; }
      set
      {
        if (this.selectedIndex != value)
        {
          this.selectedIndex = value;

          if (this.Visible)
            this.intelliPrompt.SyntaxEditor.HandleIntelliPromptParameterInfoSelectedIndexChanged(EventArgs.Empty);

          if (this.popupWindow != null)
          {
            this.MeasureAndResize(this.popupWindow.Location);
            this.popupWindow.Invalidate();
          }
        }
      }
    }

    /// <summary>
    /// Selects the next visible parameter info using the <see cref="P:SelectedIndex"/> property.
    /// </summary>
    public void SelectNext()
    {
      if (this.SelectedIndex >= this.info.Count - 1)
        this.SelectedIndex = 0;
      else
        this.SelectedIndex++;
    }

    /// <summary>
    /// Selects the previous visible parameter info using the <see cref="P:SelectedIndex"/> property.
    /// </summary>
    public void SelectPrevious()
    {
      if (this.SelectedIndex <= 0)
        this.SelectedIndex = this.info.Count - 1;
      else
        this.SelectedIndex--;
    }

    /// <summary>
    /// Shows the parameter info tips popup at the specified offset.
    /// </summary>
    /// <param name="offset">The offset at which to display the parameter info tips.</param>
    public void Show(int offset)
    {
      // Get the location of the offset
      offset = System.Math.Max(0, System.Math.Min(this.intelliPrompt.SyntaxEditor.Document.Length - 1, offset));
      Rectangle offsetRect = this.intelliPrompt.SyntaxEditor.SelectedView.GetCharacterBounds(offset);
      Point location = this.intelliPrompt.SyntaxEditor.PointToScreen(new Point(offsetRect.Left, offsetRect.Bottom));

      // Check if the location of the selection end is also visible
      Rectangle selEndRect = this.intelliPrompt.SyntaxEditor.SelectedView.GetCharacterBounds(this.intelliPrompt.SyntaxEditor.SelectedView.Selection.EndOffset);
      if (this.intelliPrompt.SyntaxEditor.SelectedView.Bounds.Contains(selEndRect))
      {
        // The location of the selection end is visible, so line the tip up on the same y value
        Point tipLocation = this.intelliPrompt.SyntaxEditor.PointToScreen(new Point(selEndRect.Left, selEndRect.Bottom));
        location.Y = tipLocation.Y;
      }

      this.Show(location);
    }

    /// <summary>
    /// Shows the parameter info tips popup at the specified screen location.
    /// </summary>
    /// <param name="location">The screen location at which to display the parameter info tips.</param>
    public void Show(Point location)
    {
      // Hiding a visible tip first would reset the range, context and index the caller set for this show
      if (this.info.Count == 0)
        this.Hide();
      this.CreatePopup();

      // Get a value indicating whether the editor already has focus
      bool hasFocus = this.intelliPrompt.SyntaxEditor.Focused;

      this.selectedIndex = System.Math.Max(0, System.Math.Min(this.info.Count - 1, this.selectedIndex));

      if (this.MeasureAndResize(location))
      {
        // Make sure the popup remains in the working area.  Use the location/size of
        //   the popup to identify current working area since it might be on two screens
        Screen screen = Screen.FromPoint(location);
        Size size = this.popupWindow.Size;

        // Move up/down/left/right if the popup would be clipped
        if (location.X + size.Width >= screen.WorkingArea.Right)
          location.X = screen.WorkingArea.Right - size.Width - 1;
        if (location.X < screen.WorkingArea.Left)
          location.X = screen.WorkingArea.Left;
        if (location.Y + size.Height >= screen.WorkingArea.Bottom)
          location.Y = location.Y - size.Height - 1;
        if (location.Y < screen.WorkingArea.Top)
          location.Y = screen.WorkingArea.Top;

        // Show the popup window, but do not let it have focus
        this.popupWindow.Location = location;
        this.popupWindow.ShowPopup(this.intelliPrompt.SyntaxEditor, false);

        // Set the focus back each time in case we don't own the capture and lost it
        if (hasFocus)
          this.intelliPrompt.SyntaxEditor.Focus();

        // Register with the editor, which passes its keys, mouse presses and changes to the tip first
        this.intelliPrompt.SyntaxEditor.RegisterActivationListener(this);
      }
    }

    /// <summary>
    /// Gets or sets an object that contains data about the parameter info tip.
    /// </summary>
    /// <value>An object that contains data about the parameter info tip.</value>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ]
    [Browsable(false), ]
    public object Tag
    {
      get { return this.tag; }
      set { this.tag = value; }
    }

    /// <summary>
    /// Updates the specified parameter index using the method parameter delimiter characters and caret offset.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the operation succeeded; otherwise, <c>false</c>.
    /// </returns>
    public bool UpdateParameterIndex()
    {
      if ((this.validTextRange.IsDeleted) || (this.parameterDelimiterCharacter == '\0'))
        return false;

      // Count the parameter delimiters between the start of the range and the caret
      int index = 0;
      int maxOffset = System.Math.Min(this.intelliPrompt.SyntaxEditor.Caret.Offset, this.validTextRange.EndOffset);
      TextStream stream = this.intelliPrompt.SyntaxEditor.Document.GetTextStream(this.validTextRange.StartOffset);
      while (stream.Offset < maxOffset)
      {
        if (stream.IsAtTokenStart)
        {
          char character = stream.Character;
          if (character == '(')
          {
            // Skip over a nested parenthesis block
            int depth = 0;
            while (stream.Offset < maxOffset)
            {
              if (stream.Character == ')')
              {
                if (--depth == 0)
                  break;
              }
              else if (stream.Character == '(')
                depth++;
              stream.ReadCharacter();
            }
          }
          else if (character == '[')
          {
            // Skip over a nested bracket block
            int depth = 0;
            while (stream.Offset < maxOffset)
            {
              if (stream.Character == ']')
              {
                if (--depth == 0)
                  break;
              }
              else if (stream.Character == '[')
                depth++;
              stream.ReadCharacter();
            }
          }
          else if (character == '{')
          {
            // Skip over a nested brace block
            int depth = 0;
            while (stream.Offset < maxOffset)
            {
              if (stream.Character == '}')
              {
                if (--depth == 0)
                  break;
              }
              else if (stream.Character == '{')
                depth++;
              stream.ReadCharacter();
            }
          }
          else if (character == this.closeDelimiterCharacter)
          {
            // Hide the tip when the close delimiter is reached
            if (this.Visible)
              this.Hide();
            return true;
          }
          else if (character == this.parameterDelimiterCharacter)
            index++;
        }
        stream.ReadCharacter();
      }

      this.ParameterIndex = index;
      return true;
    }

    /// <summary>
    /// Gets or sets the a text range within the editor for which the parameter info is valid.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ]
    [Browsable(false), ]
    public TextRange ValidTextRange
    {
      get { return this.validTextRange; }
      set { this.validTextRange = value; }
    }

    /// <summary>
    /// Gets a value indicating whether the parameter info popup is currently visible.
    /// </summary>
    [Browsable(false), ]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ]
    public bool Visible
    {
      get
      {
        if (this.popupWindow != null)
          return this.popupWindow.Visible;
        return false;
      }
    }
  }
}
