#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.TriggerEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the Trigger event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="TriggerEventArgs">TriggerEventArgs</see> that contains the event data.</param>
	public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);

}

#endregion
