#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.SmartIndentEventHandler

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents the method that handles the SmartIndent event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="SmartIndentEventArgs">SmartIndentEventArgs</see> that contains the event data.</param>
	public delegate void SmartIndentEventHandler(object sender, SmartIndentEventArgs e);

}

#endregion
