#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Describes a change of the text of a <see cref="Document"/>: the text deleted and the text inserted at an offset.
	/// </summary>
	public class DocumentModification {

		/// <summary>
		/// The marker in IntelliPrompt auto-complete text that stands for the member name.
		/// </summary>
		public const string MemberMarker = "%MEMBER%";

		private Document document;
		private DocumentModificationType type;
		private int startOffset;
		private string deletedText;
		private string insertedText;
		private DocumentModificationFlags flags;
		private WeakReference source;
		private TextRange selectionRange = TextRange.Deleted;

		/// <summary>
		/// Initializes a new instance of the <c>DocumentModification</c> class.
		/// </summary>
		/// <param name="document">The document that is modified.</param>
		/// <param name="type">The kind of action that causes the modification.</param>
		/// <param name="offset">The offset at which text is deleted and inserted.</param>
		/// <param name="deletedText">The text that is deleted.</param>
		/// <param name="insertedText">The text that is inserted; its line terminators become newlines.</param>
		/// <param name="flags">Flags that describe the modification.</param>
		public DocumentModification(Document document, DocumentModificationType type, int offset, string deletedText, string insertedText, DocumentModificationFlags flags) {
			this.document = document;
			this.type = type;
			this.startOffset = offset;
			this.deletedText = deletedText ?? String.Empty;
			this.InsertedText = insertedText;
			this.flags = flags;
		}

		/// <summary>Gets the end offset of the deleted text before the modification.</summary>
		public int DeletedEndOffset => startOffset + deletedText.Length;

		/// <summary>Gets the text that is deleted.</summary>
		public string DeletedText => deletedText;

		/// <summary>Gets the document that is modified.</summary>
		public Document Document => document;

		/// <summary>Gets the flags that describe the modification.</summary>
		public DocumentModificationFlags Flags => flags;

		/// <summary>
		/// Determines whether the specified flag is set.
		/// </summary>
		/// <param name="flag">The flag to check.</param>
		/// <returns><c>true</c> if the flag is set; otherwise, <c>false</c>.</returns>
		public bool HasFlag(DocumentModificationFlags flag) => (flags & flag) == flag;

		/// <summary>Gets the end offset of the inserted text after the modification.</summary>
		public int InsertedEndOffset => startOffset + insertedText.Length;

		/// <summary>Gets the text that is inserted, with newline line terminators.</summary>
		public string InsertedText {
			get => insertedText;
			internal set => insertedText = (value ?? String.Empty).Replace("\r\n", "\n").Replace('\r', '\n');
		}

		/// <summary>Gets or sets whether the modification joins the last undo step.</summary>
		internal bool JoinsLastUndoStep { get; set; }

		/// <summary>Gets the change of the document length.</summary>
		public int LengthDelta => insertedText.Length - deletedText.Length;

		/// <summary>Gets the change of the line count.</summary>
		public int LinesDelta => CountLines(insertedText) - CountLines(deletedText);

		/// <summary>Gets or sets the selection that the modification leaves, if any.</summary>
		public TextRange SelectionRange {
			get => selectionRange;
			set => selectionRange = value;
		}

		/// <summary>Gets or sets a weak reference to the object that made the modification.</summary>
		public WeakReference Source {
			get => source;
			set => source = value;
		}

		/// <summary>Gets the offset at which text is deleted and inserted.</summary>
		public int StartOffset => startOffset;

		/// <summary>Gets the kind of action that causes the modification.</summary>
		public DocumentModificationType Type => type;

		/// <summary>
		/// Adds a flag to the modification.
		/// </summary>
		/// <param name="flag">The flag to add.</param>
		internal void AddFlag(DocumentModificationFlags flag) => flags |= flag;

		/// <summary>
		/// Returns where an offset moves with the modification: one before the start offset, or at it with
		/// <paramref name="staysAtStart"/>, stays; one inside the deleted text goes to the start offset; one at or past the
		/// end of the deleted text shifts by the length delta.
		/// </summary>
		internal int MoveOffset(int offset, bool staysAtStart) =>
			((offset < startOffset) || ((staysAtStart) && (offset == startOffset))) ? offset : ((offset >= this.DeletedEndOffset) ? offset + this.LengthDelta : startOffset);

		/// <summary>
		/// Returns the modification that reverses this one.
		/// </summary>
		/// <returns>A modification that deletes the inserted text and inserts the deleted text.</returns>
		internal DocumentModification CreateReverse() => new DocumentModification(document, type, startOffset, insertedText, deletedText, flags & DocumentModificationFlags.RetainSelection);

		private static int CountLines(string text) {
			int count = 0;
			foreach (char ch in text)
				if (ch == '\n') count++;
			return count;
		}

	}
}
