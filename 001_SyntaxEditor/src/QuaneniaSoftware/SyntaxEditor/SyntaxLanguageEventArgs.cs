#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.SyntaxLanguageEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles an event related to a SyntaxLanguage.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="SyntaxLanguageEventArgs">SyntaxLanguageEventArgs</see> that contains the event data.</param>
	public delegate void SyntaxLanguageEventHandler(object sender, SyntaxLanguageEventArgs e);

}

#endregion
