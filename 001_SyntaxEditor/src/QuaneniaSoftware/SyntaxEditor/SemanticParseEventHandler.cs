#region Imports


#endregion

#region QuaneniaSoftware.SyntaxEditor.SemanticParseEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the SemanticParse event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="SemanticParseEventArgs">SemanticParseEventArgs</see> that contains the event data.</param>
	public delegate void SemanticParseEventHandler(object sender, SemanticParseEventArgs e);

}

#endregion
