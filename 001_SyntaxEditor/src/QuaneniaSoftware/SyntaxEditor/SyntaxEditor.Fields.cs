/*
 * Declares the stored state and public events of the SyntaxEditor control, a Windows Forms control
 * derived from UIControl that also implements ICommandTarget. The fields hold its display and
 * editing settings, the splitter geometry, four view slots with a horizontal and a vertical scroll
 * bar for each, drag-and-drop state, cached cursors, and references to its caret, document,
 * renderer and other services. Each public event has explicit add and remove accessors that
 * combine or remove the handler on a private delegate field of the same type. That field is the
 * only place subscriptions are kept, so any code that raises an event must read it and allow for
 * null when nobody has subscribed. The class attributes show the control in the designer toolbox
 * with a bitmap looked up by its type, attach SyntaxEditorLicenseProvider so LicenseManager can
 * check it, and name SyntaxEditorDesigner as its design-time designer.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(SyntaxEditor))]
    [LicenseProvider(typeof(SyntaxEditorLicenseProvider))]
    [Designer(typeof(SyntaxEditorDesigner))]
    public partial class SyntaxEditor : QuaneniaSoftware.WinUICore.UIControl, QuaneniaSoftware.WinUICore.Commands.ICommandTarget
    {
    /// <summary>
    /// None of these fields has an initializer, so each bool starts false, each int and float zero,
    /// each char '\0' and each reference null until something assigns it. A setting that should
    /// default to true therefore has to be set explicitly.
    /// </summary>
    private bool acceptsTab;
    private bool allowDrag;
    private bool hookedActivation;
    private bool autoReplaceEnabled;
    private bool bracketHighlightingInclusive;
    private bool bracketHighlightingVisible;
    /// <summary>
    /// Because this is a byte, it can only hold 0 through 255. A wider value cast into it in an
    /// unchecked context wraps around: 300 becomes 44, since 300 minus 256 is 44.
    /// </summary>
    private byte characterWidth;
    private ColumnGuideCollection columnGuides;
    private CommandLinkCollection commandLinks;
    private bool contentDividersVisible;
    private bool currentLineHighlightingVisible;
    private Cursor cursor;
    private bool cutCopyBlankLineWhenNoSelection;
    private bool cutCopyDragWithHtml;
    private bool cutCopyDragWithRtf;
    private bool defaultContextMenuEnabled;
    private bool isDisposing;
    private bool dragDropTextReselectEnabled;
    /// <summary>
    /// ArrayList is non-generic, so it accepts an item of any type and hands each one back as
    /// object. Code reading it has to cast, and an item of an unexpected type shows up only at that
    /// cast.
    /// </summary>
    private ArrayList activeListeners;
    /// <summary>
    /// Typed as ICommandTarget, the interface SyntaxEditor itself implements, so another
    /// SyntaxEditor or any other command target can be stored here. It is null until assigned.
    /// </summary>
    private ICommandTarget forwardCommandsTo;
    private bool hideSelection;
    private bool indentationGuidesVisible;
    private IndentType indentType;
    private bool indicatorMarginVisible;
    private int indicatorMarginWidth;
    private string documentGuid;
    /// <summary>
    /// Font wraps an operating-system handle. Whoever creates the font stored here, or in
    /// userMarginFont, decides when it is disposed, and replacing one without disposing it leaves
    /// the old handle allocated until finalization.
    /// </summary>
    private Font lineNumberMarginFont;
    private bool lineNumberMarginVisible;
    private int lineNumberMarginWidth;
    private bool keyPressTriggersEnabled;
    private int minimumDisplayLineHeight;
    private bool moveCaretToNextLineAtLineEnd;
    private bool moveCaretToPreviousLineAtLineStart;
    private Form activationForm;
    private ScrollBarType scrollBarMode;
    private bool scrollPastDocumentEnd;
    private bool scrollToCaretOnSelectAll;
    private bool selectionCollapsesOnCopy;
    private bool selectionCollapsesToAnchor;
    private int selectionMarginWidth;
    private SelectionModes selectionModesEnabled;
    private bool selectionMovesOnRightClick;
    /// <summary>
    /// A plain object with no state of its own, which SyncRoot hands out for callers to lock on.
    /// </summary>
    private object syncRoot;
    private bool caretCreated;
    private bool unicodeEnabled;
    private bool disabledRenderingForReadOnly;
    private Font userMarginFont;
    private bool userMarginVisible;
    private int userMarginWidth;
    private bool variableWidthFont;
    private string verticalScrollBarHintDefaultText;
    private bool verticalScrollBarHintEnabled;
    private bool virtualSpaceAtDocumentEndEnabled;
    private bool virtualSpaceAtLineEndEnabled;
    /// <summary>
    /// Each of these holds a single character, so one visible glyph per kind of line end. Until
    /// assigned it holds '\0'.
    /// </summary>
    private char whitespaceHardLineEndCharacter;
    private bool whitespaceLineEndsVisible;
    private char whitespaceSoftLineEndCharacter;
    private bool whitespaceSpacesVisible;
    private bool whitespaceTabsVisible;
    private WordWrapType wordWrapType;
    private int wordWrapColumnIdx;
    private bool wordWrapGlyphVisible;
    /// <summary>
    /// The horizontal split as a fraction of the client height, beside the pixel position in
    /// horizontalSplitTop. ArrangeCore turns it back into whole pixels after a resize; zero means
    /// there is no horizontal split.
    /// </summary>
    private float horizontalSplitRatio;
    private int horizontalSplitTop;
    /// <summary>
    /// A plain int with no checks in the declaration. Any lower bound on pane size comes from code
    /// that reads it.
    /// </summary>
    private int minimumPaneSize;
    private bool isDraggingHorizontal;
    private Point dragOrigin;
    private int dragOffset;
    /// <summary>
    /// Both drag ranges use the Range type from QuaneniaSoftware.Drawing, written with its full
    /// namespace. Range is a struct or a class depending on how that type is declared, so whether
    /// assigning one copies it follows that declaration.
    /// </summary>
    private QuaneniaSoftware.Drawing.Range horizontalDragRange;
    // The range of a vertical splitter drag; horizontalDragRange holds the horizontal one
    private QuaneniaSoftware.Drawing.Range verticalDragRange;
    /// <summary>
    /// The splitter flags, split type and splitter width are independent fields. Nothing in the
    /// declarations keeps them consistent with splitType, so code that changes the split has to
    /// update the related ones together.
    /// </summary>
    private bool dragAllowsVertical;
    private bool isResizingSplitter;
    private SyntaxEditorSplitType splitType;
    private int splitterSize;
    /// <summary>
    /// This ratio sits beside the pixel position in leftPaneWidth, and both describe the same
    /// split. If one is updated without the other, the two can drift apart.
    /// </summary>
    private float verticalSplitRatio;
    private int leftPaneWidth;
    /// <summary>
    /// Display lines are held in two collections, one named for the top and one for the bottom,
    /// while the views below come in four.
    /// </summary>
    private DisplayLineCollection bottomDisplayLines;
    private DisplayLineCollection topDisplayLines;
    /// <summary>
    /// Four view slots named for the corners of a two-by-two split. Each is null until assigned,
    /// and code that walks them has to skip empty slots.
    /// </summary>
    private EditorView topLeftView;
    private EditorView topRightView;
    private EditorView bottomLeftView;
    private EditorView bottomRightView;
    /// <summary>
    /// A separate reference rather than an index, so nothing in the declarations ties it to one of
    /// the four slots above. It can be null or point at a view that is no longer in a slot unless
    /// code keeps them aligned.
    /// </summary>
    private EditorView selectedView;
    /// <summary>
    /// Drag-and-drop state: the range and view a drag started from, and whether a drop is allowed,
    /// where and in which view. Source and target views are separate fields, so a drag that starts
    /// in one view and ends in another keeps track of both.
    /// </summary>
    private EditPositionRange dragEditRange;
    private EditorView dragSourceView;
    private bool dropAllowed;
    private EditPosition dropPosition;
    private EditorView dropTargetView;
    /// <summary>
    /// Cursor and Bitmap objects hold operating-system resources that stay allocated until
    /// disposed. These cached instances need disposing when the control is torn down or the cache
    /// is replaced.
    /// </summary>
    private Cursor backwardSearchCursor;
    private Cursor forwardSearchCursor;
    private Bitmap panVerticalImage;
    private Cursor cachedReverseArrowCursor;
    private AutoReplaceEntryCollection autoReplaceEntries;
    private Caret caret;
    private Document currentDocument;
    private bool isRendererInitialized;
    private HighlightingStyleResolver highlightingResolver;
    private IntelliPrompt intelliPrompt;
    private QuaneniaLicense license;
    private MacroRecording macroRecorder;
    private PrintSettings printConfiguration;
    /// <summary>
    /// Declared as the ISyntaxEditorRenderer interface rather than a concrete type, so any
    /// implementation can be stored here. isRendererInitialized is a separate flag, and a non-null
    /// reference alone does not show whether it was set.
    /// </summary>
    private ISyntaxEditorRenderer renderer;
    private EditorCoordinator renderingCache;
    /// <summary>
    /// Four button collections of the same type, one named for each edge around the scroll bars.
    /// They are independent objects, so adding a button to one edge leaves the other three
    /// unchanged.
    /// </summary>
    private EditorViewButtonCommandCollection scrollBarBottomButtons;
    private EditorViewButtonCommandCollection scrollBarLeftButtons;
    private EditorViewButtonCommandCollection scrollBarRightButtons;
    private EditorViewButtonCommandCollection scrollBarTopButtons;
    private EditorLayoutState refreshScheduler;
    /// <summary>
    /// Written with the full WinUICore name because System.Windows.Forms, also imported above, has
    /// its own ScrollBar type, and the short name would be ambiguous. Each of the four view
    /// positions has one horizontal and one vertical bar.
    /// </summary>
    private QuaneniaSoftware.WinUICore.ScrollBar topLeftHorizontalScrollBar;
    private QuaneniaSoftware.WinUICore.ScrollBar topLeftVerticalScrollBar;
    private QuaneniaSoftware.WinUICore.ScrollBar topRightHorizontalScrollBar;
    private QuaneniaSoftware.WinUICore.ScrollBar topRightVerticalScrollBar;
    private QuaneniaSoftware.WinUICore.ScrollBar bottomLeftHorizontalScrollBar;
    private QuaneniaSoftware.WinUICore.ScrollBar bottomLeftVerticalScrollBar;
    private QuaneniaSoftware.WinUICore.ScrollBar bottomRightHorizontalScrollBar;
    private QuaneniaSoftware.WinUICore.ScrollBar bottomRightVerticalScrollBar;
    /// <summary>
    /// Backing stores for the public events below, one field per event. Each stays null until its
    /// first handler is added and becomes null again when its last handler is removed, so a raiser
    /// must check for null or use a null-conditional invoke.
    /// </summary>
    private AutoReplaceEventHandler autoReplacePerformedHandler;
    private AutoReplaceEventHandler autoReplacePerformingHandler;
    private CodeSnippetEventHandler codeSnippetActivatingHandler;
    private CodeSnippetEventHandler codeSnippetDeactivatedHandler;
    private CodeSnippetFieldEventHandler codeSnippetFieldActivatedHandler;
    private CodeSnippetFieldEventHandler codeSnippetFieldDeactivatingHandler;
    private CodeSnippetFieldEventHandler codeSnippetFieldModifiedHandler;
    private ContextMenuRequestEventHandler contextMenuRequestedHandler;
    private CutCopyDragEventHandler cutCopyDragHandler;
    private DocumentModificationEventHandler documentAutomaticOutliningCompleteHandler;
    /// <summary>
    /// Fields of the plain EventHandler type pass only a sender and EventArgs, so their events
    /// carry no details. Handlers have to read the editor's state themselves to learn what changed.
    /// </summary>
    private EventHandler documentChangedHandler;
    private IndicatorEventHandler documentIndicatorAddedHandler;
    private IndicatorEventHandler documentIndicatorRemovedHandler;
    private IndicatorEventHandler documentIndicatorResizedHandler;
    private EventHandler documentModifiedChangedHandler;
    private OutliningNodeEventHandler documentOutliningNodeExpandedChangedHandler;
    private DocumentModificationEventHandler documentPreTextChangingHandler;
    private EventHandler documentSemanticParseDataChangedHandler;
    private SyntaxLanguageEventHandler documentSyntaxLanguageLoadedHandler;
    private SyntaxLanguageEventHandler documentSyntaxLanguageLoadingHandler;
    private DocumentModificationEventHandler documentTextChangedHandler;
    private DocumentModificationEventHandler documentTextChangingHandler;
    private UndoRedoStateChangedEventHandler documentUndoRedoStateChangedHandler;
    private EditorViewButtonLinkEventHandler viewButtonLinkClickedHandler;
    private IncrementalSearchEventHandler incrementalSearchHandler;
    /// <summary>
    /// These use CancelEventHandler from System.ComponentModel, whose CancelEventArgs carries a
    /// Cancel flag a handler can set. The code that raises the event decides whether it checks that
    /// flag afterwards.
    /// </summary>
    private CancelEventHandler intelliPromptMemberListClosedHandler;
    private CancelEventHandler intelliPromptMemberListClosingHandler;
    private EventHandler intelliPromptMemberListItemDescriptionRequestedHandler;
    private EventHandler intelliPromptMemberListSelectedItemChangedHandler;
    private EventHandler intelliPromptParameterInfoParameterIndexChangedHandler;
    private EventHandler intelliPromptParameterInfoSelectedIndexChangedHandler;
    private EventHandler intelliPromptSmartTagClickedHandler;
    private IntelliPromptTipImageRequestedEventHandler intelliPromptTipImageRequestedHandler;
    private IntelliPromptTipLinkClickEventHandler intelliPromptTipLinkClickHandler;
    private KeyTypedEventHandler keyTypedHandler;
    private KeyTypingEventHandler keyTypingHandler;
    private EventHandler macroRecordingStateChangedHandler;
    private EventHandler overwriteModeChangedHandler;
    private PasteDragDropEventHandler pasteDragDropHandler;
    private EventHandler selectedViewChangedHandler;
    private SelectionEventHandler selectionChangedHandler;
    private SmartIndentEventHandler smartIndentHandler;
    private EditorViewMouseEventHandler tokenMouseEnterHandler;
    private EditorViewMouseEventHandler tokenMouseLeaveHandler;
    private TriggerEventHandler triggerActivatedHandler;
    private EventHandler userInterfaceUpdateHandler;
    private UserMarginPaintEventHandler userMarginPaintHandler;
    private EditorViewBracketHighlightingEventHandler viewBracketHighlightingUpdateHandler;
    private EditorViewEventHandler viewHorizontalScrollHandler;
    private EditorViewMouseEventHandler viewMouseDownHandler;
    private EditorViewMouseEventHandler viewMouseHoverHandler;
    private SyntaxEditorSplitEventHandler viewSplitAddedHandler;
    private SyntaxEditorSplitEventHandler viewSplitMovedHandler;
    private SyntaxEditorSplitEventHandler viewSplitRemovedHandler;
    private EditorViewEventHandler viewVerticalScrollHandler;
    private EventHandler wordWrapChangedHandler;

    /// <summary>
    /// Subscribing the same handler twice adds it twice, so it runs twice per raise. One remove
    /// then takes off only the last copy, and removing a handler that was never added leaves the
    /// field as it was. The Description and Category attributes only set the text and the Action
    /// group shown in the designer's property grid.
    /// </summary>
    [DescriptionAttribute("Occurs after an auto-replace is performed.")]
    [CategoryAttribute("Action")]
    public event AutoReplaceEventHandler AutoReplacePerformed { add { autoReplacePerformedHandler += value; } remove { autoReplacePerformedHandler -= value; } }

    /// <summary>
    /// This event and AutoReplacePerformed share the AutoReplaceEventHandler type but have separate
    /// backing fields. A handler added to one is never called for the other, so code wanting both
    /// notifications subscribes to each.
    /// </summary>
    [DescriptionAttribute("Occurs before an auto-replace is performed.")]
    [CategoryAttribute("Action")]
    public event AutoReplaceEventHandler AutoReplacePerforming { add { autoReplacePerformingHandler += value; } remove { autoReplacePerformingHandler -= value; } }

    /// <summary>
    /// The snippet events come in two delegate types: CodeSnippetEventHandler for the snippet as a
    /// whole and CodeSnippetFieldEventHandler for its fields. A handler written for one type cannot
    /// be attached to events of the other.
    /// </summary>
    [DescriptionAttribute("Occurs before a code snippet is activated.")]
    [CategoryAttribute("Action")]
    public event CodeSnippetEventHandler CodeSnippetActivating { add { codeSnippetActivatingHandler += value; } remove { codeSnippetActivatingHandler -= value; } }

    [DescriptionAttribute("Occurs after a code snippet is deactivated.")]
    [CategoryAttribute("Action")]
    public event CodeSnippetEventHandler CodeSnippetDeactivated { add { codeSnippetDeactivatedHandler += value; } remove { codeSnippetDeactivatedHandler -= value; } }

    [DescriptionAttribute("Occurs after a code snippet field is activated.")]
    [CategoryAttribute("Action")]
    public event CodeSnippetFieldEventHandler CodeSnippetFieldActivated { add { codeSnippetFieldActivatedHandler += value; } remove { codeSnippetFieldActivatedHandler -= value; } }

    [DescriptionAttribute("Occurs before a code snippet field is deactivated.")]
    [CategoryAttribute("Action")]
    public event CodeSnippetFieldEventHandler CodeSnippetFieldDeactivating { add { codeSnippetFieldDeactivatingHandler += value; } remove { codeSnippetFieldDeactivatingHandler -= value; } }

    [DescriptionAttribute("Occurs after a code snippet field is modified.")]
    [CategoryAttribute("Action")]
    public event CodeSnippetFieldEventHandler CodeSnippetFieldModified { add { codeSnippetFieldModifiedHandler += value; } remove { codeSnippetFieldModifiedHandler -= value; } }

    /// <summary>
    /// Raised, per its description, when a context menu should be shown. Its field is independent
    /// of defaultContextMenuEnabled, so subscribing here changes no setting by itself.
    /// </summary>
    [DescriptionAttribute("Occurs when a context menu should be displayed.")]
    [CategoryAttribute("Action")]
    public event ContextMenuRequestEventHandler ContextMenuRequested { add { contextMenuRequestedHandler += value; } remove { contextMenuRequestedHandler -= value; } }

    /// <summary>
    /// Covers cut, copy and the start of a drag with one event and one handler list. A handler that
    /// needs to tell them apart has to rely on what CutCopyDragEventHandler's arguments carry.
    /// </summary>
    [DescriptionAttribute("Occurs before text is cut or copied to the clipboard, and also before a drag occurs.")]
    [CategoryAttribute("Action")]
    public event CutCopyDragEventHandler CutCopyDrag { add { cutCopyDragHandler += value; } remove { cutCopyDragHandler -= value; } }

    [DescriptionAttribute("Occurs after automatic outlining is performed on the current document.")]
    [CategoryAttribute("Action")]
    public event DocumentModificationEventHandler DocumentAutomaticOutliningComplete { add { documentAutomaticOutliningCompleteHandler += value; } remove { documentAutomaticOutliningCompleteHandler -= value; } }

    /// <summary>
    /// Uses the plain EventHandler signature, so handlers learn only that the document changed.
    /// They read the new document from the control itself.
    /// </summary>
    [DescriptionAttribute("Occurs when the value of the Document property is changed.")]
    [CategoryAttribute("Action")]
    public event EventHandler DocumentChanged { add { documentChangedHandler += value; } remove { documentChangedHandler -= value; } }

    [DescriptionAttribute("Occurs when an indicator is added to the current document.")]
    [CategoryAttribute("Action")]
    public event IndicatorEventHandler DocumentIndicatorAdded { add { documentIndicatorAddedHandler += value; } remove { documentIndicatorAddedHandler -= value; } }

    [DescriptionAttribute("Occurs when an indicator is removed from the current document.")]
    [CategoryAttribute("Action")]
    public event IndicatorEventHandler DocumentIndicatorRemoved { add { documentIndicatorRemovedHandler += value; } remove { documentIndicatorRemovedHandler -= value; } }

    [DescriptionAttribute("Occurs when an indicator is resized.")]
    [CategoryAttribute("Action")]
    public event IndicatorEventHandler DocumentIndicatorResized { add { documentIndicatorResizedHandler += value; } remove { documentIndicatorResizedHandler -= value; } }

    [DescriptionAttribute("Occurs after the current document's Modified property value has changed.")]
    [CategoryAttribute("Action")]
    public event EventHandler DocumentModifiedChanged { add { documentModifiedChangedHandler += value; } remove { documentModifiedChangedHandler -= value; } }

    [DescriptionAttribute("Occurs after an outlining node's expanded state is changed.")]
    [CategoryAttribute("Action")]
    public event OutliningNodeEventHandler DocumentOutliningNodeExpandedChanged { add { documentOutliningNodeExpandedChangedHandler += value; } remove { documentOutliningNodeExpandedChangedHandler -= value; } }

    /// <summary>
    /// DocumentPreTextChanging, DocumentTextChanging, DocumentTextChanged and
    /// DocumentAutomaticOutliningComplete all use DocumentModificationEventHandler but each has its
    /// own backing field. The same method can be attached to several of them, and it then runs once
    /// for each event raised.
    /// </summary>
    [DescriptionAttribute("Occurs before the current document's text is changed, allowing for the change to be cancelled.")]
    [CategoryAttribute("Action")]
    public event DocumentModificationEventHandler DocumentPreTextChanging { add { documentPreTextChangingHandler += value; } remove { documentPreTextChangingHandler -= value; } }

    [DescriptionAttribute("Occurs after the current document's SemanticParseData property value has changed.")]
    [CategoryAttribute("Action")]
    public event EventHandler DocumentSemanticParseDataChanged { add { documentSemanticParseDataChangedHandler += value; } remove { documentSemanticParseDataChangedHandler -= value; } }

    [DescriptionAttribute("Occurs after a SyntaxLanguage is finished loading in the current document.")]
    [CategoryAttribute("Action")]
    public event SyntaxLanguageEventHandler DocumentSyntaxLanguageLoaded { add { documentSyntaxLanguageLoadedHandler += value; } remove { documentSyntaxLanguageLoadedHandler -= value; } }

    [DescriptionAttribute("Occurs before a SyntaxLanguage is about to load in the current document.")]
    [CategoryAttribute("Action")]
    public event SyntaxLanguageEventHandler DocumentSyntaxLanguageLoading { add { documentSyntaxLanguageLoadingHandler += value; } remove { documentSyntaxLanguageLoadingHandler -= value; } }

    [DescriptionAttribute("Occurs after the current document's text is changed.")]
    [CategoryAttribute("Action")]
    public event DocumentModificationEventHandler DocumentTextChanged { add { documentTextChangedHandler += value; } remove { documentTextChangedHandler -= value; } }

    [DescriptionAttribute("Occurs before the current document's text is changed.")]
    [CategoryAttribute("Action")]
    public event DocumentModificationEventHandler DocumentTextChanging { add { documentTextChangingHandler += value; } remove { documentTextChangingHandler -= value; } }

    /// <summary>
    /// Uses its own UndoRedoStateChangedEventHandler type rather than EventHandler. Handlers
    /// attached here receive that type's arguments, not bare EventArgs.
    /// </summary>
    [DescriptionAttribute("Occurs after the undo or redo stack of the current document is changed so that application user interface enabled states, such as toolbar buttons, can be updated.")]
    [CategoryAttribute("Action")]
    public event UndoRedoStateChangedEventHandler DocumentUndoRedoStateChanged { add { documentUndoRedoStateChangedHandler += value; } remove { documentUndoRedoStateChangedHandler -= value; } }

    [DescriptionAttribute("Occurs when the EditorViewButtonLink is clicked.")]
    [CategoryAttribute("Action")]
    public event EditorViewButtonLinkEventHandler ViewButtonLinkClicked { add { viewButtonLinkClickedHandler += value; } remove { viewButtonLinkClickedHandler -= value; } }

    [DescriptionAttribute("Occurs when an incremental search event occurs.")]
    [CategoryAttribute("Action")]
    public event IncrementalSearchEventHandler IncrementalSearch { add { incrementalSearchHandler += value; } remove { incrementalSearchHandler -= value; } }

    /// <summary>
    /// Declared with CancelEventHandler like IntelliPromptMemberListClosing, so handlers for both
    /// take the same signature and one method can serve either. Each is still stored in its own
    /// field.
    /// </summary>
    [DescriptionAttribute("Occurs after the IntelliPrompt member list item is closed.")]
    [CategoryAttribute("Action")]
    public event CancelEventHandler IntelliPromptMemberListClosed { add { intelliPromptMemberListClosedHandler += value; } remove { intelliPromptMemberListClosedHandler -= value; } }

    [DescriptionAttribute("Occurs when the IntelliPrompt member list item is closing, allowing it to be cancelled.")]
    [CategoryAttribute("Action")]
    public event CancelEventHandler IntelliPromptMemberListClosing { add { intelliPromptMemberListClosingHandler += value; } remove { intelliPromptMemberListClosingHandler -= value; } }

    /// <summary>
    /// A plain EventHandler, so handlers get only the sender. Supplying the missing description
    /// depends on reading and setting state on the editor or its IntelliPrompt object.
    /// </summary>
    [DescriptionAttribute("Occurs when a description tip is about to be displayed for the selected IntelliPrompt member list item, but the item has no description set.")]
    [CategoryAttribute("Action")]
    public event EventHandler IntelliPromptMemberListItemDescriptionRequested { add { intelliPromptMemberListItemDescriptionRequestedHandler += value; } remove { intelliPromptMemberListItemDescriptionRequestedHandler -= value; } }

    [DescriptionAttribute("Occurs after an IntelliPrompt member list item is selected.")]
    [CategoryAttribute("Action")]
    public event EventHandler IntelliPromptMemberListSelectedItemChanged { add { intelliPromptMemberListSelectedItemChangedHandler += value; } remove { intelliPromptMemberListSelectedItemChangedHandler -= value; } }

    [DescriptionAttribute("Occurs after the parameter index of the IntelliPrompt parameter info is changed while the parameter info is visible.")]
    [CategoryAttribute("Action")]
    public event EventHandler IntelliPromptParameterInfoParameterIndexChanged { add { intelliPromptParameterInfoParameterIndexChangedHandler += value; } remove { intelliPromptParameterInfoParameterIndexChangedHandler -= value; } }

    [DescriptionAttribute("Occurs after the selected index of the IntelliPrompt parameter info is changed while the parameter info is visible.")]
    [CategoryAttribute("Action")]
    public event EventHandler IntelliPromptParameterInfoSelectedIndexChanged { add { intelliPromptParameterInfoSelectedIndexChangedHandler += value; } remove { intelliPromptParameterInfoSelectedIndexChangedHandler -= value; } }

    [DescriptionAttribute("Occurs when the currently active smart tag is clicked.")]
    [CategoryAttribute("Action")]
    public event EventHandler IntelliPromptSmartTagClicked { add { intelliPromptSmartTagClickedHandler += value; } remove { intelliPromptSmartTagClickedHandler -= value; } }

    [DescriptionAttribute("Occurs when an IntelliPrompt popup requests an <c>Image</c> to display in a tooltip.")]
    [CategoryAttribute("Action")]
    public event IntelliPromptTipImageRequestedEventHandler IntelliPromptTipImageRequested { add { intelliPromptTipImageRequestedHandler += value; } remove { intelliPromptTipImageRequestedHandler -= value; } }

    [DescriptionAttribute("Occurs when a link on an IntelliPrompt popup tooltip is clicked.")]
    [CategoryAttribute("Action")]
    public event IntelliPromptTipLinkClickEventHandler IntelliPromptTipLinkClick { add { intelliPromptTipLinkClickHandler += value; } remove { intelliPromptTipLinkClickHandler -= value; } }

    /// <summary>
    /// KeyTyping and KeyTyped use two different delegate types, KeyTypingEventHandler and
    /// KeyTypedEventHandler. A method written for one does not match the other.
    /// </summary>
    [DescriptionAttribute("Occurs after a key is typed.")]
    [CategoryAttribute("Action")]
    public event KeyTypedEventHandler KeyTyped { add { keyTypedHandler += value; } remove { keyTypedHandler -= value; } }

    [DescriptionAttribute("Occurs before a key is typed.")]
    [CategoryAttribute("Action")]
    public event KeyTypingEventHandler KeyTyping { add { keyTypingHandler += value; } remove { keyTypingHandler -= value; } }

    [DescriptionAttribute("Occurs when the macro recording state changes.")]
    [CategoryAttribute("Action")]
    public event EventHandler MacroRecordingStateChanged { add { macroRecordingStateChangedHandler += value; } remove { macroRecordingStateChangedHandler -= value; } }

    [DescriptionAttribute("Occurs when the value of the OverwriteMode property is changed.")]
    [CategoryAttribute("Action")]
    public event EventHandler OverwriteModeChanged { add { overwriteModeChangedHandler += value; } remove { overwriteModeChangedHandler -= value; } }

    /// <summary>
    /// Shares one handler list for paste and for drag-and-drop drops. Text changes made by a
    /// handler apply to whichever of the two raised it.
    /// </summary>
    [DescriptionAttribute("Occurs when a paste or drag/drop operation occurs over the control, allowing for customization of the text to be inserted.")]
    [CategoryAttribute("Action")]
    public event PasteDragDropEventHandler PasteDragDrop { add { pasteDragDropHandler += value; } remove { pasteDragDropHandler -= value; } }

    [DescriptionAttribute("Occurs when the selected view is changed.")]
    [CategoryAttribute("Action")]
    public event EventHandler SelectedViewChanged { add { selectedViewChangedHandler += value; } remove { selectedViewChangedHandler -= value; } }

    /// <summary>
    /// Typed SelectionEventHandler, separate from the EventHandler used by SelectedViewChanged
    /// above. Changing the selected view and changing the selection are reported through different
    /// fields.
    /// </summary>
    [DescriptionAttribute("Occurs after the selection has changed.")]
    [CategoryAttribute("Action")]
    public event SelectionEventHandler SelectionChanged { add { selectionChangedHandler += value; } remove { selectionChangedHandler -= value; } }

    [DescriptionAttribute("Occurs when smart indent should be performed.")]
    [CategoryAttribute("Action")]
    public event SmartIndentEventHandler SmartIndent { add { smartIndentHandler += value; } remove { smartIndentHandler -= value; } }

    /// <summary>
    /// TokenMouseEnter and TokenMouseLeave use EditorViewMouseEventHandler, the same type as the
    /// view mouse-down and mouse-hover fields declared above. Those two fields back no event in
    /// these declarations, and each of the four delegate fields keeps its own handler list.
    /// </summary>
    [DescriptionAttribute("Occurs when the mouse is moved over an IToken.")]
    [CategoryAttribute("Action")]
    public event EditorViewMouseEventHandler TokenMouseEnter { add { tokenMouseEnterHandler += value; } remove { tokenMouseEnterHandler -= value; } }

    [DescriptionAttribute("Occurs when the mouse is moved out of an IToken.")]
    [CategoryAttribute("Action")]
    public event EditorViewMouseEventHandler TokenMouseLeave { add { tokenMouseLeaveHandler += value; } remove { tokenMouseLeaveHandler -= value; } }
    }
}
