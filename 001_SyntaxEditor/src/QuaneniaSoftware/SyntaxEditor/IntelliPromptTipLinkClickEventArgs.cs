#region QuaneniaSoftware.SyntaxEditor.IntelliPromptTipLinkClickEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the LinkClick event of an IntelliPrompt tip.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <b>IntelliPromptTipLinkClickEventArgs</b> that contains the event data.</param>
	public delegate void IntelliPromptTipLinkClickEventHandler(object sender, IntelliPromptTipLinkClickEventArgs e);

	/// <summary>
	/// Provides data for the event that occurs when a link in an IntelliPrompt tip is clicked.
	/// </summary>
	public class IntelliPromptTipLinkClickEventArgs : System.EventArgs {}

}

#endregion
