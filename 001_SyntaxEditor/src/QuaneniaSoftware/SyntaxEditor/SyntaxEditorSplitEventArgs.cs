#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.SyntaxEditorSplitEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the Split event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="SyntaxEditorSplitEventArgs">SyntaxEditorSplitEventArgs</see> that contains the event data.</param>
	public delegate void SyntaxEditorSplitEventHandler(object sender, SyntaxEditorSplitEventArgs e);

}

#endregion
