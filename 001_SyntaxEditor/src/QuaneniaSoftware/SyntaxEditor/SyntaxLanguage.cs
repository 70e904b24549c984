#region Imports

using System;
using System.Drawing;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the base of the languages that lex, parse and highlight the text of a <see cref="Document"/>.
	/// </summary>
	public abstract partial class SyntaxLanguage {

		private static SyntaxLanguage plainText;

		private string key;
		private Color backColor = Color.Empty;
		private AutomaticOutliningBehavior automaticOutliningBehavior = AutomaticOutliningBehavior.None;
		private HighlightingStyle defaultHighlightingStyle = new HighlightingStyle("DefaultStyle", null, Color.Black, Color.Empty);
		private HighlightingStyleCollection highlightingStyles = new HighlightingStyleCollection();
		private WordBreakFinder wordBreakFinder = new WordBreakFinder();
		private TriggerCollection triggers = new TriggerCollection();

		/// <summary>
		/// Initializes a new instance of the <c>SyntaxLanguage</c> class.
		/// </summary>
		/// <param name="key">The key of the language.</param>
		protected SyntaxLanguage(string key) {
			this.key = key;
			highlightingStyles.Add(defaultHighlightingStyle);
		}

		/// <summary>
		/// Occurs after settings of the language are changed.
		/// </summary>
		public event SyntaxLanguageEventHandler Changed;

		/// <summary>Gets or sets when the language performs automatic outlining.</summary>
		public AutomaticOutliningBehavior AutomaticOutliningBehavior {
			get => automaticOutliningBehavior;
			set => automaticOutliningBehavior = value;
		}

		/// <summary>Gets or sets the background color of the text.</summary>
		public Color BackColor {
			get => backColor;
			set {
				backColor = value;
				this.OnChanged();
			}
		}

		/// <summary>
		/// Returns the language and the languages nested in it.
		/// </summary>
		/// <param name="language">The root language.</param>
		/// <returns>The languages.</returns>
		public static SyntaxLanguage[] GetLanguageCollection(SyntaxLanguage language) => new SyntaxLanguage[] { language };

		/// <summary>
		/// Returns the highlighting style of a token.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <returns>The style of the token, or the default style of the language.</returns>
		public virtual HighlightingStyle GetHighlightingStyle(IToken token) => token.HighlightingStyle ?? defaultHighlightingStyle;

		/// <summary>Gets the highlighting styles of the language; the first is its default style.</summary>
		public HighlightingStyleCollection HighlightingStyles => highlightingStyles;

		/// <summary>Gets the key of the language.</summary>
		public string Key => key;

		/// <summary>
		/// Raises the <see cref="Changed"/> event.
		/// </summary>
		protected virtual void OnChanged() => this.Changed?.Invoke(this, new SyntaxLanguageEventArgs(this));

		/// <summary>
		/// Called after automatic outlining was performed on a document.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="e">The event data.</param>
		public virtual void OnDocumentAutomaticOutliningComplete(Document document, DocumentModificationEventArgs e) {}

		/// <summary>
		/// Called after the file name of a document changed.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="e">The event data.</param>
		public virtual void OnDocumentFilenameChanged(Document document, EventArgs e) {}

		/// <summary>
		/// Called before the file name of a document changes.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="e">The event data.</param>
		public virtual void OnDocumentFilenameChanging(Document document, EventArgs e) {}

		/// <summary>
		/// Called after the semantic parse data of a document changed.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="e">The event data.</param>
		public virtual void OnSemanticParseDataChanged(Document document, EventArgs e) {}

		/// <summary>
		/// Updates the automatic outlining of a document.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parseTextRange">The range that was parsed.</param>
		/// <returns>The range whose outlining changed, or <see cref="TextRange.Deleted"/>.</returns>
		public virtual TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange) => TextRange.Deleted;

		/// <summary>
		/// Lexes the text around a range of a document into tokens.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parseTextRange">The range whose text changed.</param>
		/// <param name="target">The target that receives the tokens.</param>
		/// <returns>The range whose tokens changed.</returns>
		public abstract TextRange PerformLexicalParse(Document document, TextRange parseTextRange, ILexicalParseTarget target);

		/// <summary>
		/// Requests a semantic parse of a document; a language with a semantic parser queues a
		/// <see cref="SemanticParserServiceRequest"/> on the <see cref="SemanticParserService"/>.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="parseTextRange">The range whose text changed.</param>
		/// <param name="flags">Flags for the parse.</param>
		public virtual void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags) {}

		/// <summary>
		/// Performs a semantic parse for a request on the thread of the <see cref="SemanticParserService"/>, and
		/// stores the result in <see cref="SemanticParserServiceRequest.SemanticParseData"/>.
		/// </summary>
		/// <param name="request">The request.</param>
		public virtual void PerformSemanticParse(SemanticParserServiceRequest request) {}

		/// <summary>Gets the plain text language.</summary>
		public static SyntaxLanguage PlainText => plainText ?? (plainText = new Addons.PlainText.PlainTextSyntaxLanguage());

		/// <summary>Gets an object that calculates text statistics for the language.</summary>
		public virtual TextStatistics TextStatistics => new TextStatistics();

		/// <summary>Gets the triggers of the language.</summary>
		public TriggerCollection Triggers => triggers;

		/// <summary>Gets or sets the object that finds the word breaks of the language.</summary>
		public WordBreakFinder WordBreakFinder {
			get => wordBreakFinder;
			set => wordBreakFinder = value;
		}

	}
}
