#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.KeyTypedEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the KeyTyped event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="KeyTypedEventArgs">KeyTypedEventArgs</see> that contains the event data.</param>
	public delegate void KeyTypedEventHandler(object sender, KeyTypedEventArgs e);

}

#endregion
