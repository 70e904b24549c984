#region Imports

using System;

#endregion

#region QuaneniaSoftware.SyntaxEditor.UndoRedoStateChangedEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the UndoRedoStateChanged event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="UndoRedoStateChangedEventArgs">UndoRedoStateChangedEventArgs</see> that contains the event data.</param>
	public delegate void UndoRedoStateChangedEventHandler(object sender, UndoRedoStateChangedEventArgs e);

	/// <summary>
	/// Provides data for the <see cref="Document.UndoRedoStateChanged"/> event.
	/// </summary>
	public class UndoRedoStateChangedEventArgs : EventArgs {

		private UndoRedoStateChangeType changeType;
		private UndoableModificationChangeType modificationChangeType;

		/// <summary>
		/// Initializes a new instance of the <c>UndoRedoStateChangedEventArgs</c> class.
		/// </summary>
		/// <param name="changeType">The change of the undo history.</param>
		/// <param name="modificationChangeType">The change of the unsaved state.</param>
		public UndoRedoStateChangedEventArgs(UndoRedoStateChangeType changeType, UndoableModificationChangeType modificationChangeType) {
			this.changeType = changeType;
			this.modificationChangeType = modificationChangeType;
		}

		/// <summary>Gets the change of the undo history.</summary>
		public UndoRedoStateChangeType ChangeType => changeType;

		/// <summary>Gets the change of the unsaved state.</summary>
		public UndoableModificationChangeType ModificationChangeType => modificationChangeType;

	}

}

#endregion
