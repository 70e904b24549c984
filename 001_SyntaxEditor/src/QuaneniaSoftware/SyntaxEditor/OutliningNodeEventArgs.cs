#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.OutliningNodeEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles an event related to an outlining node.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="OutliningNodeEventArgs">OutliningNodeEventArgs</see> that contains the event data.</param>
	public delegate void OutliningNodeEventHandler(object sender, OutliningNodeEventArgs e);

}

#endregion
