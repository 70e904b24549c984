#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.KeyTypingEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the KeyTyping event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="KeyTypingEventArgs">KeyTypingEventArgs</see> that contains the event data.</param>
	public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);

}

#endregion
