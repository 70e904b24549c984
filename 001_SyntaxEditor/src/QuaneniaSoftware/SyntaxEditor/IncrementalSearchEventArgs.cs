using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the IncrementalSearch event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public delegate void IncrementalSearchEventHandler(object sender, IncrementalSearchEventArgs e);

	/// <summary>
	/// Provides data for the IncrementalSearch event of a <see cref="SyntaxEditor"/>.
	/// </summary>
	public class IncrementalSearchEventArgs : EventArgs {}
}
