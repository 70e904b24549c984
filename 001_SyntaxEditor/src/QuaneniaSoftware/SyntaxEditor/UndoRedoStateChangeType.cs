#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.UndoRedoStateChangeType

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Indicates the type of change that occurred to the undo/redo state.
	/// </summary>
	public enum UndoRedoStateChangeType {

		/// <summary>An action was added to the undo history.</summary>
		Add,

		/// <summary>An action was added to the undo history by merging it with the top action.</summary>
		AddMerge,

		/// <summary>The undo history was cleared.</summary>
		Clear,

		/// <summary>A top-level group was ended.</summary>
		TopLevelGroupEnded,

		/// <summary>An action was undone.</summary>
		Undo,

		/// <summary>An action was redone.</summary>
		Redo

	}

}

#endregion
