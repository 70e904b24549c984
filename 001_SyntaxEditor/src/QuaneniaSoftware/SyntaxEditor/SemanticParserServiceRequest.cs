#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a request for a semantic parse of a document, queued on the <see cref="SemanticParserService"/>.
	/// </summary>
	public class SemanticParserServiceRequest {

		private SyntaxLanguage language;
		private Document document;
		private TextRange parseTextRange;
		private SemanticParseFlags flags;
		private ISemanticParseDataTarget target;
		private string parseHashKey;
		private string sourceText;
		private ISemanticParseData semanticParseData;
		private object syncRoot = new object();

		/// <summary>
		/// Initializes a new instance of the <c>SemanticParserServiceRequest</c> class; the text to parse is taken
		/// now: the header text, the document text and the footer text.
		/// </summary>
		/// <param name="language">The language whose semantic parser runs.</param>
		/// <param name="document">The document to parse.</param>
		/// <param name="parseTextRange">The range whose text changed.</param>
		/// <param name="flags">Flags for the parse.</param>
		/// <param name="target">The target that receives the result.</param>
		public SemanticParserServiceRequest(SyntaxLanguage language, Document document, TextRange parseTextRange, SemanticParseFlags flags, ISemanticParseDataTarget target) {
			this.language = language;
			this.document = document;
			this.parseTextRange = parseTextRange;
			this.flags = flags;
			this.target = target;
			this.parseHashKey = GetParseHashKey(document, target);
			this.sourceText = document.HeaderText + document.GetText(LineTerminator.Newline) + document.FooterText;
		}

		/// <summary>Gets the document to parse.</summary>
		public Document Document => document;

		/// <summary>Gets the flags for the parse.</summary>
		public SemanticParseFlags Flags => flags;

		/// <summary>
		/// Returns the key that identifies the requests for a document and target; a new request replaces a pending
		/// one with the same key.
		/// </summary>
		/// <param name="document">The document.</param>
		/// <param name="target">The target.</param>
		/// <returns>The key.</returns>
		public static string GetParseHashKey(Document document, ISemanticParseDataTarget target) => document.Guid + ":" + target.GetHashCode();

		/// <summary>Gets the language whose semantic parser runs.</summary>
		public SyntaxLanguage Language => language;

		/// <summary>Gets the key that identifies the requests for the document and target.</summary>
		public string ParseHashKey => parseHashKey;

		/// <summary>Gets the range whose text changed.</summary>
		public TextRange ParseTextRange => parseTextRange;

		/// <summary>Gets or sets the result of the parse.</summary>
		public ISemanticParseData SemanticParseData {
			get => semanticParseData;
			set => semanticParseData = value;
		}

		/// <summary>Gets the text to parse: the header text, the document text with newlines, and the footer text.</summary>
		public string SourceText => sourceText;

		/// <summary>Gets an object that is pulsed when the result is set on the target.</summary>
		public object SyncRoot => syncRoot;

		/// <summary>Gets the target that receives the result.</summary>
		public ISemanticParseDataTarget Target => target;

	}
}
