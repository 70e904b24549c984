#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.UndoRedoStateChangedEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the UndoRedoStateChanged event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="UndoRedoStateChangedEventArgs">UndoRedoStateChangedEventArgs</see> that contains the event data.</param>
	public delegate void UndoRedoStateChangedEventHandler(object sender, UndoRedoStateChangedEventArgs e);

}

#endregion
