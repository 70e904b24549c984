#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.PasteDragDropSource

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the source which initiated the <see cref="SyntaxEditor.PasteDragDrop">SyntaxEditor.PasteDragDrop</see> event.
	/// </summary>
	public enum PasteDragDropSource {

		/// <summary>Initiated by a CanPaste call.</summary>
		CanPaste,
		/// <summary>Initiated by a paste.</summary>
		Paste,
		/// <summary>Initiated when a paste is completed.</summary>
		PasteComplete,
		/// <summary>Initiated on drag enter.</summary>
		DragEnter,
		/// <summary>Initiated during a drag drop.</summary>
		DragDrop

	}
}

#endregion
