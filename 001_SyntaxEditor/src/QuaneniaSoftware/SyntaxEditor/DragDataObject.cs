using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Records the document and range that text dragged out of a <see cref="SyntaxEditor"/> came from, so a drop back into
	/// the same document can move it.
	/// </summary>
	[Serializable]
	internal class DragDataObject {
		private string documentGuid;
		private EditPositionRange editPositionRange;
		private TextRange textRange;

		/// <summary>
		/// Initializes a new instance of the <c>DragDataObject</c> class.
		/// </summary>
		/// <param name="documentGuid">The <see cref="Document.Guid"/> of the source document.</param>
		/// <param name="editPositionRange">The dragged range as edit positions.</param>
		/// <param name="textRange">The dragged range as offsets.</param>
		internal DragDataObject(string documentGuid, EditPositionRange editPositionRange, TextRange textRange) {
			this.documentGuid = documentGuid;
			this.editPositionRange = editPositionRange;
			this.textRange = textRange;
		}

		/// <summary>
		/// Returns the <see cref="Document.Guid"/> of the source document.
		/// </summary>
		internal string GetDocumentGuid() {
			return documentGuid;
		}

		/// <summary>
		/// Returns the dragged range as offsets.
		/// </summary>
		internal TextRange GetTextRange() {
			return textRange;
		}
	}
}
