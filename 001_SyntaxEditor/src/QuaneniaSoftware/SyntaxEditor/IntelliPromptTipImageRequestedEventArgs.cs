#region QuaneniaSoftware.SyntaxEditor.IntelliPromptTipImageRequestedEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the ImageRequested event of an IntelliPrompt tip.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <b>IntelliPromptTipImageRequestedEventArgs</b> that contains the event data.</param>
	public delegate void IntelliPromptTipImageRequestedEventHandler(object sender, IntelliPromptTipImageRequestedEventArgs e);

	/// <summary>
	/// Provides data for the event that occurs when an IntelliPrompt tip requests an image to display.
	/// </summary>
	public class IntelliPromptTipImageRequestedEventArgs : System.EventArgs {}

}

#endregion
