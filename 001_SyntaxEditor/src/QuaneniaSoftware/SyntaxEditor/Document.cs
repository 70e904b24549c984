using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Resources;
using System.Xml;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Manages a document that can be edited by a SyntaxEditor.
	/// </summary>
	[TypeConverter(typeof(ExpandableNullableObjectConverter))]
	public partial class Document : DisposableObject, ISemanticParseDataTarget {

		#region Variables

		private DocumentLineCollection lineCollection;
		private string filename;
		private DocumentFindReplace findReplace;
		private string footerText;
		private string guid;
		private string headerText;
		private bool initialized;
		private SyntaxLanguage language;
		private DocumentLineIndicatorCollection lineIndicatorCollection;
		private bool lineModificationMarkingEnabled;
		private bool modified;
		private Outlining outlining;
		private byte suspendParsingLevel;
		private SpanIndicatorLayerCollection spanIndicatorLayerCollection;
		private bool readOnly;
		private ISemanticParseData semanticParseData;
		private StringBuilder textBuilder;
		private int textLength;
		private object tag;
		private TokenCollection tokenCollection;
		private UndoRedo undoRedo;
		private bool deletedTokenTrackingEnabled;
		private TextRange currentParseTextRange = TextRange.Deleted;
		private TextRange lastModificationTextRange = TextRange.Deleted;
		private bool lexicalParsingEnabled = true;
		private object syncRoot = new object();
		private bool multiline = true;
		private bool semanticParsingEnabled = true;
		private int tabSize = 4;

		#endregion

		#region Constructors

		/// <overloads>Initializes a new instance of the Document class.</overloads>
		/// <summary>
		/// Initializes a new instance of the Document class.
		/// </summary>
		public Document() : base() {
			
			// Set up the language
			this.ResetLanguage();

    	// Initialize Members
    	textBuilder = new StringBuilder();
      {    
			this.lineCollection = new DocumentLineCollection(this);
			this.undoRedo = new UndoRedo(this);
			this.lineIndicatorCollection = new DocumentLineIndicatorCollection(this);
			this.outlining = new Outlining(this);
			this.spanIndicatorLayerCollection = new SpanIndicatorLayerCollection(this);
			tokenCollection = new TokenCollection(this);
			this.findReplace = new DocumentFindReplace(this); 
			  
	      // Set the default GUID value
	      this.guid = System.Guid.NewGuid().ToString();

				// Mark as initialized
				initialized = true;

				// Lex the empty text, so that the token collection holds its document end token from the start
				this.Reparse();
			};
			
		}

		#endregion
    
		#region Events
		
		/// <overloads>Occurs after automatic outlining is performed on the document.</overloads>
		/// <summary>
		/// Occurs after automatic outlining is performed on the document.
		/// </summary>
		[
		Description("Occurs after automatic outlining is performed on the document."),
		Category("Action")
		]
		public event DocumentModificationEventHandler AutomaticOutliningComplete;

		/// <summary>
		/// Occurs after the value of the Filename property has changed.
		/// </summary>
		[
		Description("Occurs after the value of the Filename property has changed."),
		Category("Action")
		]
		public event EventHandler FilenameChanged;

		/// <overloads>Occurs when an indicator is added to the current document.</overloads>
		/// <summary>
		/// Occurs when an indicator is added to the current document.
		/// </summary>
		[
		Description("Occurs when an indicator is added to the current document."),
		Category("Action")
		]
		public event IndicatorEventHandler IndicatorAdded;

		/// <summary>
		/// Occurs when an indicator is removed from the current document.
		/// </summary>
		[
		Description("Occurs when an indicator is removed from the current document."),
		Category("Action")
		]
		public event IndicatorEventHandler IndicatorRemoved;

		/// <summary>
		/// Occurs when an indicator is resized.
		/// </summary>
		[
		Description("Occurs when an indicator is resized."),
		Category("Action")
		]
		public event IndicatorEventHandler IndicatorResized;

		/// <overloads>Occurs after the value of the Modified property has changed.</overloads>
		/// <summary>
		/// Occurs after the value of the Modified property has changed.
		/// </summary>
		[
		Description("Occurs after the value of the Modified property has changed."),
		Category("Action")
		]
		public event EventHandler ModifiedChanged;

		/// <overloads>Occurs after the value of the Multiline property has changed.</overloads>
		/// <summary>
		/// Occurs after the value of the Multiline property has changed.
		/// </summary>
		[
		Description("Occurs after the value of the Multiline property has changed."),
		Category("Action")
		]
		public event EventHandler MultilineChanged;

		/// <overloads>Occurs after the value of the Outlining.Mode property has changed.</overloads>
		/// <summary>
		/// Occurs after the value of the Outlining.Mode property has changed.
		/// </summary>
		[
		Description("Occurs after the value of the Outlining.Mode property has changed."),
		Category("Action")
		]
		public event EventHandler OutliningModeChanged;

		/// <overloads>Occurs after an outlining node's expanded state is changed.</overloads>
		/// <summary>
		/// Occurs after an outlining node's expanded state is changed.
		/// </summary>
		[
		Description("Occurs after an outlining node's expanded state is changed."),
		Category("Action")
		]
		public event OutliningNodeEventHandler OutliningNodeExpandedChanged;

		/// <summary>
		/// Occurs after the document's text is changed, but before the TextChanged event occurs.
		/// </summary>
		[
		Description("Occurs after the document's text is changed, but before the TextChanged event occurs."),
		Category("Action")
		]
		internal event DocumentModificationEventHandler PreTextChanged;

		/// <summary>
		/// Occurs before the document's text is changed, allowing for the change to be cancelled.
		/// </summary>
		[
		Description("Occurs before the document's text is changed, allowing for the change to be cancelled."),
		Category("Action")
		]
		public event DocumentModificationEventHandler PreTextChanging;

		/// <summary>
		/// Occurs after the value of the SemanticParseData property has changed.
		/// </summary>
		[
		Description("Occurs after the value of the SemanticParseData property has changed."),
		Category("Action")
		]
		public event EventHandler SemanticParseDataChanged;

		/// <overloads>Occurs after settings on the current SyntaxLanguage are changed.</overloads>
		/// <summary>
		/// Occurs after settings on the current SyntaxLanguage are changed.
		/// </summary>
		[
		Description("Occurs after settings on the current SyntaxLanguage are changed."),
		Category("Action")
		]
		public event SyntaxLanguageEventHandler SyntaxLanguageChanged;

		/// <summary>
		/// Occurs after a SyntaxLanguage is finished loading.
		/// </summary>
		[
		Description("Occurs after a SyntaxLanguage is finished loading."),
		Category("Action")
		]
		public event SyntaxLanguageEventHandler SyntaxLanguageLoaded;

		/// <summary>
		/// Occurs before a SyntaxLanguage is about to load.
		/// </summary>
		[
		Description("Occurs before a SyntaxLanguage is about to load."),
		Category("Action")
		]
		public event SyntaxLanguageEventHandler SyntaxLanguageLoading;

		/// <overloads>Occurs after the document's text is changed.</overloads>
		/// <summary>
		/// Occurs after the document's text is changed.
		/// </summary>
		[
		Description("Occurs after the document's text is changed."),
		Category("Action")
		]
		public event DocumentModificationEventHandler TextChanged;

		/// <summary>
		/// Occurs before the document's text is changed.
		/// </summary>
		[
		Description("Occurs before the document's text is changed."),
		Category("Action")
		]
		public event DocumentModificationEventHandler TextChanging;

		/// <overloads>Occurs after the undo or redo stack is changed so that application user interface enabled states, such as toolbar buttons, can be updated.</overloads>
		/// <summary>
		/// Occurs after the undo or redo stack is changed so that application user interface enabled states, such as toolbar buttons, can be updated.
		/// </summary>
		[
		Description("Occurs after the undo or redo stack is changed so that application user interface enabled states, such as toolbar buttons, can be updated."),
		Category("Action")
		]
		public event UndoRedoStateChangedEventHandler UndoRedoStateChanged;
		
		/// <overloads>Occurs when a user interface command should be executed.</overloads>
		/// <summary>
		/// Occurs when a user interface command should be executed.
		/// </summary>
		[
		Description("Occurs when a user interface command should be executed."),
		Category("Action")
		]
		internal event UserInterfaceCommandEventHandler UserInterfaceCommand;

		#endregion
    
		#region Implementation

		void ISemanticParseDataTarget.NotifySemanticParseComplete(SemanticParserServiceRequest request) {
			if (this.IsDisposed) return;
			this.SetSemanticParseData(request.SemanticParseData, request.ParseTextRange, (request.Flags & SemanticParseFlags.ProgrammaticTextReplacement) == SemanticParseFlags.ProgrammaticTextReplacement, request.SyncRoot);
		}
		
		private void OnLanguageChanged(object sender , SyntaxLanguageEventArgs e) {

			// Fire event
			this.OnSyntaxLanguageChanged(e);

			// Perform a re-parse
			this.Reparse();
		}

		internal bool ModifyText(DocumentModificationType modificationType, int offset, int length, string text, DocumentModificationOptions options, WeakReference source) {
			// Check the read-only state
			if ((options & DocumentModificationOptions.CheckReadOnly) == DocumentModificationOptions.CheckReadOnly) {
				if (this.IsTextRangeReadOnly(new TextRange(offset, offset + length)))
					return false;
			}

      // Create the modification
			DocumentModification modification = new DocumentModification(this, modificationType, offset, this.GetSubstring(offset, length, LineTerminator.Newline), text, (options & DocumentModificationOptions.RetainSelection) == DocumentModificationOptions.RetainSelection ? DocumentModificationFlags.RetainSelection : DocumentModificationFlags.None);
			modification.Source = source;

			// Perform the modification
			return this.PerformModification(modification, false);
		}

		internal void EnsureRangeVisible(TextRange textRange) => this.outlining.EnsureVisible(textRange);

		internal LineIndicator FindLineIndicatorForward(int startLineIndex, string name, bool ignoreNavigability) {
			int lineCount = this.Lines.Count;
			for (int i = startLineIndex + 1; i < lineCount; i++) {
				foreach (LineIndicator lineIndicator in this.Lines[i].LineIndicators) {
					
					// Check navigability
					if ((!ignoreNavigability) && (!lineIndicator.CanNavigateTo))
						continue;
					
					// Check name
					if (lineIndicator.Name == name)
						return lineIndicator;
				}
			}

			// Wrap around and look from the first line up
			for (int i = 0; i <= startLineIndex; i++) {
				foreach (LineIndicator lineIndicator in this.Lines[i].LineIndicators) {
					
					// Check navigability
					if ((!ignoreNavigability) && (!lineIndicator.CanNavigateTo))
						continue;
					
					// Check name
					if (lineIndicator.Name == name)
						return lineIndicator;
				}
			}

			return null;
		}

		internal SpanIndicator FindSpanIndicatorForward(SpanIndicatorLayer layer, int startOffset, string name, bool ignoreNavigability) {
      int startIndex = layer.FindIntersectIndexByTextOffset(startOffset);
      if (startIndex < 0)
	      startIndex = ~startIndex;

      for (int i = startIndex; i < layer.Count; i++) {
        SpanIndicator spanIndicator = layer[i];
				
				// Check to see if the indicator is after the start offset
				if (spanIndicator.TextRange.StartOffset > startOffset) {
					
					// Check navigability
					if ((!ignoreNavigability) && (!spanIndicator.CanNavigateTo))
						continue;
					
					// Check name
					if (spanIndicator.Name == name)
						return spanIndicator;
        
				}
      }
    
      // Wrap around and look from the first indicator up
      for (int i = 0; i < layer.Count; i++) {
				SpanIndicator spanIndicator = layer[i];

				// Check navigability
				if ((!ignoreNavigability) && (!spanIndicator.CanNavigateTo))
					continue;
				
				// Check name
				if (spanIndicator.Name == name)
					return spanIndicator;
      }

			return null;
		}

		internal LineIndicator FindLineIndicatorBackward(int startLineIndex, string name, bool ignoreNavigability) {
			int lineCount = this.Lines.Count;
			for (int i = startLineIndex - 1; i >= 0; i--) {
				foreach (LineIndicator lineIndicator in this.Lines[i].LineIndicators) {
					
					// Check navigability
					if ((!ignoreNavigability) && (!lineIndicator.CanNavigateTo))
						continue;
					
					// Check name
					if (lineIndicator.Name == name)
						return lineIndicator;
				}
			}

			// Wrap around and look from the last line down
			for (int i = lineCount - 1; i >= startLineIndex; i--) {
				foreach (LineIndicator lineIndicator in this.Lines[i].LineIndicators) {
					
					// Check navigability
					if ((!ignoreNavigability) && (!lineIndicator.CanNavigateTo))
						continue;
					
					// Check name
					if (lineIndicator.Name == name)
						return lineIndicator;
				}
			}

			return null;
		}

		internal SpanIndicator FindSpanIndicatorBackward(SpanIndicatorLayer layer, int startOffset, string name, bool ignoreNavigability) {
      int startIndex = layer.FindIntersectIndexByTextOffset(startOffset);
      if (startIndex < 0)
				startIndex = ~startIndex;

      for (int i = Math.Min(startIndex, layer.Count - 1); i >= 0; i--) {
        SpanIndicator spanIndicator = layer[i];
				
				// Check to see if the indicator is before the start offset
				if (spanIndicator.TextRange.EndOffset < startOffset) {
					
					// Check navigability
					if ((!ignoreNavigability) && (!spanIndicator.CanNavigateTo))
						continue;
					
					// Check name
					if (spanIndicator.Name == name)
						return spanIndicator;
        
				}
      }
    
      // Wrap around and look from the last indicator down
      for (int i = layer.Count - 1; i >= 0; i--) {
				SpanIndicator spanIndicator = layer[i];

				// Check navigability
				if ((!ignoreNavigability) && (!spanIndicator.CanNavigateTo))
					continue;
				
				// Check name
				if (spanIndicator.Name == name)
					return spanIndicator;
      }

			return null;
		}

		/// <summary>
		/// Gets an inline styled HTML fragment for the specified substring, wrapped with position markers.
		/// </summary>
		/// <param name="offset">The text offset to initialize the substring at.</param>
		/// <param name="length">The number of characters to include in the substring.</param>
		/// <param name="font">The document's font.</param>
		/// <returns>The HTML code of the specified substring.</returns>
		internal string GetSubstringAsStyledHtml(int offset, int length, Font font) {
			string header = "";
			string marker = "";
			string htmlStart = "" + marker + "";
			string htmlEnd = "";
			string fragment = String.Format("", this.GetSubstringAsHtml(HtmlExportType.InlineFragment, offset, length, LineTerminator.CarriageReturnNewline, null));

			StringBuilder builder = new StringBuilder();
			builder.Append(header);
			int startHtmlOffset = builder.Length;
			builder.Append(htmlStart);
			int startFragmentOffset = builder.Length;
			builder.Append(fragment);
			int endFragmentOffset = builder.Length;
			builder.Append(htmlEnd);
			int endHtmlOffset = builder.Length;

			// Fill in the offsets
			builder.Replace("", String.Format("", startHtmlOffset));
			builder.Replace("", String.Format("", endHtmlOffset));
			builder.Replace("", String.Format("", startFragmentOffset));
			builder.Replace("", String.Format("", endFragmentOffset));
			return builder.ToString();
		}

		private bool VerifyTextRange(TextRange textRange) => this.outlining.VerifyTextRange(textRange);

		internal TextRange LastModificationTextRange =>this.lastModificationTextRange;

		/// <summary>
		/// Raises the UserInterfaceCommand event.
		/// </summary>
		/// <param name="e">The event data describing what should be updated.</param>
		internal void RaiseViewUpdate(UserInterfaceCommandEventArgs e) => this.UserInterfaceCommand?.Invoke(this, e);

		private TextRange PerformAutomaticOutlining(TextRange initialTextRange, AutomaticOutliningBehavior behavior, DocumentModification modification, bool isProgrammaticTextReplacement) {
			if ((this.outlining != null)) {
				if (this.outlining.Mode == OutliningMode.Automatic) {
					if ((this.language != null) && (behavior == this.language.AutomaticOutliningBehavior)) {
			      TextRange dirtyTextRange;
					  lock(this.SyncRoot) {
				      dirtyTextRange = this.language.PerformAutomaticOutlining(this, initialTextRange);
					  }
            DocumentModificationEventArgs e = new DocumentModificationEventArgs(this, modification);
						e.DirtyTextRange = dirtyTextRange;
						e.IsProgrammaticTextReplacement = isProgrammaticTextReplacement;
					
						this.OnAutomaticOutliningComplete(e);
	          this.language.OnDocumentAutomaticOutliningComplete(this, e);
					  return dirtyTextRange;
				  }
			  }
			}
			return TextRange.Deleted;
		}

		internal void ApplyEditAction(EditAction action, bool delayUndoGroupingCheck, TextRange selectionRange) {
			DocumentModification modification = action.CreateModification(this, delayUndoGroupingCheck);
			modification.SelectionRange = selectionRange;

			this.PerformModification(modification, true);

			// Record the action for line modification marking
			if (this.lineModificationMarkingEnabled)
				this.undoRedo.MarkModifiedLines(delayUndoGroupingCheck, action.CloneModificationInformation());
		}

		internal void HandleOutliningModeChanged(EventArgs e) {
			if (this.outlining.Mode == OutliningMode.Automatic) {
				this.Reparse();
			}
			else {
				this.outlining.Clear();
			}
			this.OnOutliningModeChanged(e);
		}

		internal void ResumeParsing() {
			if (this.suspendParsingLevel > 0)
				this.suspendParsingLevel--;
			if (this.ParsingSuspended) 
				return;
			if (this.currentParseTextRange.IsDeleted) 
				return;

			if (this.lexicalParsingEnabled) {
				// Do a parse
				this.currentParseTextRange = this.Language.PerformLexicalParse(this, this.currentParseTextRange, this.tokenCollection);
			}

			if (this.semanticParsingEnabled) {
				
				// Parse the specified area
				this.Language.PerformSemanticParse(this, this.currentParseTextRange, SemanticParseFlags.None);
				this.PerformAutomaticOutlining(this.currentParseTextRange, AutomaticOutliningBehavior.PostSemanticParse, null, false);
			}
			else {
				if (this.outlining.Mode == OutliningMode.Automatic) {
					this.outlining.Clear();
				}
			}

			this.currentParseTextRange = TextRange.Deleted;
		}

		internal bool FindNextMatch(PatternMatcher matcher, int offset, int endOffset, bool searchHiddenText, bool includeBoundaryMatch, out int foundStart, out int foundLength, out FindReplaceGroupCollection groups) {
			StringBuilderTextBufferReader reader = new StringBuilderTextBufferReader(textBuilder, 0, offset);
			foundStart = -1;
			foundLength = -1;
			groups = new FindReplaceGroupCollection();
			int[] startsAndLengths = null;
			int lastOffset = this.Length - (((!includeBoundaryMatch) && (offset >= this.Length)) ? 1 : 0);
			while (reader.Offset <= lastOffset) {
				offset = reader.Offset;
				if (offset > endOffset)
					break;

				if (matcher.MatchWithGroups(reader, out startsAndLengths) != 0) {
					if (searchHiddenText || this.VerifyTextRange(new TextRange(offset, reader.Offset))) {
						foundStart = offset;
						foundLength = reader.Offset - offset;
						break;
					}
					else
						reader.Offset = offset;
				}
				reader.Offset++;
			}

			// Build the groups
			if ((foundStart != -1) && (startsAndLengths != null)) {
				for (int i = 0; i < startsAndLengths.Length; i += 2) {
					if (startsAndLengths[i] == -1)
						continue;
					int groupLength = Math.Abs(startsAndLengths[i + 1] - startsAndLengths[i]);
					string groupName = (i == 0) ? "" : (i / 2).ToString();
					groups.Add(new FindReplaceGroup(groupName, startsAndLengths[i], groupLength, this.GetSubstring(startsAndLengths[i], groupLength)));
				}
			}

			return foundStart != -1;
		}

		internal bool FindPreviousMatch(PatternMatcher matcher, int offset, int endOffset, bool searchHiddenText, bool includeBoundaryMatch, out int foundStart, out int foundLength, out FindReplaceGroupCollection groups) {
			StringBuilderTextBufferReader reader = new StringBuilderTextBufferReader(textBuilder, 0, offset);
			int unmodifiedOffset = offset;
			foundStart = -1;
			foundLength = -1;
			groups = new FindReplaceGroupCollection();
			int[] startsAndLengths = null;
			while (reader.Offset >= 0) {
				offset = reader.Offset;
				if (offset < endOffset)
					break;

				if (matcher.MatchWithGroups(reader, out startsAndLengths) != 0) {
					int matchEndOffset = reader.Offset + (((!includeBoundaryMatch) && (reader.Offset == offset)) ? 1 : 0);
					if ((matchEndOffset <= unmodifiedOffset) && (searchHiddenText || this.VerifyTextRange(new TextRange(offset, reader.Offset)))) {
						foundStart = offset;
						foundLength = reader.Offset - offset;
						break;
					}
					else
						reader.Offset = offset;
				}
				reader.Offset--;
			}

			// Build the groups
			if ((foundStart != -1) && (startsAndLengths != null)) {
				for (int i = 0; i < startsAndLengths.Length; i += 2) {
					if (startsAndLengths[i] == -1)
						continue;
					int groupLength = Math.Abs(startsAndLengths[i + 1] - startsAndLengths[i]);
					string groupName = (i == 0) ? "" : (i / 2).ToString();
					groups.Add(new FindReplaceGroup(groupName, startsAndLengths[i], groupLength, this.GetSubstring(startsAndLengths[i], groupLength)));
				}
			}

			return (foundStart != -1);
		}

		/// <summary>
		/// Sets the semantic parse data.
		/// </summary>
		/// <param name="semanticParseData">The ISemanticParseData instance containing the semantic information for the document.</param>
		/// <param name="textRangeParsed">The text range that was parsed.</param>
		/// <param name="isProgrammaticTextReplacement">Indicates whether the parse was part of a programmatic text replacement.</param>
		/// <param name="syncRoot">The object to pulse once the data is set, if any.</param>
		private void SetSemanticParseData(ISemanticParseData semanticParseData, TextRange textRangeParsed, bool isProgrammaticTextReplacement, object syncRoot) {
			lock(this.SyncRoot) {
				if (this.semanticParseData == null) {
					if (semanticParseData == null)
						return;
				}
				else if (this.semanticParseData.Equals(semanticParseData))
					return;
				this.semanticParseData = semanticParseData;
			}
			if (syncRoot != null) {
				lock(syncRoot) {
					Monitor.Pulse(syncRoot);
				}
			}
			if (this.language != null)
				this.language.OnSemanticParseDataChanged(this, EventArgs.Empty);
			this.OnSemanticParseDataChanged(EventArgs.Empty);
			this.PerformAutomaticOutlining(textRangeParsed, AutomaticOutliningBehavior.SemanticParseDataChange, null, isProgrammaticTextReplacement);
		}

		#endregion
		#region Properties
		
		/// <summary>
		/// Records a suspension request of parsing.
		/// </summary>
		internal void SuspendParsing() {
			if (this.suspendParsingLevel < Byte.MaxValue)
				this.suspendParsingLevel++;
		}

		internal bool ParsingSuspended => this.suspendParsingLevel > 0;

		/// <summary>
		/// Appends text to the end of the document.
		/// </summary>
		/// <param name="text">The text to append.</param>
		/// <returns><b>true</b> if the text could be appended; otherwise, <b>false</b>.</returns>
		public bool AppendText(string text) => this.AppendText(text, DocumentModificationOptions.None);

		/// <summary>
		/// Appends text to the end of the document.
		/// </summary>
		/// <param name="text">The text to append.</param>
		/// <param name="options">A bitwise combination of DocumentModificationOptions values.</param>
		/// <returns><b>true</b> if the text could be appended; otherwise, <b>false</b>.</returns>
		public bool AppendText(string text, DocumentModificationOptions options) => this.InsertText(DocumentModificationType.Typing, this.Length, text, options);

		/// <overloads>Gets or sets a value that determines whether the auto case correct feature is enabled.</overloads>
		/// <summary>
		/// Gets or sets a value that determines whether the auto case correct feature is enabled.
		/// </summary>
		/// <value>
		/// <b>true</b> if auto case correct feature is enabled; otherwise, <b>false</b>.
		/// The default value is <b>false</b>.
		/// </value>
		[
		Description("Specifies whether auto case correction is enabled."),
		DefaultValue(false),
		Category("Behavior")
		]
		public bool AutoCaseCorrectEnabled {
			get => autoCaseCorrectEnabled;
			set {
	      if (autoCaseCorrectEnabled != value) {
	        autoCaseCorrectEnabled = value;

	      	if ((value) && (!autoCaseCorrectOnlyOnModification)) {
		        // Perform initial case-correct
		        if (!this.CaseCorrectText(0, this.lineCollection.Count - 1).IsDeleted)
		        	this.RaiseViewUpdate(new UserInterfaceCommandEventArgs(RefreshFlags.Paint));
		      	}
		     }
      }
		}
	  private bool autoCaseCorrectEnabled = false;

		/// <summary>
		/// Gets or sets a value that determines whether the auto case correction only occurs after a document modification.
		/// </summary>
		/// <value>
		/// <b>true</b> if auto case correction only occurs after a document modification; otherwise, <b>false</b>.
		/// The default value is <b>false</b>.
		/// </value>
		[
		Description("Specifies whether auto case correction occurs only after a document modification."),
		DefaultValue(false),
		Category("Behavior")
		]
		public bool AutoCaseCorrectOnlyOnModification {
			get => autoCaseCorrectOnlyOnModification;
			set => autoCaseCorrectOnlyOnModification = value;
    }
	  private bool autoCaseCorrectOnlyOnModification = false;

		[
		Category("Behavior"),
		Description("Specifies how to modify the case of text that is inserted into the editor."),
		DefaultValue(CharacterCasing.Normal)
		]
		public CharacterCasing AutoCharacterCasing {
			get => autoCharacterCasing;
			set => autoCharacterCasing = value;
    }
	  private CharacterCasing autoCharacterCasing = CharacterCasing.Normal;

    /// <summary>
    /// Gets or sets a value indicating whether to convert tabs to spaces when the Tab key is pressed or indenting occurs.
    /// </summary>
    [
		DefaultValue(false),
		Description("Whether to convert tabs to spaces when the Tab key is pressed or indenting occurs."),
		Category("Behavior")
		]
		public bool AutoConvertTabsToSpaces {
			get => autoConvertTabsToSpaces;
			set => autoConvertTabsToSpaces = value;
		}
    private bool autoConvertTabsToSpaces = false;
    
    [
    Category("Appearance"),
    Description("The base number to use when performing automatic line numbering for document lines."),
    DefaultValue(1)
    ]
    public int AutoLineNumberingBase {
      get => autoLineNumberingBase;
      set {
        if (this.autoLineNumberingBase != value) {
          this.autoLineNumberingBase = value;
				  this.RaiseViewUpdate(new UserInterfaceCommandEventArgs(RefreshFlags.Layout));
		    }
      }
    }
    private int autoLineNumberingBase = 1;

		/// <summary>
		/// Gets or sets whether to automatically trim trailing whitespace on pasted text. 
		/// </summary>
		[
		DefaultValue(false),
		Description("Whether to automatically trim trailing whitespace on pasted text."),
		Category("Behavior")
		]
		public bool AutoTrimTrailingWhitespaceOnPaste {
			get => autoTrimTrailingWhitespaceOnPaste;
			set => autoTrimTrailingWhitespaceOnPaste = value;
    }
		private bool autoTrimTrailingWhitespaceOnPaste = false;

		/// <summary>
		/// Gets or sets whether to automatically trim trailing whitespace on text that replaces the contents of the Document.
		/// </summary>
		[
		DefaultValue(false),
		Description("Whether to automatically trim trailing whitespace on text that replaces the contents of the Document."),
		Category("Behavior")
		]
		public bool AutoTrimTrailingWhitespaceOnTextReplacement {
			get => autoTrimTrailingWhitespaceOnTextReplacement;
			set => autoTrimTrailingWhitespaceOnTextReplacement = value;
		}
		private bool autoTrimTrailingWhitespaceOnTextReplacement = false;

		/// <summary>
		/// Performs auto casing for the specified lines.
		/// </summary>
		/// <param name="startLineIndex">The start index to process.</param>
		/// <param name="endLineIndex">The end index to process.</param>
		/// <returns>The TextRange encompassing the modified lines.</returns>
		public TextRange CaseCorrectText(int startLineIndex, int endLineIndex) {
			
			TextRange dirtyTextRange = TextRange.Deleted;
			
			// Get offsets
			int offset = this.lineCollection[startLineIndex].StartOffset;
			int endOffset = this.lineCollection[endLineIndex].EndOffset;
			
			// Need to get previous token in some cases
			int tokenIndex = tokenCollection.IndexOf(offset);
			if (tokenIndex == -1)
				return dirtyTextRange;
			
			while (tokenIndex < tokenCollection.Count) {
				
				// Check if token begins after last offset
				if (tokenCollection[tokenIndex].StartOffset >= endOffset)
					break;
					
				// Valid token within range
				if (tokenCollection[tokenIndex].HasFlag(LexicalParseFlags.LooseMatch)) {
					
					// Correct the text
					string text = tokenCollection[tokenIndex].AutoCaseCorrectText;
					if (text != null) {
						if (tokenCollection.GetTokenLength(tokenIndex) == text.Length) {
							
							if (dirtyTextRange.IsDeleted)
								dirtyTextRange = new TextRange(tokenCollection[tokenIndex].StartOffset, tokenCollection.GetTokenEndOffset(tokenIndex));
							else
								dirtyTextRange = new TextRange(dirtyTextRange.StartOffset, tokenCollection.GetTokenEndOffset(tokenIndex));
							tokenCollection[tokenIndex].SetFlag(LexicalParseFlags.LooseMatch, false);
							this.textBuilder.Remove(tokenCollection[tokenIndex].StartOffset, text.Length); 
							this.textBuilder.Insert(tokenCollection[tokenIndex].StartOffset, text);
						}
					}
				}
				
				tokenIndex++;
			}

			return dirtyTextRange;
		}

		/// <summary>
		/// Replaces all line marking colors encounters that match a specified color with a new color.
		/// </summary>
		/// <param name="from">The color to change from.</param>
		/// <param name="to">The color to change to.</param>
		public void ChangeSelectionMarginMarkColor(Color from, Color to) {
			foreach (DocumentLine line in this.lineCollection) {
				if (line.SelectionMarginMarkColor == from)
					line.SelectionMarginMarkColor = to;
			}
			this.RaiseViewUpdate(new UserInterfaceCommandEventArgs(RefreshFlags.Paint));
		}

    [
      Category("Behavior"),
      Description("Whether to track the deleted tokens after each lexical parse operation in the TokenCollection.DeletedTokens collection."),
      DefaultValue(false)
    ]
    public bool DeletedTokenTrackingEnabled {
      get => deletedTokenTrackingEnabled;
      set => deletedTokenTrackingEnabled = value;
    }

    /// <summary>
		/// Deletes a range of text at an offset in the document.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="textRange">A TextRange indicating the range of text to delete.</param>
		/// <returns><b>true</b> if the text could be deleted; otherwise, <b>false</b>.</returns>
		public bool DeleteText(DocumentModificationType type, TextRange textRange) => this.DeleteText(type, textRange.FirstOffset, textRange.AbsoluteLength);
		/// <summary>
		/// Deletes a range of text at an offset in the document.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="textRange">A TextRange indicating the range of text to delete.</param>
		/// <param name="options">A bitwise combination of DocumentModificationOptions values.</param>
		/// <returns><b>true</b> if the text could be deleted; otherwise, <b>false</b>.</returns>
		public bool DeleteText(DocumentModificationType type, TextRange textRange, DocumentModificationOptions options) => this.DeleteText(type, textRange.FirstOffset, textRange.AbsoluteLength, options);
		/// <summary>
		/// Deletes a range of text at an offset in the document.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="offset">The text offset to initialize the range to delete.</param>
		/// <param name="length">The number of characters to delete.</param>
		/// <returns><b>true</b> if the text could be deleted; otherwise, <b>false</b>.</returns>
		public bool DeleteText(DocumentModificationType type, int offset, int length) => this.DeleteText(type, offset, length, DocumentModificationOptions.None);
		/// <summary>
		/// Deletes a range of text at an offset in the document.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="offset">The text offset to initialize the range to delete.</param>
		/// <param name="length">The number of characters to delete.</param>
		/// <param name="options">A bitwise combination of DocumentModificationOptions values.</param>
		/// <returns><b>true</b> if the text could be deleted; otherwise, <b>false</b>.</returns>
		public bool DeleteText(DocumentModificationType type, int offset, int length, DocumentModificationOptions options) => this.DeleteText(type, offset, length, options, null);
		/// <summary>
		/// Deletes a range of text at an offset in the document.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="offset">The text offset to initialize the range to delete.</param>
		/// <param name="length">The number of characters to delete.</param>
		/// <param name="options">A bitwise combination of DocumentModificationOptions values.</param>
		/// <param name="source">A WeakReference to the source of the delete action.</param>
		/// <returns><b>true</b> if the text could be deleted; otherwise, <b>false</b>.</returns>
		internal bool DeleteText(DocumentModificationType type, int offset, int length, DocumentModificationOptions options, WeakReference source) => this.ModifyText(type, offset, length, string.Empty, options, source);

		/// <summary>
		/// Releases the resources used by the document.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (this.lineIndicatorCollection != null) this.lineIndicatorCollection = null;
				if (this.spanIndicatorLayerCollection != null) this.spanIndicatorLayerCollection = null;
				if (this.undoRedo != null) {
					this.undoRedo.Dispose();
					this.undoRedo = null;
				}
				if (this.textBuilder != null) this.textBuilder = null;
				if (this.lineCollection != null) this.lineCollection = null;
				if (this.tokenCollection != null) this.tokenCollection = null;
				if (this.language != null) {
					this.language.Changed -= new SyntaxLanguageEventHandler(this.OnLanguageChanged);
					this.language = null;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets or sets the name of the file currently loaded in the document.
		/// </summary>
		/// <value>The name of the file currently loaded in the document.</value>
		[
		Category("Data"),
		Description("The name of the file currently loaded in the document."),
		DefaultValue(null)
		]
		public string Filename {
			get => this.filename;
			set {
				if (this.filename != value) {
					this.language.OnDocumentFilenameChanging(this, EventArgs.Empty);
					this.filename = value;
					this.language.OnDocumentFilenameChanged(this, EventArgs.Empty);
					this.OnFilenameChanged(EventArgs.Empty);
				}
			}
		}

		/// <overloads>Returns the LineIndicator at the specified text offset and with the specified name.</overloads>
		/// <summary>
		/// Returns the next occurence of a LineIndicator with the specified name relative to a line index.
		/// </summary>
		/// <param name="startLineIndex">The line index of the LineIndicator.</param>
		/// <param name="name">The name of the indicator.</param>
		/// <returns>
		/// The LineIndicator instance relative to the specified line index, if found; otherwise, 
		/// <b>null</b>.
		/// </returns>
		public LineIndicator FindNextLineIndicator(int startLineIndex, string name) => this.FindLineIndicatorForward(startLineIndex, name, true);

		/// <summary>
		/// Returns the next occurence of a SpanIndicator with the specified name relative to a text offset.
		/// </summary>
		/// <param name="layer">The layer to find the indicator on.</param>
		/// <param name="startOffset">The text offset of the SpanIndicator.</param>
		/// <param name="name">The name of the indicator.</param>
		/// <returns>
		/// The SpanIndicator instance, if found at the specified text offset; otherwise, 
		/// <b>null</b>.
		/// </returns>
		public SpanIndicator FindNextSpanIndicator(SpanIndicatorLayer layer, int startOffset, string name) => this.FindSpanIndicatorForward(layer, startOffset, name, true);

		/// <summary>
		/// Returns the previous occurence of a LineIndicator with the specified name relative to a line index.
		/// </summary>
		/// <param name="startLineIndex">The line index of the LineIndicator.</param>
		/// <param name="name">The name of the indicator.</param>
		/// <returns>
		/// The LineIndicator instance relative to the specified line index, if found; otherwise, 
		/// <b>null</b>.
		/// </returns>
		public LineIndicator FindPreviousLineIndicator(int startLineIndex, string name) => this.FindLineIndicatorBackward(startLineIndex, name, true);

		/// <summary>
		/// Returns the previous occurence of a SpanIndicator with the specified name relative to a text offset.
		/// </summary>
		/// <param name="layer">The layer to find the indicator on.</param>
		/// <param name="startOffset">The text offset of the SpanIndicator.</param>
		/// <param name="name">The name of the indicator.</param>
		/// <returns>
		/// The SpanIndicator instance, if found at the specified text offset; otherwise, 
		/// <b>null</b>.
		/// </returns>
		public SpanIndicator FindPreviousSpanIndicator(SpanIndicatorLayer layer, int startOffset, string name) => this.FindSpanIndicatorBackward(layer, startOffset, name, true);

		/// <summary>
		/// Gets the object that provides find and replace services.
		/// </summary>
		/// <value>The object that acts as a document find and replace manager.</value>
    [
    Browsable(false),
    DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
    ]
		public DocumentFindReplace FindReplace {
			get => findReplace;
		}
        #region FooterText Property
        /// <summary>
        /// Gets or sets the footer text to append to the end of the document's <see cref="QuaneniaSoftware.SyntaxEditor.Document.Text"/> when building the code for the semantic parser service.
        /// </summary>
        /// <value>The footer text to append.</value>
        [
        Category("Data"),
        Description("The footer text to append to the end of the document's Text when building the code for the semantic parser service."),
        Editor(typeof(TextUITypeEditor), typeof(UITypeEditor)),
        DefaultValue(null)
        ]
        public string FooterText {
            get => footerText;
            set => footerText = value;
        }
        #endregion
		/// <summary>
		/// Gets a reference to the underlying buffer.
		/// </summary>
		/// <returns>A reference to the underlying buffer.</returns>
		public StringBuilder GetCoreTextBuffer() => this.textBuilder;

		/// <summary>
		/// Gets a string representing the contents in the underlying buffer at the specified range.
		/// </summary>
		/// <param name="offset">The text offset to start retrieving characters from.</param>
		/// <param name="length">The number of characters to retrieve.</param>
		/// <returns>
		///	A string that contains the text of the object.
		/// </returns>
		public string GetSubstring(int offset, int length) => this.GetSubstring(new TextRange(offset, offset + length), LineTerminator.CarriageReturnNewline);
		/// <summary>
		/// Gets a string representing the contents in the underlying buffer at the specified range.
		/// </summary>
		/// <param name="textRange">The text range to retrieve characters from.</param>
		/// <returns>
		///	A string that contains the text of the object.
		/// </returns>
		public string GetSubstring(TextRange textRange) => this.GetSubstring(textRange, LineTerminator.CarriageReturnNewline);
		/// <summary>
		/// Gets a string representing the contents in the underlying buffer specified by the TextRange.
		/// </summary>
		/// <returns>
		///	A string that contains the text of the object.
		/// </returns>
		public string GetSubstring(int offset, int length, LineTerminator lineTerminator) => this.GetSubstring(new TextRange(offset, offset + length), lineTerminator);
		/// <summary>
		/// Gets a string representing the contents in the underlying buffer specified by the TextRange.
		/// </summary>
		/// <returns>
		///	A string that contains the text of the object.
		/// </returns>
		public string GetSubstring(TextRange textRange, LineTerminator lineTerminator) {
			const string cDefEnvironmentNewline = "\n";
			textRange.Validate(this);
			string lineTerminatorString = LineTerminatorHelper.GetLineTerminatorString(lineTerminator);
			switch (lineTerminator) {
				case LineTerminator.Newline :
					return this.textBuilder.ToString(textRange.FirstOffset, textRange.AbsoluteLength);
				default :
					return this.textBuilder.ToString(textRange.FirstOffset, textRange.AbsoluteLength).Replace(cDefEnvironmentNewline, lineTerminatorString);
			}
		}
		/// <summary>
		/// Gets the HTML code for the specified substring.
		/// </summary>
		/// <param name="exportType">The type of HTML fragment to export.</param>
		/// <param name="offset">The text offset to initialize the substring at.</param>
		/// <param name="length">The number of characters to include in the substring.</param>
		/// <param name="lineTerminator">The line terminator type that should be used.</param>
		/// <returns>The HTML code of the specified substring.</returns>
		public string GetSubstringAsHtml(HtmlExportType exportType, int offset, int length, LineTerminator lineTerminator) => this.GetSubstringAsHtml(exportType, offset, length, lineTerminator, null);
		/// <summary>
		/// Gets the HTML code for the specified substring.
		/// </summary>
		/// <param name="exportType">The type of HTML fragment to export.</param>
		/// <param name="offset">The text offset to initialize the substring at.</param>
		/// <param name="length">The number of characters to include in the substring.</param>
		/// <param name="lineTerminator">The line terminator type that should be used.</param>
		/// <param name="title">The title to display in the HTML page.</param>
		/// <returns>The HTML code of the specified substring.</returns>
		public string GetSubstringAsHtml(HtmlExportType exportType, int offset, int length, LineTerminator lineTerminator, string title) {
			#region Define beginning and ending strings

			const string cDefDocumentBegin = "x'DocumentBegin'";
			const string cDefHeadBegin = "x'HeadBegin'";
			const string cDefTitleBegin = "x'TitleBegin'";
			const string cDefTitleEnd = "x'TitleEnd'";
			const string cDefStyleSheetBegin = "x'StyleSheetBegin'";
			const string cDefStyleSheetEnd = "x'StyleSheetEnd'";
			const string cDefBodyBegin = "x'BodyBegin'";
			const string cDefBodyEnd = "x'BodyEnd'";
			const string cDefStyleBegin = "x'StyleBegin'";
			const string cDefStyleEnd = "x'StyleEnd'";
			const string cDefEscapedHardReturn = "x'EscapedHardReturn'";
			const string cDefHardReturn = "x'HardReturn'";
			const string cDefCssEscapeBegin = "";
			const string cDefCssEscapeFormat = "";
			const string cDefClassEscapeBegin = "";
			const string cDefClassEscapeFormat = "";
			const string cDefClassEscapeEnd = "";
			const string cDefRuleBegin = "";
			const string cDefRuleMiddle = "";
			const string cDefRuleEnd = "";
			#endregion
			Hashtable classNames = new Hashtable();

			MemoryStream stream = new MemoryStream();
			XmlTextWriter textWriter = new XmlTextWriter(stream, null);
			textWriter.Formatting = Formatting.Indented;

			// Add the document beginning
			if (exportType != HtmlExportType.InlineFragment) {
				textWriter.WriteStartDocument();
				textWriter.WriteStartElement(cDefDocumentBegin);
				textWriter.WriteStartElement(cDefHeadBegin);
				textWriter.WriteElementString(cDefTitleBegin, (title == null ? cDefTitleEnd : title));
			}

			// Add the style sheet classes
			if (exportType == HtmlExportType.ClassBased) {
				textWriter.WriteStartElement(cDefStyleSheetBegin);
				textWriter.WriteString(cDefStyleSheetEnd);
				foreach (SyntaxLanguage styleLanguage in SyntaxLanguage.GetLanguageCollection(this.language)) {
					foreach (HighlightingStyle style in styleLanguage.HighlightingStyles) {
						string key = String.Format("{0}_{1}", styleLanguage.Key, style.Key);
						if (classNames.ContainsKey(key))
							continue;

						// Build names that only contain safe characters
						StringBuilder cssName = new StringBuilder();
						StringBuilder className = new StringBuilder();
						foreach (char keyChar in key) {
							if (((keyChar >= 'A') && (keyChar <= 'Z')) || ((keyChar >= 'a') && (keyChar <= 'z')) || ((keyChar >= '0') && (keyChar <= '9')) || (keyChar == '-')) {
								cssName.Append(keyChar);
								className.Append(keyChar);
							}
							else {
								cssName.Append(cDefCssEscapeBegin + ((int)keyChar).ToString(cDefCssEscapeFormat));
								className.Append(cDefClassEscapeBegin + ((int)keyChar).ToString(cDefClassEscapeFormat) + cDefClassEscapeEnd);
							}
						}
						classNames[key] = className.ToString();
						textWriter.WriteString(cDefRuleBegin + cssName + cDefRuleMiddle + style.GetHtmlStyle(styleLanguage.BackColor) + cDefRuleEnd);
					}
				}
				textWriter.WriteEndElement();
			}

			if (exportType != HtmlExportType.InlineFragment) {
				textWriter.WriteEndElement();
				textWriter.WriteStartElement(cDefBodyBegin);
				textWriter.WriteStartElement(cDefStyleBegin);
				textWriter.WriteRaw(cDefBodyEnd);
			}

			HighlightingStyle lastHighlightingStyle = null;
			TextStream textEnumerator = this.GetTextStream(offset);
			while ((textEnumerator.Offset < offset + length) && (!textEnumerator.IsAtDocumentEnd)) {
				IToken token = textEnumerator.Token;
				char ch = textEnumerator.ReadCharacter();
				if ((lastHighlightingStyle == null) || (token.StartOffset == textEnumerator.Offset - 1)) {
					SyntaxLanguage language = token.Language;
					if (language == null) language = this.language;

					HighlightingStyle highlightingStyle = language.GetHighlightingStyle(token);
					if (!highlightingStyle.Equals(lastHighlightingStyle)) {
						if (lastHighlightingStyle != null)
							textWriter.WriteRaw(cDefStyleEnd);
						lastHighlightingStyle = highlightingStyle;
						if (exportType == HtmlExportType.ClassBased) {
							string className = (string)classNames[String.Format("{0}_{1}", language.Key, highlightingStyle.Key)];
							textWriter.WriteRaw(String.Format(cDefStyleBegin, className));
						}
						else {
							textWriter.WriteRaw(String.Format(cDefStyleBegin, highlightingStyle.GetHtmlStyle(language.BackColor)));
						}
					}
				}

				switch (ch) {
					case '\n': {
						textWriter.WriteString(cDefHardReturn);
						break;
					}
					case '\t': {
						textWriter.WriteString(new string(' ', this.tabSize));
						break;
					}
					default: {
						textWriter.WriteString(ch.ToString());
						break;
					}
				}

			}
			if (lastHighlightingStyle != null)
				textWriter.WriteRaw(cDefStyleEnd);

			// End the document
			if (exportType != HtmlExportType.InlineFragment) {
				textWriter.WriteEndElement();
				textWriter.WriteEndElement();
				textWriter.WriteEndElement();
				textWriter.WriteEndDocument();
			}

			textWriter.Flush();
			stream.Position = 0;
			StreamReader reader = new StreamReader(stream);
			string htmlCode = reader.ReadToEnd();
			stream.Close();
			switch (lineTerminator) {
				case LineTerminator.CarriageReturnNewline : {
					return htmlCode;
				}
				case LineTerminator.CarriageReturn : {
					return htmlCode.Replace(cDefHardReturn, cDefEscapedHardReturn);
				}
				default : {
					return htmlCode.Replace(cDefHardReturn, Environment.NewLine);
				}
			}
		}
		/// <summary>
		/// Gets the RTF code for the specified substring.
		/// </summary>
		/// <param name="font">The document's font.</param>
		/// <param name="offset">The text offset to initialize the substring at.</param>
		/// <param name="length">The number of characters to include in the substring.</param>
		/// <param name="lineTerminator">The line terminator type that should be used.</param>
		/// <returns>The RTF code of the specified substring.</returns>
		public string GetSubstringAsRtf(Font font, int offset, int length, LineTerminator lineTerminator) {
			const string cDefFormattingEnd = "";
			const string cDefFormattingSeparator = "";
			const string cDefColorTableEnd = "";
			StringBuilder builder = new StringBuilder();
			ArrayList colorList = new ArrayList();
			int colorIndex = 0;
			HighlightingStyle lastScheme = null;

			TextStream textEnumerator = this.GetTextStream(offset);
			while ((textEnumerator.Offset < offset + length) && (!textEnumerator.IsAtDocumentEnd)) {
				IToken token = textEnumerator.Token;
				char ch = textEnumerator.ReadCharacter();
				if ((lastScheme == null) || (token.StartOffset == textEnumerator.Offset - 1)) {
					HighlightingStyle scheme = (token.Language ?? this.Language).GetHighlightingStyle(token);
					if (!scheme.Equals(lastScheme))	{
						// End the formatting of the previous style
						if ((lastScheme != null) && ((lastScheme.Bold == DefaultableBoolean.True) || (lastScheme.Italic == DefaultableBoolean.True) ||
							((lastScheme.UnderlineStyle != HighlightingStyleLineStyle.Default) && (lastScheme.UnderlineStyle != HighlightingStyleLineStyle.None)))) {
							if (lastScheme.Bold == DefaultableBoolean.True)
								builder.Append(@"\b0");
							if (lastScheme.Italic == DefaultableBoolean.True)
								builder.Append(@"\i0");
							if ((lastScheme.UnderlineStyle != HighlightingStyleLineStyle.Default) && (lastScheme.UnderlineStyle != HighlightingStyleLineStyle.None))
								builder.Append(@"\ulnone");
							builder.Append(cDefFormattingEnd);
						}

						lastScheme = scheme;
						colorIndex = colorList.IndexOf(scheme.ForeColor) + 1;
						if (colorIndex == 0) {
							colorList.Add(scheme.ForeColor);
							colorIndex = colorList.Count;
						}
						builder.Append(@"\cf" + colorIndex);
						if (scheme.Bold == DefaultableBoolean.True)
							builder.Append(@"\b");
						if (scheme.Italic == DefaultableBoolean.True)
							builder.Append(@"\i");
						if ((scheme.UnderlineStyle != HighlightingStyleLineStyle.Default) && (scheme.UnderlineStyle != HighlightingStyleLineStyle.None))
							builder.Append(@"\ul");
						builder.Append(cDefFormattingSeparator);
					}
				}

				switch (ch) {
					case '\n': {
						builder.Append(@"\par ");
						break;
					}
					case '\\' : {
						builder.Append(@"\\");
						break;
					}
					case '{' : {
						builder.Append(@"\{");
						break;
					}
					case '}' : {
						builder.Append(@"\}");
						break;
					}
					case '|' :
						builder.Append(ch);
						break;
					default: {
						// The header declares ANSI text, so other characters go as Unicode escapes
						if (ch > 127)
							builder.Append(@"\u" + (short)ch + "?");
						else
							builder.Append(ch);
						break;
					}
				}

			}

			// End the formatting of the last style
			if ((lastScheme != null) && ((lastScheme.Bold == DefaultableBoolean.True) || (lastScheme.Italic == DefaultableBoolean.True) ||
				((lastScheme.UnderlineStyle != HighlightingStyleLineStyle.Default) && (lastScheme.UnderlineStyle != HighlightingStyleLineStyle.None)))) {
				if (lastScheme.Bold == DefaultableBoolean.True)
					builder.Append(@"\b0");
				if (lastScheme.Italic == DefaultableBoolean.True)
					builder.Append(@"\i0");
				if ((lastScheme.UnderlineStyle != HighlightingStyleLineStyle.Default) && (lastScheme.UnderlineStyle != HighlightingStyleLineStyle.None))
					builder.Append(@"\ulnone");
				builder.Append(cDefFormattingEnd);
			}

			// Create the color table
			StringBuilder colorTable = new StringBuilder();
			colorTable.Append(@"\colortbl;");
			foreach (Color color in colorList) 
				colorTable.AppendFormat(@"\red{0}\green{1}\blue{2};", color.R, color.G, color.B);
			colorTable.Append(cDefColorTableEnd);

			// Create the header
			string rtfCode = @"{\rtf1\ansi{\fonttbl\f0\fswiss " + font.FontFamily.Name + @";}" + colorTable + @"\deflang1033\pard\plain\f0\fs" + Math.Round(font.SizeInPoints) * 2 + " " + builder + @"}"; 
			switch (lineTerminator) {
				case LineTerminator.CarriageReturnNewline : {
					return rtfCode;
				}
				case LineTerminator.CarriageReturn: {
					return rtfCode.Replace(Environment.NewLine, @"\par");
				}
				default: {
					return rtfCode.Replace(Environment.NewLine, @"\par");
				}
			}
		}
		/// <summary>
		/// Gets the entire text of the document using the specified LineTerminator.
		/// </summary>
		/// <param name="lineTerminator">A LineTerminator value specifying the line terminator type.</param>
		/// <returns>The entire text of the document.</returns>
		public string GetText(LineTerminator lineTerminator) {
			const string cDefEnvironmentNewline = "\n";
			string lineTerminatorString = LineTerminatorHelper.GetLineTerminatorString(lineTerminator);
			switch (lineTerminator) {
				case LineTerminator.Newline :
					return this.textBuilder.ToString();
				default :
					return this.textBuilder.ToString().Replace(cDefEnvironmentNewline, lineTerminatorString);
			}
		}
		/// <summary>
		/// Gets the HTML code for the document.
		/// </summary>
		/// <param name="exportType">The type of HTML fragment to export.</param>
		/// <param name="lineTerminator">The line terminator type that should be used.</param>
		/// <returns>The HTML code for the document.</returns>
		public string GetTextAsHtml(HtmlExportType exportType, LineTerminator lineTerminator) => this.GetSubstringAsHtml(exportType, 0, this.Length, lineTerminator);

		/// <summary>
		/// Gets the HTML code for the document.
		/// </summary>
		/// <param name="exportType">The type of HTML fragment to export.</param>
		/// <param name="lineTerminator">The line terminator type that should be used.</param>
		/// <param name="title">The title to display in the HTML page.</param>
		/// <returns>The HTML code for the document.</returns>
		public string GetTextAsHtml(HtmlExportType exportType, LineTerminator lineTerminator, string title) => this.GetSubstringAsHtml(exportType, 0, this.Length, lineTerminator, title);

		/// <summary>
		/// Gets the RTF code for the document.
		/// </summary>
		/// <param name="font">The document's font.</param>
		/// <param name="lineTerminator">The line terminator type that should be used.</param>
		/// <returns>The RTF code for the document.</returns>
		public string GetTextAsRtf(Font font, LineTerminator lineTerminator) => this.GetSubstringAsRtf(font, 0, this.Length, lineTerminator);
		/// <summary>
		/// Gets text statistics for the document text.
		/// </summary>
		/// <returns>A <see cref="TextStatistics"/> containing text statistics for the document.</returns>
		public TextStatistics GetTextStatistics() {
			TextStatistics statistics = this.Language.TextStatistics;
			if (statistics != null)
				statistics.CalculateStatistics(this, new TextRange(0, textLength));
			return statistics;
		}
		/// <summary>
		/// Returns an enumerator object capable of enumerating a TextStream.
		/// </summary>
		/// <param name="offset">The text offset to begin enumerating text from.</param>
		/// <returns>A TextStream object capable of enumerating the text stream.</returns>
		public TextStream GetTextStream(int offset) => new TextStream(this, offset);
		/// <summary>
		/// Returns an TokenStream object capable of enumerating a TokenCollection..
		/// </summary>
		/// <param name="tokenIndex">The token index to begin enumerating tokens from.</param>
		/// <returns>A TokenStream object capable of enumerating the text stream.</returns>
		public TokenStream GetTokenStream(int tokenIndex) => new TokenStream(this.tokenCollection, tokenIndex);
		/// <summary>
		/// Returns an TokenStream object capable of enumerating a TokenCollection..
		/// </summary>
		/// <param name="token">The token to begin enumerating tokens from.</param>
		/// <returns>A TokenStream object capable of enumerating the text stream.</returns>
		public TokenStream GetTokenStream(IToken token) {
			int tokenIndex = this.tokenCollection.IndexOf(token.StartOffset);
			if (tokenIndex != -1)
				return this.GetTokenStream(tokenIndex);
			return null; 
		}
		/// <summary>
		/// Returns text for the specified token.
		/// </summary>
		/// <param name="token">The token to get the text for.</param>
		/// <returns>A string that contains the text of the specified token.</returns>
		public string GetTokenText(IToken token) {
			if (token.StartOffset >= this.Length) return "<appended token>";
			return this.GetSubstring(token.StartOffset, token.Length, LineTerminator.Newline);
		}
		/// <overloads>
		/// Gets the text range encompassing the word at a specified offset. 
		/// </overloads>
		/// <summary>
		/// Gets the text of the word at a specified offset. 
		/// </summary>
		/// <param name="offset">The text offset of the word to retrieve.</param>
		/// <returns>A string that contains the text of the word at the specified text offset.</returns>
	  public string GetWordText(int offset) => this.GetSubstring(this.GetWordTextRange(offset), LineTerminator.Newline);
		/// <summary>
		/// Gets the text range encompassing the word at a specified offset. 
		/// </summary>
		/// <param name="offset">The text offset of the word to retrieve.</param>
		/// <returns>A TextRange that encompasses the word text at the specified text offset.</returns>
	  public TextRange GetWordTextRange(int offset) {
		  int endOffset = this.Language.WordBreakFinder.FindCurrentWordEnd(this, offset);
		  int startOffset = this.Language.WordBreakFinder.FindCurrentWordStart(this, endOffset);
			
			return new TextRange(startOffset, endOffset);
    }

		/// <summary>
		/// Gets the document's Guid.
		/// </summary>
		/// <value>A <see cref="string"/> containing the document's Guid.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public string Guid => this.guid;
		
		/// <summary>
		/// Gets a value indicating whether there is any document text.
		/// </summary>
		/// <value>A <see cref="bool"/> value indicating whether the document contains any text.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public bool HasContent => this.textLength > 0;
        #region HeaderText Property
        /// <summary>
        /// Gets or sets the header text to append to the head of the document's <see cref="QuaneniaSoftware.SyntaxEditor.Document.Text"/> when building the code for the semantic parser service.
        /// </summary>
        /// <value>The header text to append.</value>
        [
        Category("Data"),
        Description("The header text to append to the start of the document's Text when building the code for the semantic parser service."),
        Editor(typeof(TextUITypeEditor), typeof(UITypeEditor)),
        DefaultValue(null)
        ]
        public string HeaderText {
            get => headerText;
            set => headerText = value;
        }
        #endregion
        #region InsertText Method

		/// <summary>
		/// Inserts a string at the specified offset within the document.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="offset">The text offset to insert the text at.</param>
		/// <param name="text">The text to insert.</param>
		/// <returns><b>true</b> if the text could be inserted; otherwise, <b>false</b>.</returns>
		public bool InsertText(DocumentModificationType type, int offset, string text) => this.InsertText(type, offset, text, DocumentModificationOptions.None);

		/// <summary>
		/// Inserts a string at the specified offset within the document.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="offset">The text offset to insert the text at.</param>
		/// <param name="text">The text to insert.</param>
		/// <param name="options">A bitwise combination of DocumentModificationOptions values.</param>
		/// <returns><b>true</b> if the text could be inserted; otherwise, <b>false</b>.</returns>
		public bool InsertText(DocumentModificationType type, int offset, string text, DocumentModificationOptions options) => this.InsertText(type, offset, text, options, null);
		/// <summary>
		/// Inserts a string at the specified offset within the document.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="offset">The text offset to insert the text at.</param>
		/// <param name="text">The text to insert.</param>
		/// <param name="options">A bitwise combination of DocumentModificationOptions values.</param>
		/// <param name="source">A WeakReference to the source of the insert action.</param>
		/// <returns><b>true</b> if the text could be inserted; otherwise, <b>false</b>.</returns>
		internal bool InsertText(DocumentModificationType type, int offset, string text, DocumentModificationOptions options, WeakReference source) => this.ModifyText(type, offset, 0, text, options, source);
		#endregion
        #region InvalidatePaint Method

		/// <summary>
		/// Performs a repaint on any views that are attached to the Document object.
		/// </summary>
		public void InvalidatePaint() => this.RaiseViewUpdate(new UserInterfaceCommandEventArgs(RefreshFlags.Paint));
		#endregion

		/// <summary>
		/// Determines whether a range of text is considered read-only.
		/// </summary>
		/// <param name="textRange">The TextRange to check.</param>
		/// <returns>
		///	<b>true</b> if the range of text is read-only; otherwise, <b>false</b>.
		/// </returns>
		public bool IsTextRangeReadOnly(TextRange textRange) {
			if (this.readOnly)
				return true;

			// Also take into account any read-only regions
			SpanIndicatorLayer readOnlyRegionsLayer = this.spanIndicatorLayerCollection[SpanIndicatorLayer.ReadOnlyRegion];
			if (readOnlyRegionsLayer != null) {
				if (readOnlyRegionsLayer.OverlapsWith(textRange.NormalizedTextRange))
					return true;
			}
			return false;
		}
		/// <summary>
		/// Gets or sets the current syntax language that the document object is initialized with.
		/// </summary>
		/// <value>A <see cref="SyntaxLanguage"/> instance that the document object is initialized with.</value>
		[
		Description("The SyntaxLanguage that is currently loaded."),
		Category("Data")
		]
		public SyntaxLanguage Language {
			get => this.language;
			set {
				if (value != null) {
					if (this.language != value) {
						this.OnSyntaxLanguageLoading(new SyntaxLanguageEventArgs(value));
						
						if (this.language != null) {
							this.language.Changed -= new SyntaxLanguageEventHandler(this.OnLanguageChanged);
						}
						this.language = value;
						
						if (this.language != null) {
							this.language.Changed += new SyntaxLanguageEventHandler(this.OnLanguageChanged);
						}

						this.SemanticParseData = null;
	          this.OnSyntaxLanguageLoaded(new SyntaxLanguageEventArgs(value));
						if (this.initialized)
							this.Reparse();
					}
				}
				else
					throw new ArgumentNullException();
			}
		}
		
		public virtual void ResetLanguage() => this.Language = SyntaxLanguage.PlainText;
		
		public virtual bool ShouldSerializeLanguage() => !(this.Language is Addons.PlainText.PlainTextSyntaxLanguage);

		/// <summary>
		/// Gets or sets additional data associated with the document's SyntaxLanguage.
		/// </summary>
		/// <value>An object containing additional user-defined data.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public object LanguageData {
      get => languageData;
	    set => languageData = value;
    }
    private object languageData;

		/// <overloads>Gets the number of characters in the document, excluding any carriage-returns but including newlines.</overloads>
		/// <summary>
		/// Gets the number of characters in the document, excluding any carriage-returns but including newlines.
		/// </summary>
		/// <value>The length of the entire document in characters, excluding carriage-returns.</value>
    [
      Category("Data"),
      Description("The number of characters in the document, excluding any carriage-returns but including newlines.")
    ]
    public int Length => this.textLength;

		[
		Category("Behavior"),
		Description("Whether lexical parsing is enabled for the document."),
		DefaultValue(true)
		]
		public bool LexicalParsingEnabled {
			get => lexicalParsingEnabled;
			set {
				if (lexicalParsingEnabled != value) {
					lexicalParsingEnabled = value;
					if (lexicalParsingEnabled) {
						// Reparse the document if this is turned on
						this.Reparse();
					}
					else {
						tokenCollection.Clear();
						
						// Clear any automatic outlining
						if (this.outlining.Mode == OutliningMode.Automatic)
							this.outlining.Clear();
						this.RaiseViewUpdate(new UserInterfaceCommandEventArgs(RefreshFlags.Layout));
					}
				}
			}
		}

		/// <summary>
		/// Gets the DocumentLineIndicatorCollection object that is associated with the document.
		/// </summary>
		/// <value>A DocumentLineIndicatorCollection object containing line indicators that are assigned to the document.</value>
		[
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public DocumentLineIndicatorCollection LineIndicators => this.lineIndicatorCollection;

		/// <summary>
		/// Gets or sets whether line modification marking is enabled.
		/// </summary>
		/// <value>
		/// <b>true</b> if line modification marking is enabled; otherwise, <b>false</b>.
		/// The default value is <b>false</b>.
		/// </value>
		[
		Description("Whether line modification marking is enabled."), 
		Category("Appearance"),
		DefaultValue(false)
		]
		public bool LineModificationMarkingEnabled {
			get => lineModificationMarkingEnabled;
			set {
				if (lineModificationMarkingEnabled != value) {
					lineModificationMarkingEnabled = value;
					this.undoRedo.ResetModificationMarks();
					this.RaiseViewUpdate(new UserInterfaceCommandEventArgs(RefreshFlags.Paint));
				}
			}
		}
    /// <summary>
    /// Gets the collection containing all the lines in the document.
    /// </summary>
    /// <value>A <see cref="DocumentLineCollection"/> containing all the lines in the document.</value>
    /// <remarks>Modification to the collection outside of the document is not recommended.</remarks>
		[
    Browsable(false),
	  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
	  public DocumentLineCollection Lines {
      get => this.lineCollection;
    }

		/// <overloads>Loads a text file into the document.</overloads>
		/// <summary>
		/// Loads a text file into the document.
		/// </summary>
		/// <param name="path">The file to be loaded.</param>
		/// <returns>The line terminator instance that the file was encoded with.</returns>
		public LineTerminator LoadFile(string path) {
			StreamReader streamReader = File.OpenText(path);
			this.Filename = path;
			string text = streamReader.ReadToEnd();
			streamReader.Close();
			this.Text = text;
			return LineTerminatorHelper.Detect(text);
		}
		/// <summary>
		/// Loads a text file into the document.
		/// </summary>
		/// <param name="path">The file to be loaded.</param>
		/// <param name="encoding">The <see cref="Encoding"/> object to use.</param>
		/// <returns>The line terminator instance that the file was encoded with.</returns>
		public LineTerminator LoadFile(string path, Encoding encoding) {
			FileStream fileStream = File.OpenRead(path);
			this.Filename = path;
			LineTerminator lineTerminator = LoadFile(fileStream, encoding);
			fileStream.Close();
			return lineTerminator;
		}
		/// <summary>
		/// Loads a text stream into the document.
		/// </summary>
		/// <param name="stream">The stream to be loaded.</param>
		/// <param name="encoding">The <see cref="Encoding"/> object to use.</param>
		/// <returns>The line terminator instance that the text was encoded with.</returns>
		public LineTerminator LoadFile(Stream stream, Encoding encoding) {
			StreamReader streamReader = new StreamReader(stream, encoding);
			string text = streamReader.ReadToEnd();
			this.Text = text;
			return LineTerminatorHelper.Detect(text);
		}
    /// <overloads>Loads language definitions into the document from an external XML file.</overloads>
    /// <summary>
    /// Loads language definitions from an external XML file.
    /// </summary>
    /// <param name="filename">The path to the file.</param>
    /// <param name="encryptionKey">The encryption key for the file.</param>
    public void LoadLanguageFromXml(string filename, int encryptionKey) => this.Language = Addons.Dynamic.DynamicSyntaxLanguage.LoadFromXml(filename, encryptionKey);
    /// <summary>
    /// Loads language definitions from an external XML file.
    /// </summary>
    /// <param name="stream">A <see cref="Stream"/> to the file.</param>
    /// <param name="encryptionKey">The encryption key for the file.</param>
    public void LoadLanguageFromXml(Stream stream, int encryptionKey) => this.Language = Addons.Dynamic.DynamicSyntaxLanguage.LoadFromXml(stream, encryptionKey);

		/// <summary>
		/// Gets or sets a value indicating whether the underlying text buffer has been modified.
		/// </summary>
		/// <value><c>true</c> if the underlying text buffer has been modified; otherwise, <c>false</c>.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public bool Modified {
			get => modified;
			set {
				if (modified != value) {
					modified = value;
					if (!modified) {
						this.lastModificationTextRange = TextRange.Deleted;
						this.undoRedo.ClearModificationState();
					}
					
					this.RaiseViewUpdate(new UserInterfaceCommandEventArgs(RefreshFlags.Paint));
					this.OnModifiedChanged(EventArgs.Empty);
				}
			}
		}

		[
		Description("Whether the control is a multiline text box control."),
		Category("Behavior"),
		DefaultValue(true)
		]
		public bool Multiline {
			get => multiline;
			set {
				if (multiline != value) {
					multiline = value;
					if (!multiline) {
						if (this.lineCollection[0].EndOffset != this.Length) {
							
							this.Text = this.lineCollection[0].Text;
						}
					}
					
					this.OnMultilineChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Converts a text offset within the document's buffer into a DocumentPosition.
		/// </summary>
		/// <param name="offset">The text offset to convert.</param>
		/// <returns>A <see cref="DocumentPosition"/> containing the document's line and character positions.</returns>
		public DocumentPosition OffsetToPosition(int offset) {
			// Check for special deleted value
			if (offset == -1) return DocumentPosition.Empty;
			// If the structures are null, return nothing
			if (this.lineCollection == null) return DocumentPosition.Empty;
			// Get smart start lines
			int startLine = this.lineCollection.IndexOf(offset);
			return new DocumentPosition(startLine, offset - this.lineCollection[startLine].StartOffset);
		}
    /// <summary>
    /// Raises the AutomaticOutliningComplete event.
    /// </summary>
    /// <param name="e">A DocumentModificationEventArgs object that contains the event data.</param>
    protected void OnAutomaticOutliningComplete(DocumentModificationEventArgs e) => this.AutomaticOutliningComplete?.Invoke(this, e);
		/// <summary>
		/// Raises the FilenameChanged event.
		/// </summary>
		/// <param name="e">An EventArgs object that contains the event data.</param>
		protected virtual void OnFilenameChanged(EventArgs e) => this.FilenameChanged?.Invoke(this, e);
		/// <summary>
		/// Raises the IndicatorAdded event.
		/// </summary>
		/// <param name="e">An IndicatorEventArgs object that contains the event data.</param>
		protected internal virtual void OnIndicatorAdded(IndicatorEventArgs e) => this.IndicatorAdded?.Invoke(this, e);
		/// <summary>
		/// Raises the IndicatorRemoved event.
		/// </summary>
		/// <param name="e">An IndicatorEventArgs object that contains the event data.</param>
		protected internal virtual void OnIndicatorRemoved(IndicatorEventArgs e) => this.IndicatorRemoved?.Invoke(this, e);
		/// <summary>
		/// Raises the IndicatorResized event.
		/// </summary>
		/// <param name="e">An IndicatorEventArgs object that contains the event data.</param>
		protected internal virtual void OnIndicatorResized(IndicatorEventArgs e) => this.IndicatorResized?.Invoke(this, e);
		/// <summary>
		/// Raises the ModifiedChanged event.
		/// </summary>
		/// <param name="e">An EventArgs object that contains the event data.</param>
		protected virtual void OnModifiedChanged(EventArgs e) => this.ModifiedChanged?.Invoke(this, e);
		/// <summary>
		/// Raises the MultilineChanged event.
		/// </summary>
		/// <param name="e">An EventArgs object that contains the event data.</param>
		protected virtual void OnMultilineChanged(EventArgs e) => this.MultilineChanged?.Invoke(this, e);
		/// <summary>
		/// Raises the OutliningModeChanged event.
		/// </summary>
		/// <param name="e">An EventArgs object that contains the event data.</param>
		protected internal virtual void OnOutliningModeChanged(EventArgs e) => this.OutliningModeChanged?.Invoke(this, e);

		/// <summary>
		/// Raises the OutliningNodeExpandedChanged event.
		/// </summary>
		/// <param name="e">An OutliningNodeEventArgs object that contains the event data.</param>
		protected internal virtual void OnOutliningNodeExpandedChanged(OutliningNodeEventArgs e) => this.OutliningNodeExpandedChanged?.Invoke(this, e);
		/// <summary>
		/// Raises the PreTextChanging event.
		/// </summary>
		/// <param name="e">A DocumentModificationEventArgs object that contains the event data.</param>
		private void OnPreTextChanging(DocumentModificationEventArgs e) => this.PreTextChanging?.Invoke(this, e);
		/// <summary>
		/// Raises the PreTextChanged event.
		/// </summary>
		/// <param name="e">A DocumentModificationEventArgs object that contains the event data.</param>
		private void OnPreTextChanged(DocumentModificationEventArgs e) => this.PreTextChanged?.Invoke(this, e);
		/// <summary>
		/// Raises the SemanticParseDataChanged event.
		/// </summary>
		/// <param name="e">An EventArgs object that contains the event data.</param>
		protected virtual void OnSemanticParseDataChanged(EventArgs e) => this.SemanticParseDataChanged?.Invoke(this, e);
		/// <summary>
		/// Raises the SyntaxLanguageChanged event.
		/// </summary>
		/// <param name="e">A SyntaxLanguageEventArgs object that contains the event data.</param>
		protected virtual void OnSyntaxLanguageChanged(SyntaxLanguageEventArgs e) => this.SyntaxLanguageChanged?.Invoke(this, e);
		/// <summary>
		/// Raises the SyntaxLanguageLoaded event.
		/// </summary>
		/// <param name="e">A SyntaxLanguageEventArgs object that contains the event data.</param>
		protected virtual void OnSyntaxLanguageLoaded(SyntaxLanguageEventArgs e) => this.SyntaxLanguageLoaded?.Invoke(this, e);
		/// <summary>
		/// Raises the SyntaxLanguageLoading event.
		/// </summary>
		/// <param name="e">A SyntaxLanguageEventArgs object that contains the event data.</param>
		protected virtual void OnSyntaxLanguageLoading(SyntaxLanguageEventArgs e) => this.SyntaxLanguageLoading?.Invoke(this, e);
		/// <summary>
		/// Raises the TextChanged event.
		/// </summary>
		/// <param name="e">A DocumentModificationEventArgs object that contains the event data.</param>
		protected virtual void OnTextChanged(DocumentModificationEventArgs e) => this.TextChanged?.Invoke(this, e);
		/// <summary>
		/// Raises the TextChanging event.
		/// </summary>
		/// <param name="e">A DocumentModificationEventArgs object that contains the event data.</param>
		protected virtual void OnTextChanging(DocumentModificationEventArgs e) => this.TextChanging?.Invoke(this, e);

		/// <summary>
		/// Raises the UndoRedoStateChanged event.
		/// </summary>
		/// <param name="e">A UndoRedoStateChangedEventArgs object that contains the event data.</param>
		protected internal virtual void OnUndoRedoStateChanged(UndoRedoStateChangedEventArgs e) => this.UndoRedoStateChanged?.Invoke(this, e);

    /// <summary>
    /// Gets the Outlining object associated with the document.
    /// </summary>
    /// <value>An Outlining object containing the information that describes the document's current outlining state.</value>
		[
		Category("Data"),
		Description("An object that manages the outlining of the document."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
    public Outlining Outlining {
      get => this.outlining;
    }

		/// <summary>
		/// Converts the specified DocumentPosition into the corresponding text offset in the document's buffer.
		/// </summary>
		/// <param name="position">The DocumentPosition to convert.</param>
		/// <returns>An integer containing the corresponding text offset.</returns>
		public int PositionToOffset(DocumentPosition position) {
			// Check for special deleted value
			if (position.IsEmpty) return -1;
			// If the structures are null, return nothing
			if (this.lineCollection == null) return -1;
			// Return line based offset
			DocumentLine line = this.lineCollection[position.Line];
			return line.StartOffset + Math.Min(position.Character, line.Length);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the document is read-only.
		/// </summary>
		/// <value>
		/// <b>true</b> if the document is read-only; otherwise, <b>false</b>.
		/// The default value is <b>false</b>.
		/// </value>
		[
		Description("Controls whether text in the document can be changed."), 
		DefaultValue(false),
		Category("Behavior")
		]
		public bool ReadOnly {
			get => this.readOnly;
			set {
				if (this.readOnly != value) {
					this.readOnly = value;
					this.RaiseViewUpdate(new UserInterfaceCommandEventArgs(RefreshFlags.Paint));
				}
			}
		}
		/// <summary>
		/// Reparses the document.
		/// </summary>
		public void Reparse() {
			// Invalidate entire text		
			TextRange fullTextRange = new TextRange(0, this.textLength);

			// Clear all tokens
			tokenCollection.Clear();
			
			if (this.ParsingSuspended) {
				
				// Simply mark parsing as incomplete
				this.currentParseTextRange = fullTextRange;
			}
			else if (this.lexicalParsingEnabled) {
				// Reparse the full document
				this.Language.PerformLexicalParse(this, fullTextRange, this.tokenCollection);
			}

			// Cause recalculation of lines
			this.RaiseViewUpdate(new UserInterfaceCommandEventArgs(RefreshFlags.Layout));

			if (this.semanticParsingEnabled) {
				if (!this.ParsingSuspended) {
					// Perform semantic parse
					this.Language.PerformSemanticParse(this, fullTextRange, SemanticParseFlags.ProgrammaticTextReplacement);
					this.PerformAutomaticOutlining(fullTextRange, AutomaticOutliningBehavior.PostSemanticParse, null, true);
				}
			}
			else {
				// Clear any automatic outlining
				if (this.outlining.Mode == OutliningMode.Automatic) {
					this.outlining.Clear();
				}
			}

			this.RaiseViewUpdate(new UserInterfaceCommandEventArgs(RefreshFlags.All));

		}
		/// <summary>
		/// Replaces a range of text.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="textRange">The TextRange of text to replace.</param>
		/// <param name="text">The text to insert.</param>
		/// <returns><b>true</b> if the text could be replaced; otherwise, <b>false</b>.</returns>
		public bool ReplaceText(DocumentModificationType type, TextRange textRange, string text) => this.ReplaceText(type, textRange.FirstOffset, textRange.AbsoluteLength, text);
		/// <summary>
		/// Replaces a range of text.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="textRange">The TextRange of text to replace.</param>
		/// <param name="text">The text to insert.</param>
		/// <param name="options">A bitwise combination of DocumentModificationOptions values.</param>
		/// <returns><b>true</b> if the text could be replaced; otherwise, <b>false</b>.</returns>
		public bool ReplaceText(DocumentModificationType type, TextRange textRange, string text, DocumentModificationOptions options) => this.ReplaceText(type, textRange.FirstOffset, textRange.AbsoluteLength, text, options);
		/// <summary>
		/// Replaces a range of text.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="offset">The text offset to initialize the range to replace.</param>
		/// <param name="length">The number of characters to replace.</param>
		/// <param name="text">The text to insert.</param>
		/// <returns><b>true</b> if the text could be replaced; otherwise, <b>false</b>.</returns>
		public bool ReplaceText(DocumentModificationType type, int offset, int length, string text) => this.ReplaceText(type, offset, length, text, DocumentModificationOptions.None);
		/// <summary>
		/// Replaces a range of text.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="offset">The text offset to initialize the range to replace.</param>
		/// <param name="length">The number of characters to replace.</param>
		/// <param name="text">The text to insert.</param>
		/// <param name="options">A bitwise combination of DocumentModificationOptions values.</param>
		/// <returns><b>true</b> if the text could be replaced; otherwise, <b>false</b>.</returns>
		public bool ReplaceText(DocumentModificationType type, int offset, int length, string text, DocumentModificationOptions options) => this.ReplaceText(type, offset, length, text, options, null);
		/// <summary>
		/// Replaces a range of text.
		/// </summary>
		/// <param name="type">The DocumentModificationType that is causing the text modification.</param>
		/// <param name="offset">The text offset to initialize the range to replace.</param>
		/// <param name="length">The number of characters to replace.</param>
		/// <param name="text">The text to insert.</param>
		/// <param name="options">A bitwise combination of DocumentModificationOptions values.</param>
		/// <param name="source">A WeakReference to the source of the replace action.</param>
		/// <returns><b>true</b> if the text could be replaced; otherwise, <b>false</b>.</returns>
		internal bool ReplaceText(DocumentModificationType type, int offset, int length, string text, DocumentModificationOptions options, WeakReference source) => this.ModifyText(type, offset, length, text, options, source);
		/// <summary>
		/// Saves the entire document into a text file.
		/// </summary>
		/// <param name="path">The file to be saved.</param>
		/// <param name="lineTerminator">The LineTerminator type to use when exporting the document.</param>
		public void SaveFile(string path, LineTerminator lineTerminator) {
			StreamWriter streamWriter = File.CreateText(path);
			streamWriter.Write(this.GetText(lineTerminator));
			streamWriter.Flush();
			streamWriter.Close();
		}
		/// <summary>
		/// Saves the entire document into a text file.
		/// </summary>
		/// <param name="path">The file to be saved.</param>
		/// <param name="encoding">The <see cref="Encoding"/> object to use.</param>
		/// <param name="lineTerminator">The LineTerminator type to use when exporting the document.</param>
		public void SaveFile(string path, Encoding encoding, LineTerminator lineTerminator) {
			FileStream fileStream = File.Create(path);
			this.SaveFile(fileStream, encoding, lineTerminator);
			fileStream.Close();
		}
		/// <summary>
		/// Saves the entire document into a text stream.
		/// </summary>
		/// <param name="stream">The stream to be saved.</param>
		/// <param name="encoding">The <see cref="Encoding"/> object to use.</param>
		/// <param name="lineTerminator">The LineTerminator type to use when exporting the document.</param>
		public void SaveFile(Stream stream, Encoding encoding, LineTerminator lineTerminator) {
			StreamWriter streamWriter = new StreamWriter(stream, encoding);
			streamWriter.Write(this.GetText(lineTerminator));
			streamWriter.Flush();
		}

		/// <summary>
		/// Saves the entire document into an HTML file.
		/// </summary>
		/// <param name="path">The file to be saved.</param>
		/// <param name="exportType">The type of HTML fragment to export the file as.</param>
		/// <param name="lineTerminator">The LineTerminator type to use when exporting the document.</param>
		public void SaveFileAsHtml(string path, HtmlExportType exportType, LineTerminator lineTerminator) => this.SaveFileAsHtml(path, exportType, lineTerminator, null);
		/// <summary>
		/// Saves the entire document into an HTML file.
		/// </summary>
		/// <param name="path">The file to be saved.</param>
		/// <param name="exportType">The type of HTML fragment to export the file as.</param>
		/// <param name="lineTerminator">The LineTerminator type to use when exporting the document.</param>
		/// <param name="title">The title to display in the HTML page.</param>
		public void SaveFileAsHtml(string path, HtmlExportType exportType, LineTerminator lineTerminator, string title) {
			StreamWriter textWriter = File.CreateText(path);
			textWriter.Write(this.GetTextAsHtml(exportType, lineTerminator, title));
			textWriter.Flush();
			textWriter.Close();
		}
		/// <summary>
		/// Saves the entire document into an RTF file.
		/// </summary>
		/// <param name="path">The file to be saved.</param>
		/// <param name="font">The document font.</param>
		/// <param name="lineTerminator">The LineTerminator type to use when exporting the document.</param>
		public void SaveFileAsRtf(string path, Font font, LineTerminator lineTerminator) {
			StreamWriter textWriter = File.CreateText(path);
			textWriter.Write(this.GetTextAsRtf(font, lineTerminator));
			textWriter.Flush();
			textWriter.Close();
		}
		
    /// <summary>
    /// Saves language definitions into an external XML file.
    /// </summary>
    /// <param name="path">The path to the file.</param>
    /// <param name="encryptionKey">The encryption key to use when encrypting the file contents.</param>
    public void SaveLanguageToXml(string path, int encryptionKey) {
      if (this.language is Addons.Dynamic.DynamicSyntaxLanguage) {
        ((Addons.Dynamic.DynamicSyntaxLanguage) this.language).SaveToXml(path, encryptionKey);
      }
      else throw new ApplicationException("");
    }
    /// <summary>
    /// Saves language definitions into an external XML file.
    /// </summary>
    /// <param name="stream">A <see cref="Stream"/> to the file.</param>
    /// <param name="encryptionKey">The encryption key to use when encrypting the file contents.</param>
    public void SaveLanguageToXml(Stream stream, int encryptionKey) {
      if (this.language is Addons.Dynamic.DynamicSyntaxLanguage) {
        ((Addons.Dynamic.DynamicSyntaxLanguage) this.language).SaveToXml(stream, encryptionKey);
      }
      else throw new ApplicationException("");
    }
		/// <summary>
		/// Gets or sets language specific semantic information for the document.
		/// </summary>
		/// <value>A <see cref="ISemanticParseData"/> instance containing the language specific information.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public ISemanticParseData SemanticParseData {
			get => this.semanticParseData; 
			set => this.SetSemanticParseData(value, new TextRange(0, this.Length), false, null);
		}

    /// <summary>
    /// Gets or sets a value indicating whether a language's semantic parsing is used on the document.
    /// </summary>
    /// <value><c>true</c> if language semantic parsing is used on the document; otherwise, <c>false</c>.</value>
    [
		Description("Whether semantic parsing is enabled for the document."),
		Category("Behavior"),
		DefaultValue(true)
		]
		public bool SemanticParsingEnabled {
			get => semanticParsingEnabled;
			set {
				if (semanticParsingEnabled != value) {
					semanticParsingEnabled = value;
					if (semanticParsingEnabled) {
						// Reparse the document if this is turned on
						this.Reparse();
					}
					else {
						// Clear any semantic parse data
						this.SemanticParseData = null;
					}
				}
			}
		}

    /// <summary>
    /// Gets the collection of SpanIndicatorLayer objects associated with the document.
    /// </summary>
    /// <value>A SpanIndicatorLayerCollection containing the document's span indicator layers.</value>
    /// <remarks>This property should not be modified by code that is unaware of the consequences of span indicators.</remarks>
		[
    Browsable(false),
	  DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
	  public SpanIndicatorLayerCollection SpanIndicatorLayers => this.spanIndicatorLayerCollection;

    /// <summary>
    /// Gets an Object that provides synchronized access to the Document class.
    /// </summary>
    /// <value>An Object that provides synchronized access to the Document class.</value>
    /// <remarks>When modifying (removing or adding) elements from the document, synchronize the 
    /// the document with SyncRoot first.</remarks>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public object SyncRoot => syncRoot;

		[
				Category("Appearance"),
				Description("The distance in spaces between tab stops."),
			DefaultValue(4)
		]
		public int TabSize {
			get => tabSize;
			set {
				if (value < 1) {
					throw new ArgumentOutOfRangeException("");
				}
				if (tabSize != value) {
					tabSize = value;
					this.RaiseViewUpdate(new UserInterfaceCommandEventArgs(RefreshFlags.Layout));
				}
			}
		}
		/// <summary>
		/// Gets or sets additional data associated with the object.
		/// </summary>
		/// <value>An Object containing the data to be associated with the object.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public object Tag {
			get => tag;
			set => tag = value;
		}
        #region Text Property
        /// <summary>
        /// Gets or sets the entire text of the document using <see cref="LineTerminator.CarriageReturnNewline"/>.
        /// </summary>
        /// <value>The entire text of the document using <see cref="LineTerminator.CarriageReturnNewline"/>.</value>
        [
        Category("Data"),
        Description("The entire text of the document using LineTerminator.CarriageReturnNewline for line ends."),
        Editor(typeof(TextUITypeEditor), typeof(UITypeEditor)),
        DefaultValue("")
        ]
        public string Text {
            get => this.GetText(LineTerminator.CarriageReturnNewline);
            set {
                // Clear any pending requests
                SemanticParserService.RemovePendingRequests(SemanticParserServiceRequest.GetParseHashKey(this, this));
	            
                this.guid = System.Guid.NewGuid().ToString();

				if (value == null) value = string.Empty;
                DocumentModification modification = new DocumentModification(
                    this, 
                    DocumentModificationType.Typing, 
                    0, 
                    this.GetText(LineTerminator.Newline), 
                    value, 
                    DocumentModificationFlags.ProgrammaticTextReplacement);
                this.PerformModification(modification, false);
            }
        }
        #endregion
        #region Indexer

		/// <summary>
		/// Returns the character at the specified index.
		/// </summary>
		/// <value>The character at the specified index.</value>
		/// <remarks>Carriage-returns are not exposed by this indexer and all newlines are represented by the single newline character regardless of the underlying storage.</remarks>
		[System.Runtime.CompilerServices.IndexerName("Characters")]
		public char this[int index] {
			get {
				if (index >= this.textLength) return (char)0;
				return this.textBuilder[index];
			}
		}
		#endregion
        #region Tokens Property
        /// <summary>
        /// Returns the collection of tokens associated with the document.
        /// </summary>
        /// <value>The collection of tokens associated with the document.</value>
        [
      Browsable(false),
      DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public TokenCollection Tokens => tokenCollection;
        #endregion
		/// <summary>
		/// Trims all trailing whitespace in the document.
		/// </summary>
		/// <returns><b>true</b> if any lines are trimmed; otherwise, <b>false</b>.</returns>
		public bool TrimTrailingWhitespace() {
			string text = this.GetText(LineTerminator.Newline);
			if (!LineTerminatorHelper.TrimTrailingWhitespace(ref text))
				return false;
			
			this.ReplaceText(DocumentModificationType.TrimTrailingWhitespace, new TextRange(0, this.Length), text);
			return true;
		}
		/// <summary>
		/// Trims all trailing whitespace in the document within the specified range.
		/// </summary>
		/// <returns><b>true</b> if any lines are trimmed; otherwise, <b>false</b>.</returns>
		public bool TrimTrailingWhitespace(TextRange textRange) {
			string text = this.GetSubstring(textRange, LineTerminator.Newline);
			if (!LineTerminatorHelper.TrimTrailingWhitespace(ref text))
				return false;
			
			this.ReplaceText(DocumentModificationType.TrimTrailingWhitespace, textRange, text);
			return true;
		}
    /// <summary>
    /// Returns the instance of the UndoRedo class associated with the document.
    /// </summary>
    /// <value>An UndoRedo instance associated with the document.</value>
	  [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public UndoRedo UndoRedo => this.undoRedo;
		#endregion
	}
}
