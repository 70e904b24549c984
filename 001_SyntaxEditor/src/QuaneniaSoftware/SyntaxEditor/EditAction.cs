#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents an edit that the editor applies to a document: the text of a range replaced by other text.
	/// </summary>
	public class EditAction {

		private DocumentModificationType type;
		private int offset;
		private int length;
		private string text;

		/// <summary>
		/// Initializes a new instance of the <c>EditAction</c> class.
		/// </summary>
		/// <param name="type">The kind of action.</param>
		/// <param name="offset">The offset of the range to replace.</param>
		/// <param name="length">The length of the range to replace.</param>
		/// <param name="text">The text to insert.</param>
		public EditAction(DocumentModificationType type, int offset, int length, string text) {
			this.type = type;
			this.offset = offset;
			this.length = length;
			this.text = text ?? String.Empty;
		}

		/// <summary>Gets the length of the range to replace.</summary>
		public int Length => length;

		/// <summary>Gets the offset of the range to replace.</summary>
		public int Offset => offset;

		/// <summary>Gets the text to insert.</summary>
		public string Text => text;

		/// <summary>
		/// Returns a copy of the information that describes the action.
		/// </summary>
		/// <returns>The copy.</returns>
		internal EditAction CloneModificationInformation() => (EditAction)this.MemberwiseClone();

		/// <summary>
		/// Creates the modification that performs the action.
		/// </summary>
		/// <param name="document">The document to modify.</param>
		/// <param name="delayUndoGroupingCheck">Whether the modification joins the last undo step instead of being checked for grouping.</param>
		/// <returns>The modification.</returns>
		internal DocumentModification CreateModification(Document document, bool delayUndoGroupingCheck) {
			DocumentModification modification = new DocumentModification(document, type, offset, document.GetSubstring(offset, length, LineTerminator.Newline), text, DocumentModificationFlags.None);
			modification.JoinsLastUndoStep = delayUndoGroupingCheck;
			return modification;
		}

	}
}
