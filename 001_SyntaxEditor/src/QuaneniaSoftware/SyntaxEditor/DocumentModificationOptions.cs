#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies options for a document modification.
	/// </summary>
	[Flags]
	public enum DocumentModificationOptions {

		/// <summary>No options.</summary>
		None									= 0x00,
		/// <summary>The modification is refused if it touches read-only text.</summary>
		CheckReadOnly							= 0x01,
		/// <summary>The views keep their selection.</summary>
		RetainSelection							= 0x02,
		/// <summary>The modification is added to the undo history.</summary>
		AddToUndoRedoHistory					= 0x04,
		/// <summary>The selection is moved into the matching tokens that the modification affects.</summary>
		MoveSelectionIntoAffectedMatchingTokens	= 0x08

	}
}
