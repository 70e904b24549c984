#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.SelectionEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the Selection event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="SelectionEventArgs">SelectionEventArgs</see> that contains the event data.</param>
	public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

}

#endregion
