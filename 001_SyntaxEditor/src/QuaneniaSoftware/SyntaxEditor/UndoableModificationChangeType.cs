#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.UndoableModificationChangeType

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Indicates the type of change that occurred to the undoable modification state.
	/// </summary>
	public enum UndoableModificationChangeType {

		/// <summary>No change occurred.</summary>
		None,

		/// <summary>The editor state changed to a state where there are unsaved changes.</summary>
		UnsavedChanges,

		/// <summary>The editor state changed to a state where there are no unsaved changes.</summary>
		SavedChanges

	}

}

#endregion
