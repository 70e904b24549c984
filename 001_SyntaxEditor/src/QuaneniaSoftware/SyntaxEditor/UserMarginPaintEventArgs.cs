#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.UserMarginPaintEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the UserMarginPaint event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="UserMarginPaintEventArgs">UserMarginPaintEventArgs</see> that contains the event data.</param>
	public delegate void UserMarginPaintEventHandler(object sender, UserMarginPaintEventArgs e);

}

#endregion
