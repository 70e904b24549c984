#region Imports

using System.Windows.Forms;

#endregion

#region QuaneniaSoftware.SyntaxEditor.PasteDragDropEventHandler

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles the PasteDragDrop event of a <see cref="SyntaxEditor">SyntaxEditor</see>.
	/// </summary>
	/// <param name="sender">The event source.</param>
	/// <param name="e">A <see cref="PasteDragDropEventArgs">PasteDragDropEventArgs</see> that contains the event data.</param>
	public delegate void PasteDragDropEventHandler(object sender, PasteDragDropEventArgs e);

}

#endregion
