using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles a code snippet event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public delegate void CodeSnippetEventHandler(object sender, CodeSnippetEventArgs e);

	/// <summary>
	/// Represents the method that handles a code snippet field event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public delegate void CodeSnippetFieldEventHandler(object sender, CodeSnippetFieldEventArgs e);

	/// <summary>
	/// Provides data for the CodeSnippetActivating and CodeSnippetDeactivated events of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class CodeSnippetEventArgs : EventArgs {}

	/// <summary>
	/// Provides data for the code snippet field events of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class CodeSnippetFieldEventArgs : EventArgs {}
}
