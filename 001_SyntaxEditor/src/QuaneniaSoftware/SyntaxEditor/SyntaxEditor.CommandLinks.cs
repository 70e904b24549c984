/*
 * Builds the editor's default table of keyboard shortcuts and exposes several appearance and
 * behavior properties. ResetCommandLinks empties the commandLinks collection and refills it with
 * CommandLink entries, each pairing a command object with a KeyBinding made of modifier flags and
 * a WinForms key. Some commands are reachable through more than one chord, such as copy, cut,
 * paste and redo, and each chord gets its own CommandLink holding its own command instance. The
 * bool property setters compare against their backing field and call ApplyRefreshAction only when
 * the value really changes, asking for either a Layout or a Render refresh. CreateChildren makes
 * the control's child list an EditorViewCollection owned by this editor.
 */
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor.Commands;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;
using EditorModifierKeys = QuaneniaSoftware.WinUICore.Input.ModifierKeys;
namespace QuaneniaSoftware.SyntaxEditor
{
	#region SyntaxEditor

	/// <summary>
	/// Represents the overall control that includes one or more <see cref="EditorView">EditorViews</see>.
	/// </summary>
	public partial class SyntaxEditor : UIControl, ICommandTarget {
		
		#region ResetCommandLinks

		/// <summary>
		/// Resets the <see cref="DefaultCommandLinks"/> collection.
		/// </summary>
		public virtual void ResetCommandLinks() {
			
			// Clearing before adding means a second call leaves exactly one copy of each default
			// link instead of doubling them, and any links added to the collection since the last
			// reset are dropped.
			commandLinks.Clear();
			// The array order is the order the links enter the collection. Keys.Back is the
			// Backspace key, Keys.Subtract and Keys.Add are the numeric keypad minus and plus, and
			// Keys.OemCloseBrackets is the key the regions label as ]. Entries differ only by the
			// arguments some commands take: IndentCommand and OutdentCommand both receive true,
			// and ChangeCharacterCasingCommand receives CharacterCasing.Upper for Ctrl+Shift+U and
			// CharacterCasing.Lower for Ctrl+U. Two entries pass None or'ed with Shift as their
			// modifiers, and how that combined value is matched against a key press is up to
			// KeyBinding.
			commandLinks.AddRange(new CommandLink[] {
				
				#region Enter, Shift+Enter
				new CommandLink(new InsertLineBreakCommand(), new KeyBinding(EditorModifierKeys.None | EditorModifierKeys.Shift, Keys.Enter))
				#endregion
				
				#region Ctrl+Enter
				, new CommandLink(new OpenLineAboveCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Enter))
				#endregion
				
				#region Ctrl+Shift+Enter
				, new CommandLink(new OpenLineBelowCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.Enter))
				#endregion
				
				#region Delete
				, new CommandLink(new DeleteCommand(), new KeyBinding(EditorModifierKeys.None, Keys.Delete))
				#endregion

				#region Ctrl+Shift+L
				, new CommandLink(new DeleteLineCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.L))
				#endregion
				
				#region Ctrl+Delete
				, new CommandLink(new DeleteToNextWordCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Delete))
				#endregion

				#region Backspace, Shift+Backspace
				, new CommandLink(new BackspaceCommand(), new KeyBinding(EditorModifierKeys.None | EditorModifierKeys.Shift, Keys.Back))
				#endregion
				
				#region Ctrl+Backspace
				, new CommandLink(new BackspaceToPreviousWordCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Back))
				#endregion
				
				#region Ctrl+C
				, new CommandLink(new CopyToClipboardCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.C))
				#endregion
				
				#region Ctrl+Insert
				, new CommandLink(new CopyToClipboardCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Insert))
				#endregion
				
				#region Ctrl+L
				, new CommandLink(new CutLineToClipboardCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.L))
				#endregion
				
				#region Ctrl+X
				, new CommandLink(new CutToClipboardCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.X))
				#endregion
				
				#region Shift+Delete
				, new CommandLink(new CutToClipboardCommand(), new KeyBinding(EditorModifierKeys.Shift, Keys.Delete))
				#endregion
				
				#region Ctrl+V
				, new CommandLink(new PasteFromClipboardCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.V))
				#endregion
				
				#region Shift+Insert
				, new CommandLink(new PasteFromClipboardCommand(), new KeyBinding(EditorModifierKeys.Shift, Keys.Insert))
				#endregion

				#region Ctrl+Z
				, new CommandLink(new UndoCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Z))
				#endregion

				#region Ctrl+Y
				, new CommandLink(new RedoCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Y))
				#endregion
				
				#region Ctrl+Shift+Z
				, new CommandLink(new RedoCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.Z))
				#endregion
				
				#region Down
				, new CommandLink(new MoveDownCommand(), new KeyBinding(EditorModifierKeys.None, Keys.Down))
				#endregion
				
				#region Up
				, new CommandLink(new MoveUpCommand(), new KeyBinding(EditorModifierKeys.None, Keys.Up))
				#endregion
				
				#region Left
				, new CommandLink(new MoveLeftCommand(), new KeyBinding(EditorModifierKeys.None, Keys.Left))
				#endregion
				
				#region Right
				, new CommandLink(new MoveRightCommand(), new KeyBinding(EditorModifierKeys.None, Keys.Right))
				#endregion
				
				#region Ctrl+Left
				, new CommandLink(new MoveToPreviousWordCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Left))
				#endregion
				
				#region Ctrl+Right
				, new CommandLink(new MoveToNextWordCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Right))
				#endregion
				
				#region Home
				, new CommandLink(new MoveToLineStartCommand(), new KeyBinding(EditorModifierKeys.None, Keys.Home))
				#endregion
				
				#region End
				, new CommandLink(new MoveToLineEndCommand(), new KeyBinding(EditorModifierKeys.None, Keys.End))
				#endregion
				
				#region Ctrl+Home
				, new CommandLink(new MoveToDocumentStartCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Home))
				#endregion
				
				#region Ctrl+End
				, new CommandLink(new MoveToDocumentEndCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.End))
				#endregion
				
				#region PageUp
				, new CommandLink(new MovePageUpCommand(), new KeyBinding(EditorModifierKeys.None, Keys.PageUp))
				#endregion
				
				#region PageDown
				, new CommandLink(new MovePageDownCommand(), new KeyBinding(EditorModifierKeys.None, Keys.PageDown))
				#endregion
				
				#region Ctrl+PageUp
				, new CommandLink(new MoveToVisibleTopCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.PageUp))
				#endregion
				
				#region Ctrl+PageDown
				, new CommandLink(new MoveToVisibleBottomCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.PageDown))
				#endregion
				
				#region Ctrl+]
				, new CommandLink(new MoveToMatchingBracketCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.OemCloseBrackets))
				#endregion
				
				#region Ctrl+Down
				, new CommandLink(new ScrollDownCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Down))
				#endregion

				#region Ctrl+Up
				, new CommandLink(new ScrollUpCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Up))
				#endregion
				
				#region Tab
				, new CommandLink(new IndentCommand(true), new KeyBinding(EditorModifierKeys.None, Keys.Tab))
				#endregion
				
				#region Shift+Tab
				, new CommandLink(new OutdentCommand(true), new KeyBinding(EditorModifierKeys.Shift, Keys.Tab))
				#endregion
				
				#region Shift+Down
				, new CommandLink(new SelectDownCommand(), new KeyBinding(EditorModifierKeys.Shift, Keys.Down))
				#endregion
				
				#region Shift+Up
				, new CommandLink(new SelectUpCommand(), new KeyBinding(EditorModifierKeys.Shift, Keys.Up))
				#endregion
				
				#region Shift+Left
				, new CommandLink(new SelectLeftCommand(), new KeyBinding(EditorModifierKeys.Shift, Keys.Left))
				#endregion
				
				#region Shift+Right
				, new CommandLink(new SelectRightCommand(), new KeyBinding(EditorModifierKeys.Shift, Keys.Right))
				#endregion
				
				#region Ctrl+Shift+Left
				, new CommandLink(new SelectToPreviousWordCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.Left))
				#endregion
				
				#region Ctrl+Shift+Right
				, new CommandLink(new SelectToNextWordCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.Right))
				#endregion
				
				#region Shift+Home
				, new CommandLink(new SelectToLineStartCommand(), new KeyBinding(EditorModifierKeys.Shift, Keys.Home))
				#endregion
				
				#region Shift+End
				, new CommandLink(new SelectToLineEndCommand(), new KeyBinding(EditorModifierKeys.Shift, Keys.End))
				#endregion
				
				#region Ctrl+Shift+Home
				, new CommandLink(new SelectToDocumentStartCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.Home))
				#endregion
				
				#region Ctrl+Shift+End
				, new CommandLink(new SelectToDocumentEndCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.End))
				#endregion
				
				#region Shift+PageUp
				, new CommandLink(new SelectPageUpCommand(), new KeyBinding(EditorModifierKeys.Shift, Keys.PageUp))
				#endregion
				
				#region Shift+PageDown
				, new CommandLink(new SelectPageDownCommand(), new KeyBinding(EditorModifierKeys.Shift, Keys.PageDown))
				#endregion
				
				#region Ctrl+Shift+PageUp
				, new CommandLink(new SelectToVisibleTopCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.PageUp))
				#endregion
				
				#region Ctrl+Shift+PageDown
				, new CommandLink(new SelectToVisibleBottomCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.PageDown))
				#endregion
				
				#region Ctrl+A
				, new CommandLink(new SelectAllCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.A))
				#endregion
				
				#region Ctrl+Shift+W
				, new CommandLink(new SelectWordCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.W))
				#endregion
				
				#region Ctrl+Shift+]
				, new CommandLink(new SelectToMatchingBracketCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.OemCloseBrackets))
				#endregion
				
				#region Alt+Shift+Down
				, new CommandLink(new SelectBlockDownCommand(), new KeyBinding(EditorModifierKeys.AltShift, Keys.Down))
				#endregion
				
				#region Alt+Shift+Up
				, new CommandLink(new SelectBlockUpCommand(), new KeyBinding(EditorModifierKeys.AltShift, Keys.Up))
				#endregion
				
				#region Alt+Shift+Left
				, new CommandLink(new SelectBlockLeftCommand(), new KeyBinding(EditorModifierKeys.AltShift, Keys.Left))
				#endregion
				
				#region Alt+Shift+Right
				, new CommandLink(new SelectBlockRightCommand(), new KeyBinding(EditorModifierKeys.AltShift, Keys.Right))
				#endregion
				
				#region Ctrl+Alt+Shift+Left
				, new CommandLink(new SelectBlockToPreviousWordCommand(), new KeyBinding(EditorModifierKeys.ControlAltShift, Keys.Left))
				#endregion
				
				#region Ctrl+Alt+Shift+Right
				, new CommandLink(new SelectBlockToNextWordCommand(), new KeyBinding(EditorModifierKeys.ControlAltShift, Keys.Right))
				#endregion
				
				#region Ctrl+Space
				, new CommandLink(new IntelliPromptCompleteWordCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Space))
				#endregion
				
				#region Ctrl+Shift+Space
				, new CommandLink(new ShowIntelliPromptParameterInfoCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.Space))
				#endregion
				
				#region Ctrl+Shift+U
				, new CommandLink(new ChangeCharacterCasingCommand(CharacterCasing.Upper), new KeyBinding(EditorModifierKeys.ControlShift, Keys.U))
				#endregion
				
				#region Ctrl+U
				, new CommandLink(new ChangeCharacterCasingCommand(CharacterCasing.Lower), new KeyBinding(EditorModifierKeys.Control, Keys.U))
				#endregion

				#region Ctrl+NumpadMinus
				, new CommandLink(new CodeBlockSelectionContractCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Subtract))
				#endregion
				
				#region Ctrl+NumpadPlus
				, new CommandLink(new CodeBlockSelectionExpandCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.Add))
				#endregion
				
				#region Escape
				, new CommandLink(new CollapseSelectionCommand(), new KeyBinding(EditorModifierKeys.None, Keys.Escape))
				#endregion
				
				#region Ctrl+I
				, new CommandLink(new IncrementalSearchCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.I))
				#endregion
				
				#region Ctrl+Shift+I
				, new CommandLink(new ReverseIncrementalSearchCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.I))
				#endregion

				#region Insert
				, new CommandLink(new ToggleOverwriteModeCommand(), new KeyBinding(EditorModifierKeys.None, Keys.Insert))
				#endregion

				#region Ctrl+T
				, new CommandLink(new TransposeCharactersCommand(), new KeyBinding(EditorModifierKeys.Control, Keys.T))
				#endregion
				
				#region Ctrl+Shift+T
				, new CommandLink(new TransposeWordsCommand(), new KeyBinding(EditorModifierKeys.ControlShift, Keys.T))
				#endregion

				#region Ctrl+Alt+Shift+T
				, new CommandLink(new TransposeLinesCommand(), new KeyBinding(EditorModifierKeys.ControlAltShift, Keys.T))
				#endregion
			});

		}

		#endregion

		#region Properties
		
		#region ContentDividersVisible

		/// <summary>
		/// Gets or sets a value indicating whether to show the content dividers.
		/// </summary>
		/// <value><c>true</c> if content dividers are visible; otherwise, <c>false</c>.</value>
		[DefaultValue(false), Category("Appearance"), Description("Whether to show content dividers.")]
		public bool ContentDividersVisible {
			// Returns the stored flag without any side effect.
			get {
				return contentDividersVisible;
			}
			set {
				// Skips the refresh when the same value is assigned again, so repeated sets, for
				// example from designer code, cost nothing.
				if (contentDividersVisible!=value) {
					// The field is updated before the refresh is requested, so any layout pass
					// triggered by the refresh reads the new value.
					contentDividersVisible = value;
					// Requests the Layout kind of refresh, unlike CurrentLineHighlightingVisible,
					// which asks only for Render. Showing or hiding dividers therefore goes
					// through the heavier path.
					ApplyRefreshAction(RefreshFlags.Layout);
				}
			}
		}
		
		#endregion

		/// <summary>
		/// Creates a list of child controls.
		/// </summary>
		/// <returns>An <see cref="IList"/> containing the set of child controls for this control. This returns an <see cref="EditorViewCollection"/>.</returns>
		protected override IList CreateChildren() {
			// The collection receives this editor as its owner, so each EditorView added to it is
			// tied to this control. The base UIControl obtains its child list through this
			// override rather than building a plain list.
			return new EditorViewCollection(this);
		}
		
		#region ColumnGuides

		/// <summary>
		/// Gets the collection of column guides.
		/// </summary>
		/// <value>The <see cref="ColumnGuideCollection"/> object that contains the column guides.</value>
		[Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Description("The collection of column guides for the editor.")]
		public ColumnGuideCollection ColumnGuides {
			// The property has no setter. Callers change the guides by editing this one
			// collection, and DesignerSerializationVisibility.Content tells the WinForms designer
			// to write out the collection's items instead of trying to assign a new collection.
			get {
				// Returns the same instance on every call, so changes made through it are seen by
				// every other reader.
				return columnGuides;
			}
		}
		
		/// <summary>
		/// Determines whether the <see cref="ColumnGuides"/> property should be persisted.
		/// </summary>
		/// <returns>
		///   <c>true</c> if the <see cref="ColumnGuides"/> property should be persisted; otherwise, <c>false</c>.
		/// </returns>
		/// <remarks>This method is for internal use only.</remarks>
		public virtual bool ShouldSerializeColumnGuides() {
			// The WinForms designer looks for a ShouldSerialize method named after the property.
			// Returning true only when there is at least one guide means an empty collection
			// leaves no generated code, while one or more guides get persisted.
			return (ColumnGuides.Count>0);
		}
		
		#endregion

		#region CurrentLineHighlightingVisible

		/// <summary>
		/// Gets or sets a value indicating whether to show line highlighting for the line that the caret is on.
		/// </summary>
		/// <value>
		/// <c>true</c> if to apply highlighting; otherwise, <c>false</c>. The default is <c>false</c>.
		/// </value>
		[DefaultValue(false), Category("Appearance"), Description("Whether to apply background highlighting to the line that the caret is on.")]
		public bool CurrentLineHighlightingVisible {
			// Returns the stored flag without any side effect.
			get {
				return currentLineHighlightingVisible;
			}
			// Follows the same compare, store, then refresh sequence as ContentDividersVisible.
			set {
				// An unchanged value returns early, so no redraw is queued.
				if (currentLineHighlightingVisible!=value) {
					// Stored first so that the render pass reads the new setting.
					currentLineHighlightingVisible = value;
					// Requests only a Render refresh; the line background highlight is treated as
					// a repaint that needs no new layout.
					ApplyRefreshAction(RefreshFlags.Render);
				}
			}
		}
		#endregion

		#region Cursor

		/// <summary>
		/// Gets or sets the cursor that is displayed when the mouse pointer is over the editor.
		/// </summary>
		/// <value>A <see cref="Cursor"/> that represents the current mouse cursor for the editor.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Cursor Cursor {
			// A cursor assigned through this property takes precedence over whatever the base
			// control reports.
			get {
				// The field is non-null only after a non-null value has been set here.
				if (cursor!=null)
					return cursor;
				// When no cursor was set here, or null was set, the value from the base Cursor
				// property is returned instead.
				return base.Cursor;
			}
			// Browsable(false) and Hidden keep this property out of the property grid and out of
			// designer code.
			set {
				// Storing null clears the override, and the getter then falls back to base.Cursor.
				cursor = value;
				// The value is also passed to the base control so the normal WinForms cursor
				// handling applies it while the pointer is over the editor.
				base.Cursor = value;
			}
		}
		#endregion
		#region CutCopyBlankLineWhenNoSelection

		/// <summary>
		/// Gets or sets a value indicating whether to allow a cut or copy when a line is blank and there is no selection.
		/// </summary>
		/// <value>
		/// <c>true</c> if cut or copy is allowed on blank lines when there is no selection; otherwise, <c>false</c>. The default is <c>true</c>.
		/// </value>
		[DefaultValue(true), Category("Behavior"), Description("Whether cut/copy operations on a blank line with no selection overwrites the clipboard with the blank line.")]
		public bool CutCopyBlankLineWhenNoSelection {
			// Returns the stored flag; reading it has no side effect.
			get {
				// DefaultValue(true) only tells the designer which value counts as the default, so
				// that the property is not persisted when it equals true; the attribute does not
				// set the field itself.
				return cutCopyBlankLineWhenNoSelection;
			}
			// Unlike the display properties, this setter has no change check and requests no
			// refresh.
			set {
				// Storing is all it does, because the setting has no effect on what is drawn.
				cutCopyBlankLineWhenNoSelection = value;
			}
		}
		#endregion
		#endregion

	}
	#endregion
	
}
