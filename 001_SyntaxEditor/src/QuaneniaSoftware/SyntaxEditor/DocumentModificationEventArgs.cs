#region Imports

using System;
using System.ComponentModel;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides data for the events that concern a document modification.
	/// </summary>
	public class DocumentModificationEventArgs : CancelEventArgs {

		private Document document;
		private DocumentModification modification;
		private TextRange dirtyTextRange = TextRange.Deleted;
		private bool isProgrammaticTextReplacement;

		/// <summary>
		/// Initializes a new instance of the <c>DocumentModificationEventArgs</c> class.
		/// </summary>
		/// <param name="document">The document that is modified.</param>
		/// <param name="modification">The modification, or <c>null</c>.</param>
		public DocumentModificationEventArgs(Document document, DocumentModification modification) {
			this.document = document;
			this.modification = modification;
		}

		/// <summary>Gets or sets the range of text whose tokens or outlining changed.</summary>
		public TextRange DirtyTextRange {
			get => dirtyTextRange;
			set => dirtyTextRange = value;
		}

		/// <summary>Gets the document that is modified.</summary>
		public Document Document => document;

		/// <summary>Gets or sets whether the modification replaces the whole text by code.</summary>
		public bool IsProgrammaticTextReplacement {
			get => isProgrammaticTextReplacement;
			set => isProgrammaticTextReplacement = value;
		}

		/// <summary>Gets the modification.</summary>
		public DocumentModification Modification => modification;

	}

	/// <summary>
	/// Represents the method that handles an event concerning a document modification.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
	public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);

}
